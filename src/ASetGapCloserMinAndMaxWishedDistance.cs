/*
 * On every update, copies two shared floats into two other shared floats, setting new minimum and
 * maximum wished distances, and succeeds at once.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;


public class ASetGapCloserMinAndMaxWishedDistance : BehaviorDesigner.Runtime.Tasks.Action
{
    public SharedFloat minVariable;
    public SharedFloat maxVariable;

    public SharedFloat minNewValue;
    public SharedFloat maxNewValue;




    public override TaskStatus OnUpdate()
    {
        minVariable.Value = minNewValue.Value;
        maxVariable.Value = maxNewValue.Value;


        return TaskStatus.Success;
    }
}
