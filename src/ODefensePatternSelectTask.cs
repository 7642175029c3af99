/*
 * Composite that runs a single child for the defense pattern named in the shared variable. A
 * generic pattern picks the first child whose type is exactly AExecuteDefensePattern. A pattern
 * with handledBySpecificTask picks the first AExecuteSpecificBehaviorPattern subclass reporting
 * the same name. The index returns to -1 once that child succeeds or fails, which makes CanExecute
 * false.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class
	ODefensePatternSelectTask : Composite
{
	public SharedString		defensePatternName;

	private int				currentChildIndex;

	protected AIPawnController	controller;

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
		bool	usePatternSpecificTask = controller.behaviorPatternsDict[defensePatternName.Value].handledBySpecificTask;
		
		currentChildIndex = -1;
		int		indexToExecute = 0;

		for (int i = 0; i < children.Count; ++i)
		{
			Task child = children[i];

			// The generic case compares exact types, so no subclass of AExecuteDefensePattern
			// matches it.
			if ((!usePatternSpecificTask && child.GetType() == typeof(AExecuteDefensePattern)) ||
				(usePatternSpecificTask && child.GetType().IsSubclassOf(typeof(AExecuteSpecificBehaviorPattern)) && ((AExecuteSpecificBehaviorPattern) child).GetSpecificPatternName().Equals(defensePatternName.Value)))
			{
				currentChildIndex = indexToExecute;
				break;
			}

			indexToExecute++;
		}

		// With no match the index stays -1 and no child runs; only an error is logged, and the
		// editor is not paused.
		if (currentChildIndex < 0)
		{
			Debug.LogError("Error: could not find task to execute defense pattern " + defensePatternName.Value);
		}
	}

	public override void
	OnChildExecuted(TaskStatus childStatus)
	{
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
