/*
 * Calls Interrupt on the linked conditional task and succeeds in the same update. target must be
 * assigned.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class AInterruptLowerPriority : BehaviorDesigner.Runtime.Tasks.Action
{
    public CShouldInterruptLowerPriority target;

    public override TaskStatus OnUpdate()
    {
        target.Interrupt();

        return TaskStatus.Success;
    }
}
