/*
 * Behavior tree condition that succeeds when the nemesis is in wantedState, or, with
 * onlyHideAndSeek off, also when it is in no hide-and-seek state.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

	[TaskCategory("Nemesis")]
	public class CNemesisHideAndSeekState : Conditional
	{
        public bool onlyHideAndSeek = true;
        public NPCNemesisPawnController.ENemesisHideAndSeekState wantedState;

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
            // Example: onlyHideAndSeek false and wantedState Hide make state None succeed and Flee
            // fail.
            return (onlyHideAndSeek == false && controller.currentHideAndSeekState == NPCNemesisPawnController.ENemesisHideAndSeekState.None) || controller.currentHideAndSeekState == wantedState ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
