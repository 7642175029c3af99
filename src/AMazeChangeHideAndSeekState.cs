/*
 * Behavior tree action that sets the maze pawn's hide-and-seek state to an inspector-chosen value,
 * then reports success on its first update.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Maze")]
public class AMazeChangeHideAndSeekState : Action
{
	public NPCMazePawnController.EMazeHideAndSeekState newState;

	protected NPCMazePawnController	controller;

	public override void OnAwake ()
	{
		if (controller == null)
		{
			controller = gameObject.GetComponent<NPCMazePawnController>();
		}
	}

	public override void OnStart ()
	{
		// A pawn whose state is None keeps None; this task only switches a pawn that is already in
		// some other state.
		if (controller.currentHideAndSeekState != NPCMazePawnController.EMazeHideAndSeekState.None)
		{
			controller.currentHideAndSeekState = newState;
		}
	}

	public override TaskStatus OnUpdate ()
	{
		return TaskStatus.Success;
	}
}
