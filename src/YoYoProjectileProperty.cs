/*
 * Drives a projectile out and back. The outbound speed follows speedCurve over the original
 * lifetime, then the projectile either homes on its owner or flies back along its original line
 * with the curve played in reverse. Init doubles the lifetime for the return leg and turns off the
 * owner's lifetime rules, validity check and end-of-life FX. Indestructible projectiles raise
 * start and end events around their life.
 */
using UnityEngine;

public class YoYoProjectileProperty : ProjectileProperty
{
    #region Fields
    public bool goBackToPawn = false;

    public AnimationCurve speedCurve = AnimationCurve.Linear(0, 0, 1, 1);

    private float _originalLifeTime;
    private bool _startComingBack;
    private float _backToPawnTimer;

    public static readonly float yoyoBackToPawnMinSpeed = 5;
    #endregion

    #region Init/Destroy
    public override void Init(ShootablePropertyInfo info, Shootable shootable, SPEType speType)
    {
        base.Init(info, shootable, speType);

        var yoYoInfo = info as YoYoPropertyInfo;

        speedCurve = yoYoInfo.speedCurve;
        goBackToPawn = yoYoInfo.goBackToPawn;
        // Read before the doubling below; it sets the length of each leg.
        _originalLifeTime = projectileOwner.maxLifeTime;
        _startComingBack = false;
        projectileOwner.applyLifeTimeRules = false;
        projectileOwner.SetNewLifeTime(projectileOwner.maxLifeTime * 2f, true);
        projectileOwner.playEOLFX = false;

        if (projectileOwner != null && !projectileOwner.isDestructible)
        {
            GameEventManager.YoYoProjectileStart(this);
        }
        projectileOwner.enableValidityCheck = false;
    }

    public override void Desactivate()
    {
        if (projectileOwner != null && !projectileOwner.isDestructible)
        {
            GameEventManager.YoYoProjectileEnd(this);
        }
        base.Desactivate();
    }
    #endregion
    
    #region Updates
    public override void PropertyUpdate()
    {
        base.PropertyUpdate();

        float time;
        Vector3 direction;
        float speed;

        CalculateNewVelocity(out time, out direction);
        speed = speedCurve.Evaluate(time) * projectileOwner.initialSpeed;
        // While homing, speed never falls below the minimum so the owner is always reached.
        if (_startComingBack && goBackToPawn && projectileOwner.owner != null)
        {
            speed = Mathf.Max(speed, yoyoBackToPawnMinSpeed);
        }

        projectileOwner.SetVelocity(direction, speed);
    }

    private void CalculateNewVelocity(out float time, out Vector3 direction)
    {
        // Time since launch, read from the lifetime countdown.
        time = projectileOwner.maxLifeTime - projectileOwner.remainingLifeTime;
        direction = projectileOwner.originalForward;

        // Outbound leg: time is normalized, so 1 s into a 2 s leg gives 0.5.
        if (!_startComingBack && time <= _originalLifeTime)
        {
            time = time / _originalLifeTime;
        }
        else if (goBackToPawn && projectileOwner.owner != null)
        {
            // Homing plays the curve backward at the outbound rate; once entered, this branch
            // keeps being taken because _startComingBack blocks the first one.
            _backToPawnTimer += Time.deltaTime / _originalLifeTime;
            _backToPawnTimer = Mathf.Clamp01(_backToPawnTimer);
            time = 1 - _backToPawnTimer;

            var distanceFromOwnerVector = projectileOwner.owner.transform.position - projectileOwner.transform.position;

            direction = distanceFromOwnerVector.normalized;

            _startComingBack = true;

            // Within a flat distance of 0.5 the projectile ends now; otherwise its life is set to
            // the time needed to reach the owner at current speed.
            if (Helper.GetFlatVectorBetweenPoints(projectileOwner.transform.position, projectileOwner.owner.transform.position).sqrMagnitude <= 0.25f)
            {
                projectileOwner.SetNewLifeTime(0, true);
            }
            else
            {
                projectileOwner.SetNewLifeTime(distanceFromOwnerVector.magnitude / projectileOwner.currentSpeed, true);
            }
        }
        else
        {
            // Straight return: at 3 s with a 2 s leg, time is 1 − 0.5 = 0.5, clamped to 0..1, with
            // the original direction reversed.
            time = Mathf.Clamp01(1 - (time - _originalLifeTime) / _originalLifeTime);
            direction = -direction;
        }
    }
    #endregion
}
