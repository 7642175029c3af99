/*
 * Behavior-tree condition that succeeds when this object's AIPawnController has shouldBeWeakened
 * set and CanRegen() returns false.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class CShouldBeWeakened : Conditional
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
		if (boss.shouldBeWeakened && !boss.CanRegen())
		{
			return TaskStatus.Success;
		}
		return TaskStatus.Failure;
	}
}
