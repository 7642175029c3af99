/*
 * Composite that, on start, picks the first child derived from AExecuteBehaviorPattern whose
 * pattern has a positive weight in the current phase, accepts SetupForPlay and meets its start
 * condition. That condition is either the player-boss distance lying within the pattern's min/max
 * start distance, or the boss standing within 0.2 units of the pattern's precise destination
 * object. Only that child runs. When it finishes, EndPattern is called with whether it succeeded,
 * and the index returns to -1, ending the composite.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class OTryPatternTasks : OBossComposite
{
	private int							currentChildIndex;
	
	protected bool	debugLog = false;
	
	public override int CurrentChildIndex()
	{
		return currentChildIndex;
	}

	public override bool CanExecute()
	{
		return currentChildIndex >= 0;
	}
	public override void OnStart()
	{
		if (debugLog)
		{
		}
		
		// Find last available pattern in order
		currentChildIndex = -1;
		int		i = 0;
		// Squared distances skip a square root; for example, a min of 2 and a max of 5 accept
		// sqrDistancePawns from 4 to 25 inclusive.
		float sqrDistancePawns = (UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position - transform.position).sqrMagnitude;
		for (int ii = 0; ii < children.Count; ++ii)
		{
			Task	childTask = children[ii];
			if (childTask.GetType().IsSubclassOf(typeof(AExecuteBehaviorPattern)))
			{
				string	patternName = ((AExecuteBehaviorPattern)childTask).GetSimpleSpecificPatternName();
				AIBehaviorPattern	pattern = controller.behaviorPatternsDict[patternName];
				if (debugLog)
				{
				}
				
				// Check if actually used at the moment
				if (controller.currentPhase.GetAttackPatternWeight(pattern.patternName) > 0 && pattern.SetupForPlay(controller))
				{
					// Check if startAtPreciseDestination and then check if world position is within min/max
					if ((!pattern.startAtPreciseDestination && sqrDistancePawns >= Helper.Square(pattern.minStartDistance) && sqrDistancePawns <= Helper.Square(pattern.maxStartDistance)) ||
						IsCloseEnoughFromPreciseDestination(pattern))
					{
						if (debugLog)
						{
						}
						currentChildIndex = i;
						break;
					}
				}
			}
			
			++i;
		}
	}
	public override void OnChildExecuted(TaskStatus childStatus)
	{
		if (childStatus == TaskStatus.Failure)
		{
			// currentChildIndex is still the chosen child here, so its pattern is looked up again
			// by name to end it as failed before the index is cleared.
			controller.behaviorPatternsDict[((AExecuteBehaviorPattern)children[currentChildIndex]).GetSimpleSpecificPatternName()].EndPattern(false, controller);
			currentChildIndex = -1;
		}
		else if (childStatus == TaskStatus.Success)
		{
			controller.behaviorPatternsDict[((AExecuteBehaviorPattern)children[currentChildIndex]).GetSimpleSpecificPatternName()].EndPattern(true, controller);
			currentChildIndex = -1;
		}
	}

	private bool IsCloseEnoughFromPreciseDestination(AIBehaviorPattern p)
	{
		if (p.startAtPreciseDestination)
		{
			GameObject	pd = p.preciseDestinationGameObject;
			if (pd != null)
			{
				// Compares against a squared 0.2, i.e. 0.04; patterns without a precise
				// destination, or with a null destination object, always return false.
				return (pd.transform.position - transform.position).sqrMagnitude < Helper.Square(0.2f);
			}
		}
		return false;
	}
}
