/*
 * Behavior tree condition that holds the branch in Running while the ScaleClone component is
 * disabled and succeeds as soon as it is enabled, so it never returns Failure.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;

    [TaskCategory("Scale")]
    public class CScaleCloneSleep : Conditional
    {
        private ScaleClone scaleClone;

        public override void OnAwake()
        {
			base.OnAwake();
            if (null == scaleClone)
            {
                scaleClone = GetComponent<ScaleClone>();
            }
        }

        public override TaskStatus OnUpdate()
        {
            bool isSleeping = !scaleClone.enabled;
            return isSleeping ? TaskStatus.Running : TaskStatus.Success;
        }
    }
