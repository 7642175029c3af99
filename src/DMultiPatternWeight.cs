/*
 * Decorator whose priority is a weight set from outside and which, on start, publishes the chosen
 * pattern id to a shared int for its subtree. SetWeightForPattern must be called with a
 * non-negative pattern before CanExecute lets the child run; the child's status passes through
 * unchanged.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

    [TaskCategory("Deprecated")]
    public class DMultiPatternWeight : Decorator
    {
        public SharedInt bestPatternId;

        private int weight;
        /// <summary>
        /// -1 means no pattern chosen yet, which keeps CanExecute false.
        /// </summary>
        private int bestPattern = -1;
        private TaskStatus executionStatus;

        public void SetWeightForPattern(int newBestPattern, int newWeight)
        {
            this.bestPattern = newBestPattern;
            this.weight = newWeight;
        }

        public override float GetPriority()
        {
            return(int)this.weight;
        }

        public virtual int[] GetPatternsId()
        {
            return new int[0];
        }

        public override bool CanExecute()
        {
            return (this.executionStatus == TaskStatus.Inactive || this.executionStatus == TaskStatus.Running) && this.bestPattern >= 0;
        }

        public override void OnChildExecuted(TaskStatus childStatus)
        {
            this.executionStatus = childStatus;
        }

        public override void OnStart()
        {
            this.bestPatternId.Value = this.bestPattern;
        }

        public override TaskStatus Decorate(TaskStatus status)
        {
            return status;
        }

        public override void OnEnd()
        {
            // Resetting on end lets the decorator run its child again the next time it is entered.
            this.executionStatus = TaskStatus.Inactive;
        }
    }
