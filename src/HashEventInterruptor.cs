/*
 * Follows an owner's events by integer ID. Play of startEventID turns it on. Stop of startEventID
 * turns it off when stopEventID is 0 or equal to startEventID; otherwise play of stopEventID turns
 * it off. Zero IDs or no owner skip subscribing, and OnDestroy removes the same pairs.
 */
using UnityEngine;

public class HashEventInterruptor : Interruptor
{
	[HideInInspector]
	public GameplayObjectOwner owner;
	[HideInInspector]
	public int startEventID;
	[HideInInspector]
	public int stopEventID;


	protected override void Awake()
    {
		if( owner != null )
		{
			if( startEventID != 0 )
			{
				owner.SubscribeToPlay( startEventID, TurnOn );
				if( startEventID == stopEventID || stopEventID == 0 )
					owner.SubscribeToStop( startEventID, TurnOff );
			}
			if( stopEventID != 0 && startEventID != stopEventID && startEventID != stopEventID )
				owner.SubscribeToPlay( stopEventID, TurnOff );
		}

		base.Awake();
	}

	protected override void OnDestroy()
	{
		if( startEventID != 0 && owner != null )
		{
			owner.UnsubscribeToPlay(startEventID, TurnOn);
			if( startEventID == stopEventID || stopEventID == 0 )
				owner.UnsubscribeToStop(startEventID, TurnOff);
		}
		if( stopEventID != 0 && owner != null && startEventID != stopEventID )
			owner.UnsubscribeToPlay(stopEventID, TurnOff);

		base.OnDestroy();
	}
}
