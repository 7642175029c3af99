/*
 * Adds a repeating shoot pattern to the drone through the countdown nextPatternTimer. Spawn sets
 * it to delayBeforeFirstPattern. When Update sees it drop below zero, it plays the charge VFX and
 * the child ShootPatternPlayer and rearms by delayBetweenPatterns. Die sets the timer to -1, which
 * halts the cycle.
 */
using UnityEngine;


public class MazeFuryDroneShootPattern : MazeFuryDroneSimple
{
    protected ShootPatternPlayer attackShootPattern;

    public float delayBeforeFirstPattern;
    public float delayBetweenPatterns = 3;

    float nextPatternTimer;

    void Awake()
    {
        attackShootPattern = GetComponentInChildren<ShootPatternPlayer>();
        if (attackShootPattern != null)
        {
            // Stopped at once so the pattern does not play before the first timer expiry.
            attackShootPattern.Stop();
        }
    }

    protected override void Update()
    {
        base.Update();

        if (nextPatternTimer >= 0)
        {
            nextPatternTimer -= Time.deltaTime;
            if (nextPatternTimer < 0)
            {
                // Adding instead of assigning keeps the overshoot: at -0.02 with a 3 s delay the
                // next pattern comes in 2.98 s.
                nextPatternTimer += delayBetweenPatterns;
                PlayChargeVFX();

                if (attackShootPattern != null)
                {
                    attackShootPattern.Play();
                }
            }
        }
    }


    public override void Spawn()
    {
        base.Spawn();

        if (attackShootPattern != null)
        {
            attackShootPattern.Stop();
        }
        nextPatternTimer = delayBeforeFirstPattern;
    }
    public override void Die()
    {
        if (attackShootPattern != null)
        {
            attackShootPattern.Stop();
        }
        // A negative timer disables the countdown, because Update only counts while the timer is
        // at or above zero.
        nextPatternTimer = -1;
        base.Die();
    }

}
