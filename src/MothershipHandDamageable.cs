/*
 * Makes a hand's eligibility as an MC target switchable at runtime; while enabled, a switch
 * immediately announces the change, otherwise the base enable and disable handlers use the flag
 * later.
 */
using UnityEngine;

public class MothershipHandDamageable : ProxyDamageable 
{
	public NPCMothershipPawnController.HandId handId;

	private bool mcTargetEnabled = true;

	public override bool CanBeMCTarget ()
	{
		return mcTargetEnabled;
	}

	public void EnableMCTarget(bool enable)
	{
		if (enable != CanBeMCTarget ())
		{
			mcTargetEnabled = enable;

			if(enabled)
			{
				if (mcTargetEnabled)
					GameEventManager.DamageableMCTargetEnable (this);
				else
					GameEventManager.DamageableMCTargetDisable (this);
			}
		}
	}
}
