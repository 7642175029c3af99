/*
 * Composite that runs a single child, chosen in OnStart from the pattern named in idlePatternName.
 * A generic pattern picks the child whose type is exactly AExecuteIdlePattern. A pattern handled
 * by a specific task picks the AExecuteSpecificBehaviorPattern subclass reporting the same name.
 * After that child succeeds or fails, the index drops to -1 and the composite ends.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class OIdlePatternSelectTask : Composite
{
	public SharedString idlePatternName;
	
	private int currentChildIndex = 0;
	
	protected AIPawnController	controller;
	
	public override void OnAwake()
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
	public override void OnStart()
	{
		bool	isSpecificPattern = controller.behaviorPatternsDict[idlePatternName.Value].handledBySpecificTask;
		
		// Find right idle pattern
		currentChildIndex = -1;
		int		i = 0;
		Task	childTask;
		for (int ii = 0; ii < children.Count; ++ii) {
			childTask = children[ii];
			if ((!isSpecificPattern && childTask.GetType() == typeof(AExecuteIdlePattern)) ||
				(isSpecificPattern && childTask.GetType().IsSubclassOf(typeof(AExecuteSpecificBehaviorPattern)) &&
				((AExecuteSpecificBehaviorPattern)childTask).GetSpecificPatternName().Equals(idlePatternName.Value))) {
					currentChildIndex = i;
					break;
				}
			++i;
		}
		// With no match the index stays -1, so CanExecute returns false and no child runs after
		// the error is logged.
		if (currentChildIndex < 0) {
			Debug.LogError("Error: could not find task to execute idle pattern " + idlePatternName.Value);
		}
	}
	public override void OnChildExecuted(TaskStatus childStatus)
	{
		if (childStatus == TaskStatus.Success)
		{
			currentChildIndex = -1;
		}
		else if (childStatus == TaskStatus.Failure)
		{
			currentChildIndex = -1;
		}
	}
}
