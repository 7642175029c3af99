using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// The PrioritySelector attempts to execute it's children by running the highest priority child first.
/// If that child fails, the child index will be incremented until a child returns success or 
/// all children fail. If a child returns success the PrioritySelector task will return success, while returning failure
/// if all children fail.
/// </summary>
[TaskCategory("Deprecated")]
public class OPrioritySelectorPositiveWeightOnly : Composite
{
	// Store the current index of the children
	private int	currentChildIndex;
	// Store the execution status so we know if the task should return running or failure.
	private TaskStatus	executionStatus;
	// We don't want to keep reordering child indexes so we will store what order the children should run in.
	private List<int>	childrenExecutionOrder = new List<int>();

	public override void OnStart()
	{
		// Store the order they should execute in. The child with the highest priority should be run first.
		childrenExecutionOrder.Clear();
		for (int i = 0; i < children.Count; ++i) {
			float	priority = children[i].GetPriority();
			// Children with negative priority are left out and never run.
			if (priority >= 0) {
				int		j = childrenExecutionOrder.Count;
				for (int ii = 0; ii < childrenExecutionOrder.Count; ++ii) {
					// Insertion sort, highest priority first; equal priorities keep child order
					// because insertion happens before the first strictly lower one.
					if (children[childrenExecutionOrder[ii]].GetPriority() < priority) {
						j = ii;
						break;
					}
				}
				childrenExecutionOrder.Insert(j, i);
			}
		}
	}

	// Return the current child
	public override int CurrentChildIndex()
	{
		// Maps the position in the sorted order back to the real child index.
		return childrenExecutionOrder[currentChildIndex];
	}
	// If the execution status is not success and there are more children to run it is able to execute
	public override bool CanExecute()
	{
		// Stops at the first success or when every kept child has run.
		return currentChildIndex < childrenExecutionOrder.Count && executionStatus != TaskStatus.Success;
	}

	// Increment the priority index and update the status
	public override void OnChildExecuted(TaskStatus childStatus)
	{
		currentChildIndex++;
		executionStatus = childStatus;
	}
	public override void OnConditionalAbort(int childIndex)
	{
		// childIndex is stored directly as a position in the order, which matches the child only
		// when no children were reordered or dropped.
		currentChildIndex = childIndex;
		executionStatus = TaskStatus.Inactive;
	}

	// Reset the variables.
	public override void OnEnd()
	{
		executionStatus = TaskStatus.Inactive;
		currentChildIndex = 0;
	}
}
