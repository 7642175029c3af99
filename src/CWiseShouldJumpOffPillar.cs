/*
 * Behavior tree condition that reads the controller's shouldJumpOffPillar flag on each update and
 * succeeds while it is set; the controller is looked up once on awake.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

	[TaskCategory("Wise")]
	public class CWiseShouldJumpOffPillar : Conditional
	{
        protected NPCWisePawnController controller;

		public override void OnAwake()
		{
			if (this.controller == null)
			{
				this.controller = this.gameObject.GetComponent<NPCWisePawnController>();
			}
		}

        public override TaskStatus OnUpdate()
        {
            return this.controller.shouldJumpOffPillar ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
