using UnityEngine;
using System.Collections;

/// <summary>
/// Switches on and off on chosen lifecycle messages. When skipFirst is set, messages are ignored
/// until the first OnDisable clears it.
/// </summary>
public class UnityMessageInterruptor : Interruptor {

	public bool skipFirst;	

	public enum UnityMessage
	{
		None,
		Awake,	
		Start,
		OnEnable,
		OnDisable,
		OnDestroy
	}

	public UnityMessage onMessage;
	public UnityMessage offMessage;

	void Start () {
		TriggerMessage(UnityMessage.Start);
		OnReset += OnGameReset;
	}

	void OnEnable()
	{
		// OnEnable is handled at the end of the frame, not at once.
		this.StartCoroutine(this.CoroutineHack(UnityMessage.OnEnable));
	}

	void OnDisable()
	{
		TriggerMessage(UnityMessage.OnDisable);
		// Cleared after TriggerMessage, so the first OnDisable itself is still skipped.
		skipFirst = false;
	}

	void OnGameReset()
	{
		// Kind of awful since if the element initially start off, we can't simulate a on enable.
		// Will work only because we re-enable only scenes that we want. But still awful.
		if (!State && isActiveAndEnabled)
		{
			TriggerMessage(UnityMessage.OnEnable);
		}
		else if (State && !isActiveAndEnabled)
        {
			TriggerMessage(UnityMessage.OnDisable);
		}
	}

	protected override void OnDestroy()
	{
		TriggerMessage(UnityMessage.OnDestroy);
		OnReset -= OnGameReset;

		base.OnDestroy();
	}

	IEnumerator CoroutineHack(UnityMessage message)
	{
		yield return Yielders.EndOfFrame;
		TriggerMessage(message);
	}

	void TriggerMessage(UnityMessage message)
	{
		if(!skipFirst)
		{
			if( onMessage == message )
				TurnOn();
			if( offMessage == message )
				TurnOff();
		}
	}
}
