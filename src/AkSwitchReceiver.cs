/*
 * Sets a sound switch on this object on each switch on or off. A side is skipped when its
 * reference is null or has a zero group ID or ID.
 */
using UnityEngine;

public class AkSwitchReceiver : Receiver {

    public AkSwitchReference switchOn;
    public AkSwitchReference switchOff;

	protected override void OnSwitchOn()
	{
		if( switchOn != null && switchOn.GroupID != 0 && switchOn.ID != 0 )
			SoundManager.Instance.SetSwitch(switchOn.GroupID, switchOn.ID, gameObject);

		base.OnSwitchOn();
	}

	protected override void OnSwitchOff()
	{
		if( switchOff != null && switchOff.GroupID != 0 && switchOff.ID != 0 )
			SoundManager.Instance.SetSwitch(switchOff.GroupID, switchOff.ID, gameObject);

		base.OnSwitchOff();
	}
}
