/*
 * Behavior-tree condition that writes Random.Range(min, max) into the shared result and always
 * succeeds.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class CRandomNumber : Conditional
{
	public SharedFloat result;

	public float min;

	public float max;

	public override TaskStatus OnUpdate()
	{
		result.Value = Random.Range(min, max);
		return TaskStatus.Success;
	}
}
