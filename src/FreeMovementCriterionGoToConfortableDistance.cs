using UnityEngine;

/// <summary>
/// A free movement criterion that tries to stay between the boss fight phase's confortable bounds
/// if correctly set in the boss fight phase.
/// If minimum is -1, tries to stay closer than the maximum.
/// If maximum is -1, tries to stay further than the minimum.
/// If both are -1, does nothing.
/// </summary>
public class FreeMovementCriterionGoToConfortableDistance : FreeMovementCriterion
{
    // ------------------------
    // FIELDS
    // ------------------------
	private AIPawn boss;
	private BossMinion minion;
	private Vector3 lastResult;
	private float lastCheckDate = -1.0f;
	
	// Squares a range, keeping -1 for a range that is not set.
	private static float SquareOrUnset(float range)
	{
		return range < 0.0f ? -1.0f : Helper.Square(range);
	}
	
    // ------------------------
    // FREEMOVEMENTCRITERION
    // ------------------------	
    public override int GetCriterionType()
    {
        return (int)ECriterionType.GoToConfortableDistance;
    }
	
    public override void OnEnter(Transform concernedTransform)
    {
        base.OnEnter(concernedTransform);
		boss = concernedTransform.GetComponent<AIPawn>();
		minion = concernedTransform.GetComponent<BossMinion>();
        lastCheckDate = -1.0f;
    }

    public override Vector3 GetMovementDirection(Vector3 lastMovementDirection, Transform concernedTransform)
    {       
		// Result is recomputed at most every 0.2 seconds.
		if(lastCheckDate+0.2f > Time.time)
			return lastResult;
		lastCheckDate = Time.time;
		
		// -1 is kept when neither a boss phase nor a minion supplies the range, which disables the
		// criterion.
		float sqMin = -1.0f;
		float sqMax = -1.0f;
		if(boss != null && boss.aiPawnController.currentPhase != null)
		{
            sqMin = SquareOrUnset(boss.aiPawnController.currentPhase.confortableRangeMin);
			sqMax = SquareOrUnset(boss.aiPawnController.currentPhase.confortableRangeMax);
		}
		else if(minion != null)
		{
			sqMin = SquareOrUnset(minion.confortableRangeMin);
			sqMax = SquareOrUnset(minion.confortableRangeMax);
		}
		// A range set to -1 stays -1 here, so each bound is only enforced when it is set.
		if(sqMin >= 0.0f || sqMax >= 0.0f)
		{
			Transform player = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform;
			float distToPlayer = (player.position-concernedTransform.position).sqrMagnitude;
			if(sqMin >= 0.0f && distToPlayer < sqMin)
			{
				lastResult = (concernedTransform.position-player.position).normalized;
				// The 3.0 margin is subtracted from a squared distance, so it is in squared units:
				// with min 4, the boost applies below 13 instead of 16.
				if(distToPlayer < sqMin - 3.0f)
					lastResult*=1.5f;
			}
			else if(sqMax >= 0.0f && distToPlayer > sqMax)
			{
	            lastResult = -(concernedTransform.position-player.position).normalized;
				// Boost applies just beyond the maximum range: with max 6, from 36 up to 39
				// squared units.
				if(distToPlayer < sqMax + 3.0f)
					lastResult*=1.5f;
			}
			else
			{
				lastResult = Vector3.zero;
			}
		}
		else
		{
			lastResult = Vector3.zero;
		}
		
		return lastResult;
    }
}
