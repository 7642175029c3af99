/*
 * Free movement criterion that steers toward or away from the player to hold about 2.5 units.
 * Hysteresis keeps the direction from flipping near the ideal distance, and results are cached for
 * 0.1 seconds.
 */
using UnityEngine;

/// <summary>
/// A free movement criterion that moves the boss toward the player.
/// </summary>
public class FreeMovementCriterionGetClose : FreeMovementCriterion
{
	// ------------------------
    // FIELDS
    // ------------------------
	private Vector3 lastResult;
	private float lastCheckDate = -1.0f;
	
	/// <summary>
	/// -1 while retreating, 1 while approaching, 0 while holding; OnEnter does not reset it.
	/// </summary>
	private int lastDirection;
	
	// distance to player tweaking
	private const float idealDistance = 2.5f;
	private const float errorMargin = 1.0f;
	
	// ------------------------
    // FREEMOVEMENTCRITERION
    // ------------------------	
    public override int GetCriterionType()
    {
        return (int)ECriterionType.GetClose;
    }
	
    public override void OnEnter(Transform concernedTransform)
    {
        base.OnEnter(concernedTransform);
        lastCheckDate = -1.0f;
    }

    public override Vector3 GetMovementDirection(Vector3 lastMovementDirection, Transform concernedTransform)
    {       
		if(lastCheckDate+0.1f > Time.time)
			return lastResult;
		lastCheckDate = Time.time;
		
        float distToPlayer = (UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position - concernedTransform.position).sqrMagnitude;
		// Distances are squared. The mover backs away below 1.5 units, or below 2.5 while already
		// retreating. At 2.0 units (4.0 squared) it keeps retreating only if lastDirection is -1;
		// otherwise it falls to the else branch and stops.
		if(distToPlayer < Helper.Square(idealDistance-errorMargin) || (distToPlayer < Helper.Square(idealDistance) && lastDirection == -1))
		{
			lastResult = (concernedTransform.position-UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position).normalized;
			lastDirection = -1;
		}
		else if(distToPlayer > Helper.Square(idealDistance+errorMargin) || (distToPlayer > Helper.Square(idealDistance) && lastDirection == 1))
		{
            // Approaches beyond 3.5 units, or beyond 2.5 while already approaching.
            lastResult = -(concernedTransform.position-UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position).normalized;
			lastDirection = 1;
		}
		else
		{
			lastResult = Vector3.zero;
			lastDirection = 0;
		}
		return lastResult;
    }
}
