/*
 * Composite that runs a single child, chosen in OnStart from the pattern named in the shared
 * variable. When that pattern is not handled by a specific task, the child is the plain
 * AExecuteGapCloserPattern. Otherwise it is the AExecuteSpecificBehaviorPattern subclass whose
 * pattern name matches. Once that child ends, with success or failure, the index becomes -1, so
 * CanExecute stops any further child.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class OGapCloserPatternSelectTask : Composite
{
	public SharedString gapCloserPatternName;
	
	private int currentChildIndex = 0;
	
	protected AIPawnController	controller;
	private	bool debugLog = false;
	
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
		if (debugLog)
		{
		}
		return currentChildIndex >= 0;
	}
	public override void OnStart()
	{
		bool	isSpecificPattern = controller.behaviorPatternsDict[gapCloserPatternName.Value].handledBySpecificTask;
		
		// Find right gap closer pattern
		currentChildIndex = -1;
		int		i = 0;
		Task	childTask;
		for (int ii = 0; ii < children.Count; ++ii) {
			childTask = children[ii];
			// The type must match exactly for generic patterns, so subclasses of
			// AExecuteGapCloserPattern are never picked; the first match in child order wins.
			if ((!isSpecificPattern && childTask.GetType() == typeof(AExecuteGapCloserPattern)) ||
				(isSpecificPattern && childTask.GetType().IsSubclassOf(typeof(AExecuteSpecificBehaviorPattern)) &&
				((AExecuteSpecificBehaviorPattern)childTask).GetSpecificPatternName().Equals(gapCloserPatternName.Value))) {
					currentChildIndex = i;
					break;
				}
			++i;
		}
		if (currentChildIndex < 0) {
			Debug.LogError("Error: could not find task to execute gap closer pattern " + gapCloserPatternName.Value);
		}
	}
	public override void OnChildExecuted(TaskStatus childStatus)
	{
		if (debugLog)
		{
		}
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
