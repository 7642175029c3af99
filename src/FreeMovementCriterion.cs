using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A base class representing a free movement criteria.
/// </summary>
public class FreeMovementCriterion
{
    // ------------------------
    // STATIC METHODS
    // ------------------------
    /// <summary>
    /// All free movement criterion types.
    /// </summary>
	public enum ECriterionType
	{
		Randomize,
		AvoidBullets,
		GoToConfortableDistance,
		KeepDistance,
		GetClose,
		LateralMovement,
        Flank,
		StayStill,
		KeepDistanceWithMinions,		
	}

    /// <summary>
    /// Returns the criteria with the given type.
    /// </summary>
    /// <param name="criteriaType">The type of the criteria to construct.</param>
    /// <returns>An instanciation of the criteria of the given type.</returns>
    public static FreeMovementCriterion GetCriteria(int criteriaType)
    {
        // The int is cast without a range check, so any value outside the enum falls to the
        // default branch and yields null, which callers must handle.
        switch ((ECriterionType)criteriaType)
        {
            case ECriterionType.Randomize:
                return new FreeMovementCriterionRandomize();
            case ECriterionType.AvoidBullets:
                return new FreeMovementCriterionAvoidBullets();
			case ECriterionType.GoToConfortableDistance:
				return new FreeMovementCriterionGoToConfortableDistance();
			case ECriterionType.KeepDistance:
				return new FreeMovementCriterionKeepDistance();
			case ECriterionType.GetClose:
				return new FreeMovementCriterionGetClose();
			case ECriterionType.LateralMovement:
				return new FreeMovementCriterionLateralMovement();
			case ECriterionType.Flank:
				return new FreeMovementCriterionFlank();
			case ECriterionType.StayStill:
				return new FreeMovementCriterionStayStill();
			case ECriterionType.KeepDistanceWithMinions:
				return new FreeMovementCriterionKeepDistanceWithMinions();
			default:
                return null;
        }
    }

    // ------------------------
    // CLASS
    // ------------------------
    /// <summary>
    /// Returns the type of the criterion.
    /// </summary>
    /// <returns>The type of the criterion.</returns>
    public virtual int GetCriterionType()
    {
        // -1 matches no ECriterionType value, so a criterion that does not override this reports
        // no type.
        return -1;
    }

    /// <summary>
    /// Callback called when this criterion starts being used.
    /// </summary>
    /// <param name="concernedTransform">The transform of the object doing the movement. 
    /// Should be used to compute distances to other objects and not shared between two designers' instances of the same pawn.</param>
    public virtual void OnEnter(Transform concernedTransform)
    {
    }
	
	/// <summary>
    /// Returns the direction in which the boss should move according to this criterion.
    /// </summary>
    /// <param name="lastMovementDirection">The direction the boss was moving toward.</param>
    /// <param name="concernedTransform">The transform of the object doing the movement. 
    /// Should be used to compute distances to other objects and not shared between two designers' instances of the same pawn.</param>
    /// <returns>The direction in which the boss should move.</returns>
    public virtual Vector3 GetMovementDirection(Vector3 lastMovementDirection, Transform concernedTransform)
    {
        // A zero vector means this criterion asks for no movement.
        return Vector3.zero;
    }

	/// <summary>
	/// Returns the default criteria for the boss's free movement.
	/// </summary>
	/// <returns>The default criteria.</returns>
	public static List<FreeMovementCriterion> GetDefaultCriterion()
	{
		List<FreeMovementCriterion> result = new List<FreeMovementCriterion>();
		// Order here is the order the default criteria are added; bullet avoidance comes first for
		// bosses.
		result.Add(new FreeMovementCriterionAvoidBullets());
		result.Add(new FreeMovementCriterionGoToConfortableDistance());
		result.Add(new FreeMovementCriterionRandomize());
		return result;
	}
	
	/// <summary>
	/// Returns the default criteria for minions' free movement.
	/// </summary>
	/// <returns>The default criteria.</returns>
	public static List<FreeMovementCriterion> GetDefaultCriteriaForMinion()
	{
		List<FreeMovementCriterion> result = new List<FreeMovementCriterion>();
		// Minions get flanking in place of bullet avoidance.
		result.Add(new FreeMovementCriterionGoToConfortableDistance());
		result.Add(new FreeMovementCriterionFlank());
		result.Add(new FreeMovementCriterionRandomize());
		return result;
	}
	
	/// <summary>
    /// Find a direction close to input that doesn't pointe toward a close obstacle.
    /// </summary>
    /// <param name="input">The direction desired as input.</param>
    /// <param name="concernedTransform">The transform of the object doing the movement. 
    /// Should be used to compute distances to other objects and not shared between two designers' instances of the same pawn.</param>
    /// <returns>A direction close to input that doesn't pointe toward a close obstacle.</returns>
    protected Vector3 GetCloseDirectionWithoutCloseObstacle(Vector3 input, Transform concernedTransform) 
    {
		Vector3 direction = input.normalized;
		Vector3 result = direction;
        
		AIPawnController bossController = concernedTransform.GetComponent<AIPawnController>();
		FreeMovementHandler freeMovementHandler = concernedTransform.GetComponent<FreeMovementHandler>();
		
		// Probe length comes from the boss phase if there is a controller, else the handler's safe
		// distance, else 5 units.
		float distance = bossController != null ? bossController.currentPhase.freeMovementSafeDistance : (freeMovementHandler != null ? freeMovementHandler.safeDistance : 5.0f); 
		Vector3 nextPos = concernedTransform.position + result*distance;
		
		int i = 0;
		// With a 5 degree step the search makes at most 360/5 = 72 probes before giving up.
		float angle = 5.0f;
        
        // Without a controller every flag defaults to true, so the probe uses the most permissive
        // settings.
        bool avoidEnvCollision = bossController != null ? bossController.pawnStateController.currentState.ShouldAvoidEnvironmentCollision() : true;
        bool flyer = bossController != null ? bossController.CanFly() : true;
        bool canWalkOnBreakableGPELayer = bossController != null ? bossController.CanWalkOnBreakableGPELayer() : true;
        
		while(i < 360.0/angle && Helper.IsPathBlocked(concernedTransform.position, nextPos, avoidEnvCollision, flyer, true, canWalkOnBreakableGPELayer, false, false))
		{
			i++;
			// Tries angles alternating on each side, growing outward: i=1 gives -5, i=2 +5, i=3
			// -10, i=4 +10, so the first clear direction is the one nearest the input.
			result = Quaternion.AngleAxis((i%2 == 0 ? 1.0f : -1.0f)*angle*((i+1)/2), Vector3.up) * direction;
			nextPos = concernedTransform.position + result*distance;
		}
		
		// If every probe was blocked the raw input is returned, not normalized and not rotated.
		if(i < 360.0/angle)
			return result;
		else
			return input;
    }
}
