/*
 * Behavior-tree condition that succeeds when the direction to the arena player lies within
 * angle.Value degrees of one of this object's axes. The player is looked up on every update.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class CPlayerPosition : Conditional
{
	public enum EPosition
	{
		Front,
		Left,
		Right,
		Back
	}

	public EPosition position;

	public SharedFloat angle;

	public override TaskStatus OnUpdate()
	{
		Vector3 lhs = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position - base.transform.position;
		// Front maps to forward, Right to right, Left to minus right, and Back, the remaining
		// value, to minus forward.
		Vector3 rhs = ((position == EPosition.Front) ? base.transform.forward : ((position == EPosition.Right) ? base.transform.right : ((position != EPosition.Left) ? (-base.transform.forward) : (-base.transform.right))));
		float num = Vector3.Angle(lhs, rhs);
		return (!(num <= angle.Value)) ? TaskStatus.Failure : TaskStatus.Success;
	}
}
