/*
 * Succeeds when the impulse stored in incomingImpulseHit, as written by CIncomingBullet, is at
 * least the value Helper.GetImpulseFloat returns for minImpulseHit.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class CIncomingAttackMinStrenght : Conditional
{
    public SharedFloat incomingImpulseHit;
    public EImpulse minImpulseHit;

    public override TaskStatus OnUpdate()
    {
        if (incomingImpulseHit.Value >= Helper.GetImpulseFloat(minImpulseHit))
        {
            return TaskStatus.Success;
        }
        
        return TaskStatus.Failure;
    }
}
