/*
 * Succeeds once each time the scene's DebugGapCloserTarget raises its startMovement flag, and
 * copies that object's position into targetPosition. The target is looked up once in OnAwake, and
 * an error is logged if none is found.
 */
using System;
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class CDebugGapCloserTarget : Conditional
{
    private DebugGapCloserTarget target;

    public SharedVector3 targetPosition;

    public override void OnAwake()
    {
        target = UnityEngine.Object.FindObjectOfType<DebugGapCloserTarget>();
        if (target == null)
        {
            Debug.LogError("Error: could not find gap closer target.", null);
        }
    }

    public override TaskStatus OnUpdate()
    {
        if (target.startMovement)
        {
            // Clearing the flag makes one request yield a single success.
            target.startMovement = false;
            targetPosition.Value = target.transform.position;
            
            return TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }
}
