/*
 * Action that clears the Wise pawn controller's shouldJumpOffPillar flag and succeeds on its first
 * update.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Wise")]
public class
AWiseEndJumpOfPillar : Action
{
	protected NPCWisePawnController	controller;

	public override void
	OnAwake()
	{
		if (controller == null)
		{
			controller = gameObject.GetComponent<NPCWisePawnController>();
		}
	}

	public override TaskStatus OnUpdate()
	{
		controller.shouldJumpOffPillar = false;
		
		return TaskStatus.Success;
	}
}
