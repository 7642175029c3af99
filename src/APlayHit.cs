/*
 * Plays a hit reaction on the AI pawn and waits for it to finish. OnStart passes the shared hit
 * info to the controller and turns toward the player. OnUpdate runs until the hit animation state
 * has been entered and then left.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;


public class APlayHit : Action
{
    public SharedObject hitInfo;



    AIPawnController controller;
    bool hasStarted;

    bool debugLog = false;



    public override void OnAwake()
    {
        if(controller == null)
        {
            controller = gameObject.GetComponent<AIPawnController>();
        }
    }

    /// <summary>
    /// hitInfo.Value is cast to HitInfo, so an object of any other type throws.
    /// </summary>
    public override void OnStart()
    {
        // play the hit
        controller.PlayHit((HitInfo)(object)hitInfo.Value);

        // rotate to player
        controller.LookAt(UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position);


        hasStarted = false;
    }



    public override TaskStatus OnUpdate()
    {
        // see if it has started using event
        if(!hasStarted)
        {
            // Until the state is first seen, the task keeps running, so a hit that never plays
            // leaves it running.
            if(controller.pawnStateController.currentState.IsPlayingHitAnimation())
            {
                hasStarted = true;
            }

            return TaskStatus.Running;
        }
        else
        {
            if(!controller.pawnStateController.currentState.IsPlayingHitAnimation())
            {
                return TaskStatus.Success;
            }

            return TaskStatus.Running;
        }
    }




    public override void OnEnd()
    {
    }
}
