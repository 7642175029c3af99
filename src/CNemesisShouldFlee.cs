/*
 * Behavior tree condition that maps the nemesis controller's ShouldNemesisFlee check to Success or
 * Failure, looking the controller up once on awake.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

	[TaskCategory("Nemesis")]
	public class CNemesisShouldFlee : Conditional
	{
        protected NPCNemesisPawnController controller;

		public override void OnAwake()
		{
			if (this.controller == null)
			{
				this.controller = this.gameObject.GetComponent<NPCNemesisPawnController>();
			}
		}

        public override TaskStatus OnUpdate()
        {
            return this.controller.ShouldNemesisFlee() ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
