/*
 * Condition that fetches the AIPawnController from its own game object on awake, then succeeds on
 * each update only when CanRegen returns true.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class CCanRegen : Conditional
{
	AIPawnController	pawnController;

	public override void OnAwake()
	{
		if (pawnController == null)
		{
			pawnController = gameObject.GetComponent<AIPawnController>();
		}
	}
	public override TaskStatus OnUpdate()
	{
		if (pawnController.CanRegen())
		{
			return TaskStatus.Success;
		}
		return TaskStatus.Failure;
	}
}
