/*
 * Free movement criterion that records the player distance at OnEnter and then pushes the mover
 * back toward that distance on the horizontal plane. There is no push within 2 units of it, and
 * the push ramps up linearly over the next 4 units.
 */
using UnityEngine;

/// <summary>
/// A free movement criterion that keeps the boss away from the player at the initial distance of this criterion.
/// </summary>
public class FreeMovementCriterionKeepDistance : FreeMovementCriterion
{
    // ------------------------
    // FIELDS
    // ------------------------
	private float distanceToKeep;
	private float securityMargin = 2.0f;
	private float softMargin = 4.0f;
	
    // ------------------------
    // FREEMOVEMENTCRITERION
    // ------------------------	
    public override int GetCriterionType()
    {
        return (int)ECriterionType.KeepDistance;
    }
	
    public override void OnEnter(Transform concernedTransform)
    {
        base.OnEnter(concernedTransform);
		distanceToKeep = (UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position-concernedTransform.position).magnitude;
    }

    public override Vector3 GetMovementDirection(Vector3 lastMovementDirection, Transform concernedTransform)
    {  
		Transform target = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform;
		float distance = (target.position-concernedTransform.position).magnitude;
		if(distance < distanceToKeep-securityMargin)
		{
			Vector3 result = (concernedTransform.position - target.position);
			// Y is flattened before normalizing, so the push stays horizontal.
			result.y = 0.0f;
			result.Normalize();
			// Example: with 10 to keep and a distance of 6, the gap below 8 is 2, which is under
			// the 4-unit margin, so the vector is scaled to 0.5.
			if((distanceToKeep-securityMargin)-distance < softMargin)
				result *= ((distanceToKeep-securityMargin)-distance)/softMargin;
			return result;
		}
		else if(distance > distanceToKeep+securityMargin)
		{
			Vector3 result = -(concernedTransform.position - target.position);
			result.y = 0.0f;
			result.Normalize();
			// The same ramp applies when too far: with 10 to keep and a distance of 13, the scale
			// is (13-2-10)/4 = 0.25.
			if(distance-securityMargin-distanceToKeep < softMargin)
				result *= (distance-securityMargin-distanceToKeep)/softMargin;
			return result;
		}
		else
		{
			return Vector3.zero;
		}
    }
}
