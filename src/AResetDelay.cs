/*
 * Resets the delay of the linked CDelayBeforeRestart task when started and succeeds on its first
 * update.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;


public class AResetDelay : BehaviorDesigner.Runtime.Tasks.Action
{
    public CDelayBeforeRestart delayTask;

    public override void OnAwake()
    {
    }

    public override void OnStart()
    {
        delayTask.ResetDelay();
    }

    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Success;
    }
}
