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
	/// executionStatus is not reset here, so it keeps the value left by an earlier run of this
	/// task.
	/// </summary>
	public override void OnStart()
	{
		currentPatternsList = controller.currentPhase.GetAnOrderForDefensePatternsToGoOutOfBreakableLayer();
		currentChildIndex = 0;
		currentPatternIndex = 0;

		// Set variables for the first usable pattern
		if (CheckCurrentPatternConditions())
		{
			SetVariablesForPattern(currentPatternsList[currentPatternIndex]);
		}
	}
}
