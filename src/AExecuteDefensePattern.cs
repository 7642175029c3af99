/*
 * Plays a defense pattern named by a shared variable. OnStart begins the pattern and starts its
 * first move, and OnUpdate polls first for the move to start and then for it to end, returning
 * Failure once validPattern is cleared.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

public class AExecuteDefensePattern : AExecuteBehaviorPattern
{
    public SharedString defensePatternName;

    public override void OnStart()
    {
        base.OnStart();

        if (!string.IsNullOrEmpty(defensePatternName.Value))
        {
            validPattern = true;
            // Setup runs only when the name is not a shared variable.
            BeginPattern(defensePatternName.Value, !defensePatternName.IsShared);

            TaskStatus status = StartMove();

            if (status != TaskStatus.Running)
            {
                validPattern = false;
            }
        }
        else
        {
            Debug.LogWarning("Warning: Trying to start idle pattern but no pattern name given.");
        }
    }

    /// <summary>
    /// A grab pattern skips its moves: it triggers the grab sequence and returns Success. OnStart
    /// treats that as not Running, so the first OnUpdate returns Failure.
    /// </summary>
    override protected TaskStatus StartMove()
    {
        if (pattern.isGrab)
        {
            controller.currentGrabPattern = pattern;
            GameEventManager.TriggerGrab(controller.behaviorPatternsDict[this.defensePatternName.Value].grabSequenceId);
            return TaskStatus.Success;
        }

        return base.StartMove();
    }

    public override TaskStatus OnUpdate()
    {
        if (!validPattern)
        {
            return TaskStatus.Failure;
        }

        if (!hasStarted)
        {
            return CheckIfHasStarted();
        }
        else
        {
            return CheckForMoveEnd();
        }
    }
}
