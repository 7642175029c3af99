/*
 * Decorator that lets its child run only while the pawn's current stance is listed in
 * allowedStances, and reports Failure whenever the stance is not allowed.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

	public class DCurrentStance : Decorator
	{
		public int[] allowedStances;

		private AIPawnController pawnController;
		private TaskStatus executionStatus;

		public override void OnAwake()
		{
			base.OnAwake();
			if(this.pawnController == null)
			{
				this.pawnController = this.GetComponent<AIPawnController>();
			}
		}

		public override void OnStart()
		{
			base.OnStart();
			this.executionStatus = TaskStatus.Inactive;
		}

		public override bool CanExecute()
		{
			for(int i = 0; i < allowedStances.Length; ++i)
			{
				if(this.pawnController.currentStance == allowedStances[i])
				{
					// An allowed stance still blocks re-entry once the child has finished:
					// executionStatus keeps the child's last result until OnStart resets it to
					// Inactive.
					return this.executionStatus == TaskStatus.Inactive || this.executionStatus == TaskStatus.Running;
				}
			}
			return false;
		}

		public override void OnChildExecuted(TaskStatus childStatus)
		{
			this.executionStatus = childStatus;
		}

		public override TaskStatus OverrideStatus(TaskStatus status)
		{
			for(int i = 0; i < allowedStances.Length; ++i)
			{
				if(this.pawnController.currentStance == allowedStances[i])
				{
					return status;
				}
			}
			// Replaces the child's status with Failure if the stance has left the allowed set.
			return TaskStatus.Failure;
		}
	}
