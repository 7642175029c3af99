/*
 * Behavior-tree condition that succeeds while the AIPawnController on its own object reports being
 * stuck against the arena edge.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class CAmIStuckAgainstArenaEdge : Conditional
{
	private AIPawnController	boss;

	public override void OnAwake()
	{
		if (boss == null)
		{
			boss = gameObject.GetComponent<AIPawnController>();
		}
	}

	public override TaskStatus OnUpdate()
	{
		return boss.IsStuckAgainstArenaEdge() ? TaskStatus.Success : TaskStatus.Failure;
	}
}
