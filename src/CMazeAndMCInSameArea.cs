/*
 * Behavior-tree condition that succeeds when the MazeWallManager singleton's CanOpenTrap(true)
 * returns true, and fails otherwise.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Maze")]
public class CMazeAndMCInSameArea : Conditional
{
	public override TaskStatus OnUpdate()
	{
		bool num = UnitySingleton<MazeWallManager>.Instance.CanOpenTrap(true);
		return (!num) ? TaskStatus.Failure : TaskStatus.Success;
	}
}
