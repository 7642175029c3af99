/*
 * Behavior task that asks the pawn's controller to be unstoppable for unstoppableDuration seconds
 * when it starts, then succeeds on its first update. The controller handles the timing itself.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;


public class AForceUnstoppable : Action
{
    AIPawnController        controller;
    public float            unstoppableDuration  = 1f;


    public override void OnAwake()
    {
        if(controller == null)
        {
            controller         = gameObject.GetComponent<AIPawnController>();
        }
    }

    public override void OnStart()
    {
        controller.ForceUnstoppable(unstoppableDuration);
    }

    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Success;
    }
}
