/*
 * Behavior tree condition that succeeds when ScaleClone.IsNextToAttack returns true and fails
 * otherwise; the component is fetched once on awake and is required.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using UnityEngine;

    [TaskCategory("Scale")]
    public class CShouldScaleCloneAttack : Conditional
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
            bool shouldAttack = scaleClone.IsNextToAttack();
            return shouldAttack ? TaskStatus.Success : TaskStatus.Failure;
        }
    }
