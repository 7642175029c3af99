/*
 * Action that succeeds once a shared delay has passed since it started; after that it succeeds at
 * once on every update until OnEnd clears the latch.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

public class
AWait : Action
{
    public SharedFloat delay;

    private bool valid = false;

    private bool debugLog = false;

    private float delayTimer = -1.0f;

    public override void OnAwake()
    {
    }

    public override void
	OnStart()
	{
		if (debugLog)
		{
		}

		// The deadline is reset on each start: a delay of 2 started at time 10 succeeds on the
		// first update after 12.
		delayTimer = Time.time + delay.Value;
	}

	public override TaskStatus
	OnUpdate()
    {
        if (valid)
        {
            if (debugLog)
            {
            }

            return TaskStatus.Success;
        }

        if (delayTimer < Time.time)
        {
            valid = true;

            if (debugLog)
            {
            }

			return TaskStatus.Success;
		}

		return TaskStatus.Running;
    }

    public override void OnEnd()
    {
        if (valid)
        {
            valid = false;

            if (debugLog)
            {
            }
        }
    }
}
