using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// If the boss can be seen, returns Success; else returns Failure.
/// </summary>
public class CCanIBeSeen : Conditional
{
	// If set to 0, use isShotSafeFromMCLineOfSight and variables concerning the line of sight;
	// else, use safeDistance to determine if the MC can reach the boss
	public float		safeDistance = 0;
	
	private AIPawnController	controller;
	
	private bool	debugLog = false;

	public override void OnAwake()
	{
		if (controller == null)
		{
			controller = gameObject.GetComponent<AIPawnController>();
		}
	}
	public override TaskStatus OnUpdate()
	{
		// safeDistance is passed on to the controller, which decides how it is used.
		TaskStatus	ret = (controller.CanIBeSeenByPlayer(safeDistance)) ? TaskStatus.Success : TaskStatus.Failure;
		if (debugLog)
		{
		}
		return ret;
	}
}
