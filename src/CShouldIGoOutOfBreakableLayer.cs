/*
 * Behavior-tree condition that succeeds whenever ShouldIGoOutOfBreakableLayer() on this object's
 * AIPawnController returns true.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class CShouldIGoOutOfBreakableLayer : Conditional
{
	private AIPawnController boss;

	public override void OnAwake()
	{
		if (boss == null)
		{
			boss = gameObject.GetComponent<AIPawnController>();
		}
	}

	public override TaskStatus OnUpdate()
	{
		if (boss.ShouldIGoOutOfBreakableLayer())
		{
			return TaskStatus.Success;
		}
		return TaskStatus.Failure;
	}
}
