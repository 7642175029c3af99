/*
 * Moves a pawn along a keyframed distance curve by passing incremental move vectors to its AI
 * controller; each segment restarts the accumulated distance at zero, so Apply sends only the
 * change since its previous call.
 */
using UnityEngine;

public class AutomatizedMovement : AutomatizedTween
{
	public enum EMovementAxis
	{
		Aligned,
		Lateral,
		Forward
	}

	private EMovementAxis movementAxis = EMovementAxis.Aligned;

	public AutomatizedMovement()
	{
	}

	public static AutomatizedMovement GetAutomatizedMovement(System.Collections.Generic.List<object> info, EMovementAxis movementAxis)
	{
		AutomatizedMovement result = new AutomatizedMovement();
		result.Init(info);
		result.movementAxis = movementAxis;

		return result;
	}

	public override void OnNewStep(Pawn pawn)
	{
		initialValue = 0f;

		base.OnNewStep(pawn);
	}

	protected override void Apply(Pawn pawn, float progress, float totalValue)
	{
		// With totalValue 4, progress 0.25 gives a step of 1, then progress 0.5 gives 2 minus 1,
		// again 1.
		float travelledDistance = progress * totalValue - initialValue;
		initialValue += travelledDistance;

		// Lateral is the direction to the player pawn turned 90 degrees about the up axis.
		Vector3 direction = movementAxis == EMovementAxis.Aligned ? UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position - pawn.transform.position : (movementAxis == EMovementAxis.Forward ? pawn.transform.forward : Quaternion.AngleAxis(90f, Vector3.up) * (UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position - pawn.transform.position));
		direction.Normalize();

		direction *= travelledDistance;

		pawn.aiPawn.aiPawnController.ExecuteMove(direction);
	}
}
