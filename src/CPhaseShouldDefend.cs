/*
 * Behavior-tree condition that asks the current BossPhase of this object's AIPawnController
 * whether it should defend against the attack type in the shared int attackType.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class CPhaseShouldDefend : Conditional
{
	private AIPawnController pawnController;

	public SharedInt attackType;

	private TaskStatus currentStatus;

	public override void OnAwake()
	{
		if (pawnController == null)
		{
			pawnController = gameObject.GetComponent<AIPawnController>();
		}
	}

	public override void OnStart()
	{
		BossPhase currentPhase = pawnController.currentPhase;
		bool flag = currentPhase.ShouldDefend((BossPhase.EAttackType)attackType.Value);
		currentStatus = ((!flag) ? TaskStatus.Failure : TaskStatus.Success);
	}

	public override TaskStatus OnUpdate()
	{
		return currentStatus;
	}
}
