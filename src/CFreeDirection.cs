/*
 * Reads the free-direction value written by CIncomingBullet and succeeds when the side this task
 * checks is free: Left when successForLeft is true, otherwise Right. Any counts as free for both
 * sides, and None fails both.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class CFreeDirection : Conditional
{
    public SharedInt freeDirection;
    public bool successForLeft = true;

    public override TaskStatus OnUpdate()
    {
        // An unassigned shared variable makes the task fail.
        if (freeDirection != null)
        {
            CIncomingBullet.EFreeDirection direction = (CIncomingBullet.EFreeDirection)freeDirection.Value;
            if (direction == CIncomingBullet.EFreeDirection.Any ||
                (direction == CIncomingBullet.EFreeDirection.Left && successForLeft) ||
                (direction == CIncomingBullet.EFreeDirection.Right && !successForLeft))
            {
                return TaskStatus.Success;
            }
        }

        return TaskStatus.Failure;
    }
}
