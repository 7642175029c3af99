/*
 * Behavior tree action that sets the nemesis pawn's hide-and-seek state to an inspector-chosen
 * value, then reports success on its first update.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using System;

[TaskCategory("Nemesis")]
public class
ANemesisChangeHideAndSeekState : BehaviorDesigner.Runtime.Tasks.Action
{
	public NPCNemesisPawnController.ENemesisHideAndSeekState	newState;

	protected NPCNemesisPawnController	controller;


	public override void
	OnAwake()
	{
		if (controller == null)
		{
			controller = gameObject.GetComponent<NPCNemesisPawnController>();
		}
	}

	public override void OnStart()
	{
		// A pawn whose state is None keeps None; this task only switches a pawn already in another
		// state.
		if (controller.currentHideAndSeekState != NPCNemesisPawnController.ENemesisHideAndSeekState.None)
		{
			controller.currentHideAndSeekState = newState;
		}
	}

	public override TaskStatus OnUpdate()
	{
		return TaskStatus.Success;
	}
}
