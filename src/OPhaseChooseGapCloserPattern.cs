using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// Task that views the current gap closer patterns, ordered according to last attack used 
/// and to priorities, and that stops at the first that is possible to execute and executes its first child
/// </summary>
public class OPhaseChooseGapCloserPattern : OBossComposite
{
	public SharedString			currentGapCloserPattern;
	public SharedBool			usePreciseDestination;
	public SharedVector3		preciseDestination;
	public SharedFloat			minWishedDistanceVariable;
	public SharedFloat			maxWishedDistanceVariable;
	
	// List of patterns that will order the execution.
	private List<AIBehaviorPattern>		currentPatternsList;
	private int				currentChildIndex;
	
	private	int		currentPatternIndex;
	private TaskStatus	executionStatus;
	
	private	bool	debugLog = false;
	
	// For Serialization only
	public OPhaseChooseGapCloserPattern()
	{
	}
	public override int CurrentChildIndex()
	{
		return currentChildIndex;
	}

	public override bool CanExecute()
	{
		bool	ret = currentPatternsList != null && currentPatternIndex < currentPatternsList.Count && currentChildIndex < children.Count;
		if (debugLog)
		{
		}
		return ret;
	}
	public override void OnStart()
	{
		// The order depends on the destination and distance values written by the pattern chooser
		// that ran before.
		currentPatternsList = controller.currentPhase.GetAnOrderForGapCloserPatterns(usePreciseDestination.Value, preciseDestination.Value, 
				minWishedDistanceVariable.Value, maxWishedDistanceVariable.Value);
		currentChildIndex = 0;
		currentPatternIndex = 0;
		executionStatus = TaskStatus.Running;
		
		// Set variables for the first usable pattern
		if (currentPatternsList.Count > 0 && CheckCurrentPatternConditions())
		{
			SetVariablesForPattern(currentPatternsList[currentPatternIndex]);
		}
		else
		{
			executionStatus = TaskStatus.Failure;
		}
	}
	// This method lets the parent know what child index will be executed.
	public override void OnChildExecuted(TaskStatus childStatus)
	{
		if (debugLog)
		{
		}
		if (childStatus == TaskStatus.Failure)
		{
			currentPatternIndex++;
			currentChildIndex = 0;
			// After a failure the next pattern in the list is tried with no further check.
			if (CheckCurrentPatternConditions())
			{
				SetVariablesForPattern(currentPatternsList[currentPatternIndex]);
			}
			else
			{
				executionStatus = childStatus;
			}
		}
		else if (childStatus == TaskStatus.Success)
		{
			currentChildIndex++;
			executionStatus = childStatus;
		}
	}
	// This method is called after a task requests a conditional abort.
	public override TaskStatus OverrideStatus(TaskStatus status)
	{
		if (!CanExecute())
		{
			return executionStatus;
		}
		return base.OverrideStatus(status);
	}

	private void	SetVariablesForPattern(AIBehaviorPattern pattern)
	{
		// Setup is done here because CheckCurrentPatternConditions does not call SetupForPlay.
		pattern.SetupForPlay(controller);
		currentGapCloserPattern.Value = pattern.patternName;
	}
	private bool	CheckCurrentPatternConditions()
	{
		// Only checks the index is in range; the phase order is trusted to hold playable patterns.
		return currentPatternIndex < currentPatternsList.Count;
	}
}
