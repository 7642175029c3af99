/*
 * Stays on while at least one collider on a layer in layerMask is inside this trigger, counting
 * enters and exits. Disabling it while on clears the count and turns it off.
 */
using UnityEngine;

public class TriggerInterruptor : Interruptor
{	
	public LayerMask layerMask;
	int count;

	void OnDisable()
	{
		if( State )
		{
			count = 0;
			TurnOff();
		}
	}

	void OnTriggerEnter(Collider target)
	{
		if( ( layerMask.value & 1 << target.gameObject.layer ) != 0 )
		{
			count ++;
			if( count == 1 )
			{
				TurnOn ();
			}
		}
	}
	
	void OnTriggerExit(Collider target)
	{
		if( ( layerMask.value & 1 << target.gameObject.layer ) != 0 )
		{
			count --;
			if( count == 0 )
			{
				TurnOff ();
			}
		}
	}	
}
