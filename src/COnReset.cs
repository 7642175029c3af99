/*
 * Succeeds after a game reset event until the task ends. The handler sets a flag, OnUpdate reports
 * it, and OnEnd clears it, so each reset is consumed by one run of the task. The subscription
 * lasts from awake until the behavior completes.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class COnReset : Conditional
{
    private bool reset;

    public override void OnAwake()
    {
        base.OnAwake();
        reset = false;
        GameEventManager.OnGameReset += HandleOnGameReset;
    }
	
    public override void OnBehaviorComplete()
    {
        GameEventManager.OnGameReset -= HandleOnGameReset;
        base.OnBehaviorComplete();
    }
    
    private void HandleOnGameReset()
    {
        reset = true;
    }

    public override TaskStatus OnUpdate()
    {
        return reset ? TaskStatus.Success : TaskStatus.Failure;
    }
    public override void OnEnd()
    {
        reset = false;
    }
}
