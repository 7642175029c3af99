/*
 * Turns on or off when named C# events on two chosen behaviours fire, found by reflection. Awake
 * looks up each event's add and remove accessors once. OnEnable calls the add accessors with
 * TurnOn and TurnOff wrapped as Action delegates. OnDisable calls the remove accessors with new
 * delegates to the same methods, which compare equal to the added ones, so removal matches them. A
 * side whose emitter or event name is unset is skipped.
 */
using UnityEngine;
using System.Reflection;
 
public class EventInterruptor : Interruptor
{
	public MonoBehaviour emitterOn;
	[SerializeField]
	public string onTurnOn;
	private MethodInfo onTurnOnAdd;
	private MethodInfo onTurnOnRemove;

	public MonoBehaviour emitterOff;
	[SerializeField]
	public string onTurnOff;
	private MethodInfo onTurnOffAdd;
	private MethodInfo onTurnOffRemove;

	protected override void Awake ()
	{
		base.Awake();
		InitMethodInfos ();
    }
	
	void OnEnable ()
	{
		System.Action eventOn = TurnOn;
		// An event accessor takes the handler as its single argument, hence the one-element
		// argument array.
		object[] paramsOn = new object[] { eventOn };		// register using arguments

		System.Action eventOff = TurnOff;
		object[] paramsOff = new object[] { eventOff };		// register using arguments

		if( onTurnOnAdd != null && emitterOn != null)
			onTurnOnAdd.Invoke(emitterOn, paramsOn);

		if( onTurnOffAdd != null && emitterOff != null)
			onTurnOffAdd.Invoke(emitterOff, paramsOff);
	}

	void OnDisable()
	{
		System.Action eventOn = TurnOn;
		object[] paramsOn = new object[] { eventOn };		// unregister using arguments

		System.Action eventOff = TurnOff;
		object[] paramsOff = new object[] { eventOff };		// unregister using arguments

		if( onTurnOnRemove != null && emitterOn != null)
			onTurnOnRemove.Invoke(emitterOn, paramsOn);

		if( onTurnOffRemove != null && emitterOff != null)
			onTurnOffRemove.Invoke(emitterOff, paramsOff);
	}

	private void InitMethodInfos()
	{
		if( emitterOn != null && !string.IsNullOrEmpty(onTurnOn) )
		{
			System.Type type = emitterOn.GetType();
			EventInfo ei = type.GetEvent(onTurnOn);
			onTurnOnAdd = ei.GetAddMethod();
			onTurnOnRemove = ei.GetRemoveMethod();
		}

		if( emitterOff != null && !string.IsNullOrEmpty(onTurnOff) )
		{
			System.Type type = emitterOff.GetType();
			EventInfo ei = type.GetEvent(onTurnOff);
			onTurnOffAdd = ei.GetAddMethod();
			onTurnOffRemove = ei.GetRemoveMethod();
		}
	}
}
