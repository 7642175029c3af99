using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// Lets the AI react to the player hit.
/// </summary>
public class ABeWeakened : Action 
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
        // Start the animation if not already on it
        if(!controller.pawnStateController.currentState.IsPlayingWeakenedAnimation())
        {
			if(debugLog)
				Debug.Log("BeWeakened starting");

            this.controller.PlayWeakened();
            this.hasStarted = false;
        }

    }
	
	public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
	{		
        // Same two-step wait as ABeStun: first see the animation start, then see it end.
        if(!hasStarted)
		{
            // If we began the recoil animation, then set hasStarted to true
            if(controller.pawnStateController.currentState.IsPlayingWeakenedAnimation())
            {
				if(debugLog)
					Debug.Log("BeWeakened has started !");

                hasStarted = true;
            }
            
            return TaskStatus.Running;
        }
        else
        {
            // End the task when finishing the animation
            if(!controller.pawnStateController.currentState.IsPlayingWeakenedAnimation())
            {
				if(debugLog)
					Debug.Log("BeWeakened finished !");
					
                return TaskStatus.Success;
            }
        }

        return TaskStatus.Running;
    }

    public override void OnEnd()
    {
		if(debugLog)
			Debug.Log("BeWeakened ending with status : " +this.status);
    }
}
