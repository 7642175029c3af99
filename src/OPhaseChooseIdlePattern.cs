using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// Task that views the current idle patterns, ordered according to last idle pattern used 
/// and to priorities, and that stops at the first that is possible to execute and executes its first child
/// </summary>
public class OPhaseChooseIdlePattern : OBossComposite
{
	public SharedString				currentIdlePattern;
	public SharedBool				usePreciseDestination;
	public SharedVector3			preciseDestination;
	public SharedFloat				minWishedDistanceVariable;
	public SharedFloat				maxWishedDistanceVariable;
	
	// List of patterns that will order the execution.
	private List<AIBehaviorPattern>		currentPatternsList;
	private int							currentChildIndex;
	private int							currentPatternIndex;
	private TaskStatus					executionStatus;
	
	// For Serialization only
	public OPhaseChooseIdlePattern()
	{
	}
	public override int CurrentChildIndex()
	{
		return currentChildIndex;
	}

	public override bool CanExecute()
	{
		bool	ret = currentPatternsList != null && currentPatternIndex < currentPatternsList.Count && currentChildIndex < children.Count;
		return ret;
	}
	public override void OnStart()
	{
		// Without a phase the task fails at once; currentPatternsList keeps its old value, so
		// CanExecute may still be true after an earlier run.
		if (controller.currentPhase == null) {
			executionStatus = TaskStatus.Failure;
			return;
		}
		
		currentPatternsList = controller.currentPhase.GetAnOrderForIdlePatterns();
		currentChildIndex = 0;
		currentPatternIndex = 0;
		executionStatus = TaskStatus.Running;
		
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
	// This method lets the parent know what child index will be executed.
	public override void OnChildExecuted(TaskStatus childStatus)
	{
		// Failure goes to the next playable pattern and restarts at the first child.
		if (childStatus == TaskStatus.Failure)
		{
			currentPatternIndex++;
			currentChildIndex = 0;
			if (CheckCurrentPatternConditions())
			{
				SetVariablesForPattern(currentPatternsList[currentPatternIndex]);
			}
			else
			{
				executionStatus = TaskStatus.Failure;
			}
		}
		else if (childStatus == TaskStatus.Success)
		{
			// Success moves to the next child of the same pattern.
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

	private void SetVariablesForPattern(AIBehaviorPattern pattern)
	{
		usePreciseDestination.Value = pattern.startAtPreciseDestination;
		// Unlike the attack chooser, the pattern's distance range is used as is, with no random
		// pick and no margin.
		if (!pattern.startAtPreciseDestination)
		{
			minWishedDistanceVariable.Value = pattern.minStartDistance;
			maxWishedDistanceVariable.Value = pattern.maxStartDistance;
		}
		currentIdlePattern.Value = pattern.patternName;
	}
	/// <summary>
	/// Stops on the first pattern that can be set up, is not reactive and has a destination object
	/// when it needs one.
	/// </summary>
	private bool CheckCurrentPatternConditions()
	{
		// Try all the possibles, until one succeeds
		while (currentPatternIndex < currentPatternsList.Count)
		{
			AIBehaviorPattern	ppattern = currentPatternsList[currentPatternIndex];
			if (ppattern.SetupForPlay(controller) && !ppattern.isReactiveAttack)
			{
				// Check precise destination, if necessary
				if (!ppattern.startAtPreciseDestination || FindPreciseDestination(ppattern)) {
					// Ok!
					return true;
				}
			}
			// Patterns rejected here have still had SetupForPlay called.
			++currentPatternIndex;
		}
		return false;
	}

	private bool	FindPreciseDestination(AIBehaviorPattern p)
	{
		if (p.startAtPreciseDestination)
		{
			GameObject	pd = p.preciseDestinationGameObject;
			if (pd != null)
			{
				preciseDestination.Value = pd.transform.position;
				return true;
			}
		}
		return false;
	}
}
