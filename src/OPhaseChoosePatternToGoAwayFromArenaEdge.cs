using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/***
 * Task that searches in the patterns one that can let the boss go away from the arena edge.
 */
public class OPhaseChoosePatternToGoAwayFromArenaEdge : OPhaseChooseDefensePattern
{
	// For Serialization only
	public OPhaseChoosePatternToGoAwayFromArenaEdge()
	{
	}
	
	/// <summary>
	/// Uses the phase's list of defense patterns that take the boss away from the arena edge.
	/// </summary>
	public override void OnStart()
	{
		currentPatternsList = controller.currentPhase.GetAnOrderForDefensePatternsToGoAwayFromArenaEdge();
		currentChildIndex = 0;
		currentPatternIndex = 0;

		// Set variables for the first usable pattern
		if (CheckCurrentPatternConditions())
		{
			SetVariablesForPattern(currentPatternsList[currentPatternIndex]);
		}
		else
		{
			// executionStatus is set only on failure, so on success it keeps its value from a
			// previous run.
			executionStatus = TaskStatus.Failure;
		}
	}
}
