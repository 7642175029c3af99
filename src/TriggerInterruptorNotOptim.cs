using UnityEngine;
 
// Use OnTriggerStay so when object is disable and re-enable, we correctly re-calculate the state
// TriggerInterruptor use Enter/Exit and is more efficient
public class TriggerInterruptorNotOptim : Interruptor
{	
	public LayerMask layerMask;
	int count;
	int previousCount;

	public bool log;
	
	void OnDisable()
	{
		if( State )
		{
			count = 0;
			TurnOff();
		}
	}
	
	/// <summary>
	/// Stay events add to count between physics steps; each step compares it with the last total,
	/// then starts over from 0.
	/// </summary>
	void FixedUpdate()
	{
		CheckState();
		count = 0;
	}
	
	void OnTriggerEnter(Collider target)
	{
		if( ( layerMask.value & 1 << target.gameObject.layer ) != 0 )
		{
			count ++;
			CheckState();
		}
	}
	
	void OnTriggerStay(Collider target)
	{
		if( ( layerMask.value & 1 << target.gameObject.layer ) != 0 )
		{
			count ++;
			CheckState();
		}
	}

	void CheckState()
	{
		// Checks against the last total, so repeated Stay calls in a step fire at most one edge.
		if( count == 0 && previousCount > 0 )
		{
			TurnOff();
		}
		if( count > 0 && previousCount == 0 )
		{
			TurnOn();
		}

		previousCount = count;
	}
}
