/*
 * Free movement criterion that sums repulsion vectors away from every other current minion within
 * sqrt(50), about 7.07 units. It uses the minion manager found on the current boss at OnEnter.
 */
using UnityEngine;

/// <summary>
/// A free movement criterion that moves away from minions if they are not far enough away.
/// </summary>
public class FreeMovementCriterionKeepDistanceWithMinions : FreeMovementCriterion
{
	private const float sqrSafeDistance = 50.0f;
	
	private NPCMinionsManager minionsManager;
	
	// ------------------------
    // FREEMOVEMENTCRITERION
    // ------------------------	
    public override int GetCriterionType()
    {
        return (int)ECriterionType.KeepDistanceWithMinions;
    }
	
	public override void OnEnter(Transform concernedTransform)
	{
		base.OnEnter(concernedTransform);
		if(minionsManager == null)
		{
			minionsManager = UnitySingleton<PawnManager>.Instance.GetCurrentBossPawn().GetComponent<NPCMinionsManager>();
		}
	}
    public override Vector3 GetMovementDirection(Vector3 lastMovementDirection, Transform concernedTransform)
    {
		if(minionsManager != null)
		{
			Vector3 result = Vector3.zero;
			for(int i = 0; i < minionsManager.currentMinions.Count; i++)
			{
				BossMinion minion = minionsManager.currentMinions[i];
				// Skips the mover itself when it is one of the minions.
				if(minion.transform != concernedTransform)
				{
					float sqrDist = (minion.transform.position-concernedTransform.position).sqrMagnitude;
					if(sqrDist < sqrSafeDistance)
					{
						// Clamping to 1 caps the weight at 2. The weight falls linearly to 0 at
						// the safe distance; for example, a squared distance of 25.5 gives
						// 2*24.5/49 = 1.
						if(sqrDist < 1.0f)
							sqrDist = 1.0f;
						float weight = 2.0f*(sqrSafeDistance-sqrDist)/(sqrSafeDistance-1.0f);
						result += (-(minion.transform.position-concernedTransform.position)).normalized*weight;
					}
				}
			}
			return result;
		}
		else
			return Vector3.zero;
	}
}
