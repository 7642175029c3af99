/*
 * Drives a projectile's speed along its heading from a curve sampled over its lifetime, after an
 * optional hold at zero speed.
 */
using UnityEngine;

public class SpeedProjectileProperty : ProjectileProperty
{
    public AnimationCurve speedCurve = AnimationCurve.Linear(0,0,1,1);
    public float startDelayedTime;

    private float _timer;

    public override void Init(ShootablePropertyInfo info, Shootable shootable, SPEType speType)
    {
        base.Init(info, shootable, speType);
        speedCurve = (info as SpeedCurvePropertyInfo).speedCurve;
        startDelayedTime = (info as SpeedCurvePropertyInfo).startDelayedTime;

        _timer = 0;
    }

    /// <summary>
    /// Unity calls FixedUpdate only while the component is enabled. The delay is counted in physics
    /// steps.
    /// </summary>
    void FixedUpdate()
    {
        if (_timer < startDelayedTime)
        {
            _timer += Time.fixedDeltaTime;
            // While held, the lifetime is set back to its maximum on each step and the speed is
            // zero.
            this.projectileOwner.SetNewLifeTime(this.projectileOwner.maxLifeTime, false);
            projectileOwner.SetVelocity(projectileOwner.transform.forward, 0f);
        }
        else
        {
            // The curve is sampled by the fraction of life elapsed. A linear curve at 1 second of
            // a 4 second life gives a ratio of 0.25, so the speed is a quarter of initialSpeed.
            float ratio = this.projectileOwner.elapsedTime / this.projectileOwner.maxLifeTime;
            projectileOwner.SetVelocity(projectileOwner.transform.forward,
                                        speedCurve.Evaluate(ratio) * this.projectileOwner.initialSpeed);
        }
    }
}
