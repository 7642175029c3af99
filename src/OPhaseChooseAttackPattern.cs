using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// Task that views the current attack patterns, ordered according to last attack and according to priorities, 
/// and that stops at the first that is possible to execute and executes its first child
/// </summary>
public class OPhaseChooseAttackPattern : OBossComposite
{
	/// <summary>
	/// Written for the children: the chosen pattern name and where it should start from.
	/// </summary>
	public SharedString				currentAttackPattern;
	public SharedBool				usePreciseDestination;
	public SharedVector3			preciseDestination;
	public SharedFloat				minWishedDistanceVariable;
	public SharedFloat				maxWishedDistanceVariable;
	
	// List of patterns that will order the execution.
	private List<AIBehaviorPattern>		currentPatternsList;
	private int							currentChildIndex;
	private	int		currentPatternIndex;
	private TaskStatus	executionStatus;
	
	protected bool	debugLog = false;
	
	// For Serialization only
	public OPhaseChooseAttackPattern()
	{
	}
	public override int CurrentChildIndex()
	{
		return currentChildIndex;
	}

	public override bool CanExecute()
	{
		// False once every pattern was tried or every child has run, which ends the task.
		bool	ret = currentPatternsList != null && currentPatternIndex < currentPatternsList.Count && currentChildIndex < children.Count;
		return ret;
	}
	public override void OnStart()
	{
		// The phase gives the order; patterns are then tried from the front.
		currentPatternsList = controller.currentPhase.GetAnOrderForAttackPatterns();
		currentChildIndex = 0;
		currentPatternIndex = 0;
		executionStatus = TaskStatus.Running;
		
		if (debugLog)
		{
		}

		if (CheckCurrentPatternConditions())
		{
			SetVariablesForPattern(currentPatternsList[currentPatternIndex]);
		}
		else
		{
			// No playable pattern: the task fails and no child runs, since CanExecute is false.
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
			// A failing child skips to the next playable pattern and restarts the children from
			// the first one.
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
			currentChildIndex++;
			// The phase is told the attack ended only when the last child succeeded, not after
			// each child.
			if (currentChildIndex == children.Count)
			{
				controller.currentPhase.EndedAttack();
			}
			executionStatus = TaskStatus.Success;
		}
	}
	// This method is called after a task requests a conditional abort.
	public override TaskStatus OverrideStatus(TaskStatus status)
	{
		// When nothing more can run, report the stored status rather than the aborting child's.
		if (!CanExecute())
		{
			return executionStatus;
		}
		return base.OverrideStatus(status);
	}

	private void SetVariablesForPattern(AIBehaviorPattern pattern)
	{
		if (debugLog)
		{
		}

		usePreciseDestination.Value = pattern.startAtPreciseDestination;
		// With a precise destination the distance variables keep their previous values.
		if (!pattern.startAtPreciseDestination)
		{
			if (pattern.chooseRandomlyDistanceInRange)
			{
				// The distance never goes below 1.8 even when the pattern range is lower; e.g. a
				// range of 1 to 1.5 gives 1.8, so the wished range becomes 1.5 to 2.1.
				float value = Mathf.Max(1.8f, Random.Range(pattern.minStartDistance, pattern.maxStartDistance));
				// Give a margin for error for catching up
				minWishedDistanceVariable.Value = value - 0.3f;
				maxWishedDistanceVariable.Value = value + 0.3f;
				
				if (debugLog)
				{
				}
			}
			else
			{
				if (debugLog)
				{
				}
				minWishedDistanceVariable.Value = pattern.minStartDistance;
				maxWishedDistanceVariable.Value = pattern.maxStartDistance;
			}
		}
		currentAttackPattern.Value = pattern.patternName;
	}
	/// <summary>
	/// Advances currentPatternIndex to the first pattern that can be set up, is not reactive and,
	/// when needed, has a destination object. Returns false when none is left.
	/// </summary>
	private bool CheckCurrentPatternConditions()
	{
		// Try all the possibles, until one succeeds
		while (currentPatternIndex < currentPatternsList.Count)
		{
			AIBehaviorPattern	ppattern = currentPatternsList[currentPatternIndex];
			// SetupForPlay is called on every candidate tried, including ones then rejected.
			if (ppattern.SetupForPlay(controller) && !ppattern.isReactiveAttack)
			{
				// Check precise destination, if necessary
				if (!ppattern.startAtPreciseDestination || FindPreciseDestination(ppattern)) {
					// Ok!
					return true;
				}
			}
			if (debugLog)
			{
			}

			++currentPatternIndex;
		}
		return false;
	}

	private bool	FindPreciseDestination(AIBehaviorPattern p)
	{
		if (p.startAtPreciseDestination)
		{
			// A pattern that wants a precise destination but has no object is skipped.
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
