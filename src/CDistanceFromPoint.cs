/*
 * Succeeds when this object is within errorMargin of the destination vector.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class CDistanceFromPoint : Conditional
{
    public SharedVector3 destination;
    public float errorMargin = 0.2f;

    public override TaskStatus OnUpdate()
    {
        float distanceSqr = (destination.Value - transform.position).sqrMagnitude;
        // The comparison uses squared distances and is inclusive, so an errorMargin of 0 needs an
        // exact match.
        TaskStatus result = (distanceSqr <= Helper.Square(errorMargin)) ? TaskStatus.Success : TaskStatus.Failure;

        return result;
    }
}
