/*
 * Keeps an interruptor on while its state machine state is active: entering turns it on, and
 * exiting turns it off.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("GameLogic")]
public class PMInterruptorController : FsmStateAction
{
	public Interruptor interruptor;

	public override void OnEnter ()
	{
		base.OnEnter ();
		interruptor.TurnOn();
	}

	public override void OnExit ()
	{
		interruptor.TurnOff();
		base.OnExit ();
	}

}
