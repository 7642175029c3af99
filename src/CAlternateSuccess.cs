using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// The condition will fail a set amount of times and then return success the next time. It will always start over 
/// after returning success and after restarting.
/// </summary>
[TaskCategory("Deprecated")]
public class CAlternateSuccess : Conditional
{
	// Number of imposed failures after each success
	public int		failuresBeforeSuccess = 1;
	public bool		beginsWithSuccess = true;
	
	private int		currentFailuresAmount;
	
	public override void		OnAwake()
	{
		// Starting with the counter full makes the first update succeed.
		currentFailuresAmount = beginsWithSuccess ? failuresBeforeSuccess : 0;
	}

	/// <summary>
	/// With failuresBeforeSuccess 2 and starting from 0 it gives failure, failure, success, then
	/// repeats.
	/// </summary>
	public override TaskStatus	OnUpdate()
	{
		if (currentFailuresAmount >= failuresBeforeSuccess) {
			currentFailuresAmount = 0;
			return TaskStatus.Success;
		}
		
		++currentFailuresAmount;
		return TaskStatus.Failure;
	}
}
