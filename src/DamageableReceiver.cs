/*
 * Applies a chosen action to the linked damageable on each switch on or off. Destroy sets its hp
 * to 0, Refill calls GiveFullHP, and None does nothing. With no damageable linked, only the base
 * handler runs.
 */
using UnityEngine;

public class DamageableReceiver : Receiver {

	public Damageable damageable;

	public enum DamageableAction{
		None,
		Destroy,
		Refill
	}

	public DamageableAction switchOnAction;
	public DamageableAction switchOffAction;

	protected override void OnSwitchOn()
	{
		if( damageable != null )
		{
			switch( switchOnAction )
			{
				case DamageableAction.Destroy:
					damageable.hp = 0;
				break;
				case DamageableAction.Refill:
					damageable.GiveFullHP();
				break;
			}
		}

		base.OnSwitchOn();
	}

	protected override void OnSwitchOff()
	{
		if( damageable != null )
		{
			switch( switchOffAction )
			{
				case DamageableAction.Destroy:
					damageable.hp = 0;
				break;
				case DamageableAction.Refill:
					damageable.GiveFullHP();
				break;
			}
		}

		base.OnSwitchOff();
	}
}
