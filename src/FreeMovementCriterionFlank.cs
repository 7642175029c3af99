/*
 * Free movement criterion that mirrors the player's sideways motion around the mover. It
 * recomputes at most every 0.1 seconds and otherwise returns the cached vector.
 */
using UnityEngine;

/// <summary>
/// A free movement criterion that moves the boss laterally in relation with the player.
/// </summary>
public class FreeMovementCriterionFlank : FreeMovementCriterion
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
        return (int)ECriterionType.Flank;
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
        
		PlayerPawn playerPawn = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);
		// Unit vector perpendicular to the line from the mover to the player, rotated 90 degrees
		// about the up axis.
		Vector3 direction = Quaternion.AngleAxis(90, Vector3.up) * (playerPawn.transform.position-concernedTransform.position).normalized;
		// Signed component of the player's velocity along that perpendicular.
		float currentVelocity = Vector3.Dot(playerPawn.characterController.velocity, direction);
		
		float speed = (playerPawn.pawnStateController.currentState.IsDodging() || currentVelocity > Helper.Square(playerPawn.dodgeSpeed*0.8f) ? playerPawn.dodgeSpeed : playerPawn.pawnStateController.currentState.GetMaxMoveSpeed()); // roughly calcul the speed of the player
		speed = Mathf.Max(speed, 1.0f); // avoid possible division by 0
        
		// Negated and divided by the estimated speed. For example, 3 units/s along the direction
		// with a speed of 6 gives -0.5 times the direction.
		lastResult = -direction*currentVelocity/speed;		
		return lastResult;
    }
}
