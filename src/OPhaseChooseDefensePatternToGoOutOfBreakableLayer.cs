using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// Same as the defense pattern task, but the phase supplies the patterns for leaving the breakable
/// layer.
/// </summary>
public class OPhaseChooseDefensePatternToGoOutOfBreakableLayer : OPhaseChooseDefensePattern
{
	// For Serialization only
	public OPhaseChooseDefensePatternToGoOutOfBreakableLayer()
	{
	}
	
	/// <summary>
	/// executionStatus is reset here, and set to failure when no pattern is usable.
	/// </summary>
	public override void OnStart()
	{
		executionStatus = TaskStatus.Inactive;
		currentPatternsList = controller.currentPhase.GetAnOrderForDefensePatternsToGoOutOfBreakableLayer();
		currentChildIndex = 0;
		currentPatternIndex = 0;

		// Set variables for the first usable pattern
		if (CheckCurrentPatternConditions())
		{
			SetVariablesForPattern(currentPatternsList[currentPatternIndex]);
		}
		else
		{
			executionStatus = TaskStatus.Failure;
		}
	}
}
