using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// Lets the AI react to the player hit.
/// </summary>
public class ABeStun : Action 
{
    // ------------------------
    // FIELDS
    // ------------------------
    /// <summary>
    /// Reference to the attached controller.
    /// </summary>
	protected AIPawnController controller;

    /// <summary>
    /// Did the Animator start reacting to the player hit ?
    /// </summary>
    private bool hasStarted = false;
    
    /// <summary>
    /// Did the character began falling to the ground ?
    /// </summary>
    private bool fallingOnGroundAfterStun = false;
    
    /// <summary>
    /// Should debug logs be enabled ?
    /// </summary>
    protected bool debugLog = false;
	
	
	// ------------------------
    // MONOBEHAVIOR
    // ------------------------
	
	public override void OnAwake()
	{
        if((controller == null))
            controller = this.gameObject.GetComponent<AIPawnController>();
	}

    public override void OnStart()
    {
        if(debugLog)
            Debug.Log("BeStun starting");

        // Flags reset after PlayStun because this task instance is reused every time the tree runs
        // it.
        controller.PlayStun();
        this.hasStarted = false;
        this.fallingOnGroundAfterStun = false;
    }
	
	
	public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
	{		
        // Waits for the state controller to enter the stun state before checking for its end, so
        // it cannot finish before the stun begins.
        if(!hasStarted)
		{
            // If we began the recoil animation, then set hasStarted to true
            if(controller.pawnStateController.currentState.IsStun())
            {
                if(debugLog)
                    Debug.Log("BeStun has started !");

                hasStarted = true;
            }
            
            return TaskStatus.Running;
        }

        // Once the death fall is triggered the task runs until something outside it stops it.
        if(fallingOnGroundAfterStun)
        {
            return TaskStatus.Running;
        }
        else
        {
            
            // End the task when finishing the animation
            if(!controller.pawnStateController.currentState.IsStun())
            {
                // if character died during stun animation
                if(controller.pawn.damageable.hp <= 0.0f && controller.pawn.isAlive)
                {
                    fallingOnGroundAfterStun = true;
                    controller.SetAnimParameter(UnitySingleton<HashManager>.Instance.PHitImpulseForce, 10.0f);
                    controller.SetAnimTrigger(UnitySingleton<HashManager>.Instance.THitGround);
                    
                    return TaskStatus.Running;
                }
                else
                {
                    if(debugLog)
                        Debug.Log("BeStun finished !");
                        
                    return TaskStatus.Success;
                }
            }
        }

        return TaskStatus.Running;
    }

    public override void OnEnd()
    {
        if(debugLog)
            Debug.Log("BeStun ending with status : " +this.status);
        
    }
}
