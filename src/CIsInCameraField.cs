/*
 * Succeeds while the transform of this object's AIPawnController passes
 * Helper.IsTransformInFieldOfView. The controller is looked up once, at awake.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;


public class CIsInCameraField : Conditional
{
    private AIPawnController controller;
    private bool debugLog = false;
	
    public override void OnAwake()
    {
        if (controller == null)
        {
            controller = gameObject.GetComponent<AIPawnController>();
        }
    }

    public override TaskStatus OnUpdate()
    {
        TaskStatus result = Helper.IsTransformInFieldOfView(controller.transform) ? TaskStatus.Success : TaskStatus.Failure;
        if (debugLog)
        {
        }
        return result;
    }
}
