/*
 * Behavior tree condition that succeeds once the drone controller raises its interrupt flag after
 * this task has started.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

	[TaskCategory("MothershipDrone")]
	public class CMothershipDroneInterruptAttack : Conditional
	{
		private NPCMothershipDronePawnController controller;

		public override void OnAwake()
		{
			if (this.controller == null)
			{
				this.controller = this.gameObject.GetComponent<NPCMothershipDronePawnController>();
			}
		}

		public override void OnStart()
		{
			base.OnStart();
			// Clearing the flag on start means only interrupts requested while this task runs are
			// seen; a request left over from before is dropped.
			this.controller.shouldInterruptAttackPattern = false;
		}

		public override TaskStatus OnUpdate()
		{
			if (this.controller.shouldInterruptAttackPattern)
			{
				return TaskStatus.Success;
			}
			return TaskStatus.Failure;
		}
	}
