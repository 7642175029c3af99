/*
 * Decorator whose priority comes from a weight set through SetWeight, passing its child's status
 * through unchanged; subclasses override GetPatternId to identify their pattern, which defaults to
 * 0.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

    [TaskCategory("Deprecated")]
    public class DPatternWeight : Decorator
    {
        private int weight;
        private TaskStatus executionStatus;

        public void SetWeight(int newWeight)
        {
            this.weight = newWeight;
        }

        public override float GetPriority()
        {
            return (int)this.weight;
        }

        public virtual int GetPatternId()
        {
            return 0;
        }

        public override bool CanExecute()
        {
            // Once the child finishes with Success or Failure, the decorator stops running it
            // until OnEnd resets the status to Inactive.
            return this.executionStatus == TaskStatus.Inactive || this.executionStatus == TaskStatus.Running;
        }

        public override void OnChildExecuted(TaskStatus childStatus)
        {
            this.executionStatus = childStatus;
        }

        public override TaskStatus Decorate(TaskStatus status)
        {
            return status;
        }

        public override void OnEnd()
        {
            this.executionStatus = TaskStatus.Inactive;
        }
    }
