/*
 * Behavior tree condition that gates a scale clone's behavior around its synchronized patterns,
 * with checkType choosing which situation is being tested.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;

    [TaskCategory("Scale")]
    public class CScaleCloneSynchronizedAttackCheck : Conditional
    {
        public enum ECheckType
        {
            Attacking,
            ConfortableRange,
            Defense,
            Idle,
            GoingToWaypoint
        }
        /// <summary>
        /// When true, a running synchronized pattern fails every check except Attacking while
        /// waiting for it and Idle while its idle pattern plays; example: pattern running, waiting,
        /// checkType Defense gives Failure.
        /// </summary>
        public bool stopIfSynchronized = true;
        public ECheckType checkType;

        private NPCScaleClonePawnController scaleClone;

        public override void OnAwake()
        {
			base.OnAwake();
            if (null == this.scaleClone)
            {
                scaleClone = GetComponent<NPCScaleClonePawnController>();
            }
        }

        public override TaskStatus OnUpdate()
        {
            if (this.stopIfSynchronized)
            {
                if (this.scaleClone.doingSynchronizedPattern)
                {
                    if (this.scaleClone.waitingForSynchronizedPattern && checkType == ECheckType.Attacking)
                    {
                        return TaskStatus.Success;
                    }

                    if (this.scaleClone.playSynchronizedPatternIdlePattern && checkType == ECheckType.Idle)
                    {
                        return TaskStatus.Success;
                    }

                    return TaskStatus.Failure;
                }
            }
            else if(checkType == ECheckType.GoingToWaypoint)
            {
                // Only reached with stopIfSynchronized off: succeeds just while heading to the
                // synchronized waypoint.
                if (scaleClone.goingToSynchronizedWaypoint)
                {
                    return TaskStatus.Success;
                }

                return TaskStatus.Failure;
            }
            else
			{
                // Other check types with stopIfSynchronized off succeed only during a synchronized
                // pattern, the reverse of the gating above.
                if (!this.scaleClone.doingSynchronizedPattern)
                {
                    return TaskStatus.Failure;
                }
                return TaskStatus.Success;
            }
            // Reached only with stopIfSynchronized on and no synchronized pattern running, so
            // every check type passes.
            return TaskStatus.Success;
        }
    }
