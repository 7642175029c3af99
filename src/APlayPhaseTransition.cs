/*
 * Raises the phase change event once per start, then keeps running until the boss's state reports
 * an automatic sequence, and succeeds at that point. OnUpdate only polls the state.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;


public class APlayPhaseTransition : BehaviorDesigner.Runtime.Tasks.Action
{
    protected AIPawnController  bossController;




    public override void OnAwake()
    {
        if(bossController == null)
        {
            bossController = gameObject.GetComponent<AIPawnController>();
        }
    }


    public override void OnStart()
    {
        GameEventManager.TriggerPhaseChange();
    }


    public override TaskStatus OnUpdate()
    {
        if(bossController.pawnStateController.currentState.IsInAutomaticSequence())
        {
            return TaskStatus.Success;
        }
        return TaskStatus.Running;
    }
}
