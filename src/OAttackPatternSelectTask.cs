/*
 * Composite that runs a single child for the attack pattern named in the shared variable. OnStart
 * looks the pattern up in the controller's dictionary. A generic pattern picks the first child
 * whose type is exactly AExecuteAttackPattern. A pattern with handledBySpecificTask picks the
 * first AExecuteSpecificBehaviorPattern subclass that reports the same name. When that child
 * finishes, the index returns to -1, so CanExecute turns false.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class
OAttackPatternSelectTask : Composite
{
	public SharedString		attackPatternName;

	private int				currentChildIndex;

	protected AIPawnController	controller;

	protected bool debugLog = false;

	public override void
	OnAwake()
	{
		if (controller == null)
		{
			controller = gameObject.GetComponent<AIPawnController>();
		}
	}

	public override int CurrentChildIndex()
	{
		return currentChildIndex;
	}
	public override bool CanExecute()
	{
		return currentChildIndex >= 0;
	}
	public override void
	OnStart()
	{
		bool	usePatternSpecificTask = controller.behaviorPatternsDict[attackPatternName.Value].handledBySpecificTask;
		
		currentChildIndex = -1;
		int		indexToExecute = 0;
		if (debugLog)
		{
		}

		for (int i = 0; i < children.Count; ++i)
		{
			Task child = children[i];
			if (debugLog)
			{
			}

			// The generic case compares exact types, so no subclass of AExecuteAttackPattern
			// matches it.
			if ((!usePatternSpecificTask && child.GetType() == typeof(AExecuteAttackPattern)) ||
				(usePatternSpecificTask && child.GetType().IsSubclassOf(typeof(AExecuteSpecificBehaviorPattern)) && ((AExecuteSpecificBehaviorPattern) child).GetSpecificPatternName().Equals(attackPatternName.Value)))
			{
				currentChildIndex = indexToExecute;
				break;
			}

			// indexToExecute always equals i here.
			indexToExecute++;
		}

		// With no match the index stays -1, so no child runs; the error is logged and the editor
		// is paused.
		if (currentChildIndex < 0)
		{
			Debug.LogError("Error: could not find task to execute attack pattern " + attackPatternName.Value);
			Debug.Break();
		}
	}

	public override void
	OnChildExecuted(TaskStatus childStatus)
	{
		if (debugLog)
		{
		}

		if (childStatus == TaskStatus.Running)
		{
		}
		else if (childStatus == TaskStatus.Failure)
		{
			currentChildIndex = -1;
		}
		else if (childStatus == TaskStatus.Success)
		{
			currentChildIndex = -1;
		}
	}


}
