/*
 * Stores the assigned object as the current boss phase in a shared variable when started, then
 * succeeds immediately.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class ASetPhase : Action
{
    public SharedObject         currentBossPhase;
    public Object               newPhase;


    public override void OnStart()
    {
        currentBossPhase.Value	= newPhase;
    }

    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Success;
    }
}
