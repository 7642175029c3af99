using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// Picks the first playable defense pattern for the attack type in currentAttackType and runs its
/// children in turn.
/// </summary>
public class OPhaseChooseDefensePattern : OBossComposite
{
	public SharedString				currentDefensePattern;
	public SharedInt				currentAttackType;

	// List of patterns that will order the execution.
	protected List<AIBehaviorPattern>		currentPatternsList;
	protected int				currentChildIndex;
	
	protected	int		currentPatternIndex;
	protected TaskStatus	executionStatus;
	
	// For Serialization only
	public OPhaseChooseDefensePattern()
	{
	}
	public override int CurrentChildIndex()
	{
		return currentChildIndex;
	}

	public override bool CanExecute()
	{
		// False once the patterns or the children are used up; OverrideStatus then returns
		// executionStatus.
		bool	ret = currentPatternsList != null && currentPatternIndex < currentPatternsList.Count && currentChildIndex < children.Count;
		return ret;
	}
	public override void OnStart()
	{
		// The shared int is cast to BossPhase.EAttackType, so it must hold a value of that enum.
		currentPatternsList = controller.currentPhase.GetCurrentDefenseOrder((BossPhase.EAttackType)currentAttackType.Value);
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
		if (childStatus == TaskStatus.Failure)
		{
			// Failure moves to the next playable pattern and restarts at the first child.
			currentPatternIndex++;
			currentChildIndex = 0;
			if (CheckCurrentPatternConditions())
			{
				SetVariablesForPattern(currentPatternsList[currentPatternIndex]);
			}
			else
			{
				// No pattern left: the stored status is the child's failure.
				executionStatus = childStatus;
			}
		}
		else if (childStatus == TaskStatus.Success)
		{
			// Success runs the next child of the same pattern; the task ends after the last one.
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

	protected void	SetVariablesForPattern(AIBehaviorPattern pattern)
	{
		currentDefensePattern.Value = pattern.patternName;
	}
	protected bool	CheckCurrentPatternConditions()
	{
		// Try all the possibles, until one succeeds
		while (currentPatternIndex < currentPatternsList.Count)
		{
			var pattern = currentPatternsList[currentPatternIndex];
			// Reactive patterns are never chosen here, even when they can be set up.
			if (pattern.SetupForPlay(controller) && !pattern.isReactiveAttack)
			{
				return true;
			}
			++currentPatternIndex;
		}
		return false;
	}
}
