/*
 * Queries ActiveProjectilesManager each tick for the next projectile hits expected on the boss and
 * on its left and right sides. The task succeeds when the boss hit is close enough and strong
 * enough. On success it writes which side is free of such hits into freeDirection and the boss
 * hit's impulse into incomingImpulseHit, and it may trigger the collision manager's bullet-avoid
 * reaction. After a success, new queries are skipped for noTestDuration while the same projectile
 * stays enabled, which keeps the result steady.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class CIncomingBullet : Conditional
{
    /// <summary>
    /// These values are stored as ints in shared variables and read back by CFreeDirection.
    /// </summary>
    public enum EFreeDirection
    {
        None = 0,
        Left = 1,
        Right = 2,
        Any = 3
    }

    public SharedInt freeDirection;
    public SharedFloat criticDelay;
    public EImpulse minImpulseHit;
    public SharedFloat incomingImpulseHit;

    private AIPawn boss;
    /// <summary>
    /// Delays are compared in squared form, and criticDelay is squared only once, at the first
    /// awake.
    /// </summary>
    private float sqrCriticDelay;
    private ImminentHit bossNextHit;
    private ImminentHit leftNextHit;
    private ImminentHit rightNextHit;
    /// <summary>
    /// Time until which a recent success repeats without a new query; -1 means none.
    /// </summary>
    private float noTestTimer = -1;
    
    private bool debugLog = false;
    private float noTestDuration = 0.2f;
    
    public override void OnAwake()
    {
        // The boss null check keeps the cached boss, squared delay and hit holders from being
        // rebuilt on a later awake, while the timer is still cleared.
        if (boss == null)
        {
            boss = gameObject.GetComponent<AIPawn>();
            sqrCriticDelay = criticDelay.Value*criticDelay.Value;

            bossNextHit = ImminentHit.GetEmptyImminentHit();
            leftNextHit = ImminentHit.GetEmptyImminentHit();
            rightNextHit = ImminentHit.GetEmptyImminentHit();
        }

        noTestTimer = -1;
        GameEventManager.OnGameReset += HandleOnGameReset;
    }

    public override void OnBehaviorComplete()
    {
        GameEventManager.OnGameReset -= HandleOnGameReset;
    }

    void HandleOnGameReset()
    {
        noTestTimer = -1;
    }

    public override TaskStatus OnUpdate()
    {
        // Inside the hold window, success repeats while the tracked projectile is still enabled;
        // otherwise the code falls through to a fresh query.
        if (noTestTimer > Time.time)
        {
            if (bossNextHit.projectile != null && bossNextHit.projectile.enabled)
            {
                return TaskStatus.Success;
            }
        }

        // The holders are reset before each query and passed by ref for the manager to fill.
        bossNextHit.Reset();
        leftNextHit.Reset();
        rightNextHit.Reset();
        UnitySingleton<ActiveProjectilesManager>.Instance.GetImminentHitsOnBoss(boss, ref bossNextHit, ref leftNextHit, ref rightNextHit);

        if (debugLog)
        {
            if (bossNextHit.projectile != null)
            {
            }
        }

        // A hit qualifies when a projectile exists, its squared delay is at most criticDelay
        // squared, and its impulse reaches minImpulseHit.
        if (bossNextHit.projectile != null && sqrCriticDelay >= bossNextHit.sqrDelay 
            && bossNextHit.GetHitImpulse() >= minImpulseHit)
        {
            // A side counts as free unless it has its own qualifying hit. Example: a qualifying
            // left hit with nothing on the right gives Right.
            bool predictLeft = true;
            bool predictRight = true;

            if (leftNextHit.projectile != null && sqrCriticDelay >= leftNextHit.sqrDelay 
                && leftNextHit.GetHitImpulse() >= minImpulseHit)
            {
                predictLeft = false;
            }
            if (rightNextHit.projectile != null && sqrCriticDelay >= rightNextHit.sqrDelay 
                && rightNextHit.GetHitImpulse() >= minImpulseHit)
            {
                predictRight = false;
            }

            if (predictLeft && predictRight)
            {
                freeDirection.Value = (int)EFreeDirection.Any;
            }
            else if (predictLeft)
            {
                freeDirection.Value = (int)EFreeDirection.Left;
            }
            else if (predictRight)
            {
                freeDirection.Value = (int)EFreeDirection.Right;
            }
            else
            {
                freeDirection.Value = (int)EFreeDirection.None;
            }

            if (debugLog)
            {
            }
            
            // A bullet of at least Medium impulse under one frame at 30 fps away triggers the
            // avoid reaction, only when the state and phase both allow defending.
            if (((int)bossNextHit.GetHitImpulse()) >= (int)EImpulse.Medium && bossNextHit.sqrDelay < Helper.Square(1 / 30f) && boss.pawnStateController.currentState.CanDefend(BossPhase.EAttackType.ChargedBullet) && boss.aiPawnController.currentPhase.ShouldDefend(BossPhase.EAttackType.ChargedBullet))
            {
                UnitySingleton<PawnsCollisionManager>.Instance.OnNPCAvoidBullet();
            }
            // Opens the hold window. Example: a success at t=10 with a duration of 0.2 means the
            // next fresh query happens after t=10.2.
            noTestTimer = noTestDuration + Time.time;
            if (incomingImpulseHit != null)
            {
                incomingImpulseHit.Value = Helper.GetImpulseFloat(bossNextHit.GetHitImpulse());
            }

            return TaskStatus.Success;
        }

        // With no qualifying boss hit, every side is reported free.
        freeDirection.Value = (int)EFreeDirection.Any;
        if (debugLog)
        {
        }
        return TaskStatus.Failure;
    }
}
