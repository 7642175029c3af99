/*
 * Runs an idle pattern named by a shared string as a behavior task. OnStart begins the pattern and
 * its move only when a name is given. OnUpdate fails for an invalid pattern, waits for the move to
 * start, succeeds when the controller asks to interrupt, and otherwise defers to the move-end
 * check.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;


public class AExecuteIdlePattern : AExecuteBehaviorPattern
{
    public SharedString idlePatternName;


    public override void OnStart()
    {
        base.OnStart();

        // make sure a pattern was given
        if(!string.IsNullOrEmpty(idlePatternName.Value))
        {
            validPattern = true;

            // launch pattern
            BeginPattern(idlePatternName.Value, !idlePatternName.IsShared);



            TaskStatus moveState = StartMove();
            // StartMove must report Running for the pattern to count as valid. Any other status
            // makes OnUpdate fail on its first call.
            if(moveState != TaskStatus.Running)
            {
                validPattern = false;
            }
        }
        else
        {
            Debug.LogWarning("Warning: Trying to start idle pattern but no pattern name given.");
        }
    }



    public override TaskStatus OnUpdate()
    {
        if(!validPattern)
        {
            return TaskStatus.Failure;
        }

        if(!hasStarted)
        {
            return CheckIfHasStarted();
        }

        if(controller.ShouldInterruptCurrentAttackPattern(true))
        {
            return TaskStatus.Success;
        }

        return CheckForMoveEnd();
    }
}
