/*
 * Latched behavior-tree condition: OnStart clears the flag, and Interrupt() sets it and requests
 * an additional behavior tree tick. OnUpdate succeeds while the flag is set.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class CShouldInterruptLowerPriority : Conditional
{
	private bool shouldInterrupt;

	public override void OnStart()
	{
		shouldInterrupt = false;
	}

	public override TaskStatus OnUpdate()
	{
		if (shouldInterrupt)
		{
			return TaskStatus.Success;
		}
		return TaskStatus.Failure;
	}

	public void Interrupt()
	{
		shouldInterrupt = true;
		GameEventManager.RequestAdditionalBehaviorTreeTick();
	}
}
