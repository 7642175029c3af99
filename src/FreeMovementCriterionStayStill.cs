using UnityEngine;

/// <summary>
/// A free movement criterion that doesn't move.
/// </summary>
public class FreeMovementCriterionStayStill : FreeMovementCriterion
{
	// ------------------------
    // FREEMOVEMENTCRITERION
    // ------------------------	
    public override int GetCriterionType()
    {
        return (int)ECriterionType.StayStill;
    }
}
