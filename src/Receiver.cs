/*
 * Base for objects that react to an interruptor. The reset handler is subscribed from Awake to
 * OnDestroy. The switch handlers are subscribed only while enabled, so a disabled receiver ignores
 * switches. Subclasses override the three empty handlers.
 */
using UnityEngine;

public class Receiver : MonoBehaviour
{
	public Interruptor interruptor;

	protected virtual void Awake()
	{
		if( interruptor != null )
		{
			interruptor.OnReset += OnReset;
		}
	}

	protected virtual void OnDestroy()
	{
		if( interruptor != null )
		{
			interruptor.OnReset -= OnReset;
		}
	}

	protected virtual void OnEnable()
	{
		if( interruptor != null )
		{
			interruptor.SwitchOn += OnSwitchOn;
			interruptor.SwitchOff += OnSwitchOff;
		}
	}

	protected virtual void OnDisable()
	{
		if( interruptor != null )
		{
			interruptor.SwitchOn -= OnSwitchOn;
			interruptor.SwitchOff -= OnSwitchOff;
		}
	}

	protected virtual void OnSwitchOn(){}
    protected virtual void OnSwitchOff() {}
    protected virtual void OnReset() { }
}
