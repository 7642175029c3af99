/*
 * Registers a debug button labeled buttonText with BTDebugManager and keeps the id it returns. The
 * task succeeds once the global OnBTConditionSuccess event reports that id. The status stays
 * Success across updates until the task ends, and then OnEnd sets it back to Failure so the next
 * run waits for a fresh press.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("Deprecated")]
public class CDebugUIButton : Conditional
{
    public string buttonText;

    private TaskStatus currentStatus = TaskStatus.Failure;
    private int buttonId = -1;

    public override void OnAwake()
    {
        buttonId = UnitySingleton<BTDebugManager>.Instance.Register(buttonText);
        GameEventManager.OnBTConditionSuccess += HandleOnSuccess;
    }
    
    public override void OnBehaviorComplete()
    {
        GameEventManager.OnBTConditionSuccess -= HandleOnSuccess;
    }

    public override TaskStatus OnUpdate()
    {
        return currentStatus;
    }

    public override void OnEnd()
    {
        currentStatus = TaskStatus.Failure;
    }

    private void HandleOnSuccess(int successId)
    {
        // Events carrying other buttons' ids are ignored.
        if (successId == buttonId)
        {
            currentStatus = TaskStatus.Success;
        }
    }
}
