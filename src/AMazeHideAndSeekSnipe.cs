/*
 * Attack task that, on start, asks the current phase for the name of the maze phase's
 * hiddenSnipePattern attack, stores it in the shared pattern variable and prepares that pattern
 * before the base start.
 */
using UnityEngine;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Maze")]
public class AMazeHideAndSeekSnipe : AExecuteAttackPattern
{
	public override void OnStart()
	{
		attackPatternName.Value = controller.currentPhase.GetPatternName(BossPhase.EPatternType.Attack, ((MazePhase) controller.currentPhase).hiddenSnipePattern);
		controller.behaviorPatternsDict[attackPatternName.Value].SetupForPlay(controller);

		base.OnStart();
	}
}
