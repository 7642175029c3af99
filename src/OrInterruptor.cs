using UnityEngine;

/// <summary>
/// Turns on as soon as any child turns on, and off only when all children are off.
/// </summary>
public class OrInterruptor : Interruptor
{
	public Interruptor[] _interruptors;

	protected override void Awake()
	{
		base.Awake();

		// Subscribe to each interrupetors
		for( int i=0 ; i<_interruptors.Length ; ++i )
		{
			_interruptors[i].SwitchOn += OnSwitchOn;
			_interruptors[i].SwitchOff += OnSwitchOff;
		}
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();

		// Unsubcribe to each interrupetors
		for( int i=0 ; i<_interruptors.Length ; ++i )
		{
			_interruptors[i].SwitchOn -= OnSwitchOn;
			_interruptors[i].SwitchOff -= OnSwitchOff;
		}
	}
	
	private void OnSwitchOn ()
	{
		if( !State ) // always turn on if one interruptor is on
			TurnOn();
	}
	
	private void OnSwitchOff ()
	{
		if( State ) 
		{
			// If all interrupetors are turned off, turn off this
			for( int i=0 ; i<_interruptors.Length ; ++i )
			{
				if( _interruptors[i].State )
					return;
			}

			TurnOff();
		}
	}
	
}
