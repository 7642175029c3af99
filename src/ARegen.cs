/*
 * Plays the regen animation and, once it has finished, starts shield regeneration on the
 * controller. OnStart fires the trigger. OnUpdate first waits for the regen state to appear and
 * then for it to end.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;


public class ARegen : BehaviorDesigner.Runtime.Tasks.Action
{
    AIPawnController       pawnController;

    bool            hasStarted;




    public override void OnAwake()
    {
        if(pawnController == null)
        {
            pawnController = gameObject.GetComponent<AIPawnController>();
        }
    }


    public override void OnStart()
    {
        // Reset on each start so that a new run waits for the state again.
        hasStarted = false;

        pawnController.SetAnimTrigger(UnitySingleton<HashManager>.Instance.TRegen);
    }

    public override TaskStatus OnUpdate()
    {
        // once the regen state has started, succeed as soon as it is left
        if(hasStarted)
        {
            if(!(pawnController.pawnStateController.currentState.IsPlayingRegenAnimation()))
            {
                // Regeneration starts only after the animation state has been left, just before
                // the task succeeds.
                pawnController.StartShieldRegen(true, false, 1f);
                return TaskStatus.Success;
            }
        }
        else
        {
            if(pawnController.pawnStateController.currentState.IsPlayingRegenAnimation())
            {
                hasStarted = true;
            }
        }

        return TaskStatus.Running;
    }


    public override void OnEnd()
    {
        base.OnEnd();
    }
}
