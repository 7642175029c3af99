/*
 * Behavior tree action that runs the attack pattern named by a shared string, using the
 * AExecuteBehaviorPattern base. For grab patterns, OnStart stores the pattern on the controller
 * and fires a grab event, and OnUpdate then succeeds at once. A non-grab pattern that is not
 * Running right after starting is marked invalid, and OnUpdate fails. Otherwise OnUpdate waits for
 * the base start check, then succeeds early when the controller asks to interrupt, or defers to
 * the base end check.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;


/// <summary>
/// Execute a behavior pattern 
/// </summary>
public class AExecuteAttackPattern : AExecuteBehaviorPattern 
{
    public SharedString attackPatternName;
    bool grab = false;

    public AExecuteAttackPattern() : base()
    {
    }
        
    public override void OnStart()
    {
        if(debugLog)
            Debug.Log("Starting Move: "+this.attackPatternName);

        base.OnStart();
        
        grab = false;

        if(!string.IsNullOrEmpty(this.attackPatternName.Value))
        {
            validPattern = true;
            // The name must be a key of behaviorPatternsDict; the grab flag is read from that
            // entry.
            if(controller.behaviorPatternsDict[this.attackPatternName.Value].isGrab)
                grab = true;
            // The second argument is true when the name is a literal value rather than a shared
            // variable.
            BeginPattern(this.attackPatternName.Value, !attackPatternName.IsShared);
            TaskStatus patternTaskStatus = this.StartMove();
            if(patternTaskStatus != BehaviorDesigner.Runtime.Tasks.TaskStatus.Running && !grab )
            {
                if( debugLog )
                    Debug.Log("Move ended: "+this.attackPatternName+" Status is " + patternTaskStatus.ToString() );
                // A pattern that did not start running, other than a grab, is marked invalid so OnUpdate returns
                // Failure.
                validPattern = false;
            }
        }
    }

    protected override TaskStatus StartMove()
    {
        // grab is set in OnStart before StartMove runs, so this branch sees the current pattern's
        // flag.
        if(this.grab)
        {
            controller.currentGrabPattern = this.pattern;
            GameEventManager.TriggerGrab(controller.behaviorPatternsDict[attackPatternName.Value].grabSequenceId);
            return TaskStatus.Success;
        }
        else
        {
            return base.StartMove();
        }
    }
    
	public override TaskStatus OnUpdate()
    {
        if(!validPattern)
        {
            if(debugLog)
                Debug.Log("Invalid attack pattern " + this.attackPatternName.Value);
            return TaskStatus.Failure;
        }

        if(grab)
        {
            return TaskStatus.Success;
        }
        
        if(!hasStarted)
        {
            return CheckIfHasStarted();
        }
        else
        {
            // Here you can insert conditions to interrupt attack pattern also into the controller settings
            if(controller.ShouldInterruptCurrentAttackPattern(true))
            {
                if(debugLog)
                    Debug.Log( "Should Interrupt "+this.attackPatternName.Value);
                return TaskStatus.Success;
            }
            return CheckForMoveEnd();
        }
    }

}
