/*
 * Deprecated behavior tree action that calls the controller's Die once on start and then always
 * returns Running, so it never completes by itself.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("Deprecated")]  // not used any more
public class ADie : Action
{
    private AIPawnController controller;

    public override void OnAwake()
    {
        if (controller == null)
            controller = gameObject.GetComponent<AIPawnController>();
    }

    public override void OnStart()
    {
        controller.Die();
    }

    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Running;
    }
}
