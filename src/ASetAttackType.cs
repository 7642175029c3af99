/*
 * Writes the chosen attack type into a shared int when started, storing the enum's underlying
 * integer, then succeeds immediately.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;


public class ASetAttackType : BehaviorDesigner.Runtime.Tasks.Action
{
    public SharedInt                    attackTypeReference;
    public BossPhase.EAttackType        attackTypeValue;

    public override void OnStart()
    {
        attackTypeReference.Value = (int)attackTypeValue;
    }

    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Success;
    }
}
