/*
 * Behavior tree condition that succeeds while the ScaleClone component on this object reports busy
 * and fails otherwise; the component is fetched once on awake and must exist.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;

    [TaskCategory("Scale")]
    public class CScaleCloneIsBusy : Conditional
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
            bool isBusy = scaleClone.IsBusy();
            return isBusy ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
