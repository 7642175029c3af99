using UnityEngine;

/// <summary>
/// Turns on only when every child is on, and off as soon as any child turns off. An empty array
/// turns on at the first child event, which never comes.
/// </summary>
public class AndInterruptor : Interruptor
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

	/// <summary>
	/// Child events arrive after the child updated its State, so the loop sees the new value.
	/// </summary>
	private void OnSwitchOn ()
	{
		if( !State )
		{
			// If all interrupetors are turned on, turn on this
			for( int i=0 ; i<_interruptors.Length ; ++i )
			{
				if( !_interruptors[i].State )
					return;
			}

			TurnOn();
		}
	}
		
	private void OnSwitchOff ()
	{
		if( State ) // always turn off if one interruptor is off
			TurnOff();
	}
}
