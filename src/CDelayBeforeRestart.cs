/*
 * Gates a branch behind a delay. Until delay seconds have passed since the timer was armed, the
 * task fails, or keeps Running when waitUntilReady is set. After that it succeeds and keeps
 * succeeding until the task ends. A delayTimer below zero means not armed, and the next update
 * arms it. OnEnd and ResetDelay rearm it at once from the current time when autoRestart is set,
 * otherwise lazily at the next update.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class CDelayBeforeRestart : Conditional
{
    public bool autoStart = true;
    public SharedFloat delay;
    public bool waitUntilReady = false;
    public bool autoRestart = false;

    private bool valid = false;
    private float delayTimer = -1;
    private bool debugLog = false;

    public override void OnAwake()
    {
        if (autoStart)
        {
            // A timer of 0 is not rearmed and already counts as elapsed, so the first update
            // succeeds as soon as game time is past zero.
            delayTimer = 0;
        }
        else
        {
            delayTimer = -1;
        }
    }

    public override TaskStatus OnUpdate()
    {
        if (debugLog)
        {
        }

        if (delayTimer < 0)
        {
            if (debugLog)
            {
            }
            // Example: with delay 2 and a first update at t=5, the deadline becomes 7 and updates
            // fail until Time.time exceeds 7.
            delayTimer = Time.time + delay.Value;
        }

        // Once valid, success holds without checking the time again until OnEnd clears it.
        if (valid == true)
        {
            if (debugLog)
            {
            }
            return TaskStatus.Success;
        }
        else if (delayTimer < Time.time)
        {
            valid = true;
            if (debugLog)
            {
            }
            return TaskStatus.Success;
        }
        else if (waitUntilReady)
        {
            return TaskStatus.Running;
        }

        if (debugLog)
        {
        }

        return TaskStatus.Failure;
    }

    public void ResetDelay()
    {
        if (autoRestart)
        {
            delayTimer = Time.time + delay.Value;
        }
        else
        {
            delayTimer = -1;
        }

        if (debugLog)
        {
        }
    }

    public override void OnEnd()
    {
        // Rearming happens only after a success, so ending a run that never succeeded keeps the
        // current deadline.
        if (valid)
        {
            if (autoRestart)
            {
                delayTimer = Time.time + delay.Value;
            }
            else
            {
                delayTimer = -1;
            }

            valid = false;

            if (debugLog)
            {
            }
        }
    }
}
