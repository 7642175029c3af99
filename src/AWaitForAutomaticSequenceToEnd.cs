/*
 * Action that keeps running while the pawn's current state reports an automatic sequence, and
 * succeeds on the first update when it does not.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

public class
AWaitForAutomaticSequenceToEnd : Action
{
	private AIPawn boss = null;

    public override void
    OnAwake()
    {
		if (boss == null)
		{
			boss = gameObject.GetComponent<AIPawn>();
		}
	}

    public override TaskStatus
    OnUpdate()
    {
		if (boss.pawnStateController.currentState.IsInAutomaticSequence())
		{
			return TaskStatus.Running;
		}
		else
		{
			return TaskStatus.Success;
		}
	}
}
