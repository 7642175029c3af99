/*
 * Behavior tree condition that succeeds when a maze pawn is in an active hide-and-seek state other
 * than running to a lockable area, waiting in one or fighting in the arena, and its shield has
 * fallen below the arena-fight threshold.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

[TaskCategory("Maze")]
public class CMazeShouldEndHideAndSeekSnipe : Conditional
	{
        protected NPCMazePawnController controller;

		public override void OnAwake()
		{
			if (controller == null)
			{
				this.controller = this.gameObject.GetComponent<NPCMazePawnController>();
			}
		}

        public override TaskStatus OnUpdate()
        {
			// Refill still in progress counts toward the shield, so a shield whose pending refill
			// lifts it to the threshold or above does not end the snipe.
			bool condition = this.controller.currentHideAndSeekState != NPCMazePawnController.EMazeHideAndSeekState.None 
                && this.controller.currentHideAndSeekState != NPCMazePawnController.EMazeHideAndSeekState.RunningToLockableArea 
                && this.controller.currentHideAndSeekState != NPCMazePawnController.EMazeHideAndSeekState.WaitingInLockableArea 
                && this.controller.currentHideAndSeekState != NPCMazePawnController.EMazeHideAndSeekState.ArenaFight 
                && (this.controller.shieldHp + this.controller.shieldHpRefillInProgress) / this.controller.shieldHPMax < this.controller.currentShieldPercentThresholdForArenaFight;
			return condition ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
