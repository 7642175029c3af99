using UnityEngine;

/// <summary>
/// A free movement criterion that tries to stay between the boss fight phase's confortable bounds
/// if correctly set in the boss fight phase.
/// If minimum is -1, tries to stay further than the maximum.
/// If maximum is -1, tries to stay closer than the minimum.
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
            sqMin = Helper.Square(boss.aiPawnController.currentPhase.confortableRangeMin);
			sqMax = Helper.Square(boss.aiPawnController.currentPhase.confortableRangeMax);
		}
		else if(minion != null)
		{
			sqMin = Helper.Square(minion.confortableRangeMin);
			sqMax = Helper.Square(minion.confortableRangeMax);
		}
		// Since both bounds are squared, a range set to -1 becomes 1 here and passes this check,
		// so -1 does not disable it as the class summary says.
		if(sqMin >= 0.0f && sqMax >= 0.0f)
		{
			Transform player = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform;
			float distToPlayer = (player.position-concernedTransform.position).sqrMagnitude;
			if(distToPlayer < sqMin)
			{
				lastResult = (concernedTransform.position-player.position).normalized;
				// The 3.0 margin is subtracted from a squared distance, so it is in squared units:
				// with min 4, the boost applies below 13 instead of 16.
				if(distToPlayer < sqMin - 3.0f)
					lastResult*=1.5f;
			}
			else if(distToPlayer > sqMax)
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
