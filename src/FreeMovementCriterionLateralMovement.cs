/*
 * Free movement criterion that alternates every 0.1 seconds between standing still and
 * sidestepping around the player in a randomly chosen direction.
 */
using UnityEngine;

/// <summary>
/// A free movement criterion that moves the boss laterally in relation with the player.
/// </summary>
public class FreeMovementCriterionLateralMovement : FreeMovementCriterion
{
    // ------------------------
    // FIELDS
    // ------------------------
	private Vector3 lastResult;
	private float lastCheckDate = -1.0f;
	
    // ------------------------
    // FREEMOVEMENTCRITERION
    // ------------------------	
    public override int GetCriterionType()
    {
        return (int)ECriterionType.LateralMovement;
    }
	
    public override void OnEnter(Transform concernedTransform)
    {
        base.OnEnter(concernedTransform);
        lastCheckDate = -1.0f;
		lastResult = Vector3.zero;
    }

    public override Vector3 GetMovementDirection(Vector3 lastMovementDirection, Transform concernedTransform)
    {       
		if(lastCheckDate+0.1f > Time.time)
			return lastResult;
		lastCheckDate = Time.time;
		
		// Toggle: a zero cached result becomes a unit vector perpendicular to the player-to-mover
		// line, turned +90 or -90 degrees at random. A non-zero result becomes zero at the next
		// check.
		if(Helper.IsZero(lastResult))
			lastResult = Quaternion.AngleAxis(UnityEngine.Random.Range(0, 2) == 0 ? 90 : -90, Vector3.up) * (concernedTransform.position-UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position).normalized;
		else
			lastResult = Vector3.zero;
		return lastResult;
    }
}
