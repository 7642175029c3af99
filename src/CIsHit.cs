/*
 * Listens to global hit events, records a qualifying hit on the boss into hitInfoRef, and succeeds
 * from the next update while the task keeps running. A hit must target the boss, be accepted by
 * the controller, not be parried, match the type, and land while the boss is not invincible. It
 * must also pass the stoppable and impulse filters. A boss with no life or shield left bypasses
 * those two filters and gets a knockdown hit, unless an end-fight melee can be triggered.
 */
using UnityEngine;
using BehaviorDesigner;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class CIsHit : Conditional
{
    /// <summary>
    /// Any accepts every hit type; any other value accepts only hits of that exact type.
    /// </summary>
    public HitProperties.EHitType type = HitProperties.EHitType.Any;
    public EImpulse minImpulseHit;
    public SharedObject hitInfoRef; // Hit info.
    /// <summary>
    /// When set, hits on an unstoppable boss are ignored unless it has no life or shield left.
    /// </summary>
    public bool successOnlyIfStoppable;

    private AIPawn boss;
    private bool isBeingHit = false;
    
    private float hitTime = -1;
    /// <summary>
    /// Latches Success for the rest of a task run; OnStart and a game reset clear it.
    /// </summary>
    private bool keepSuccess;
    private bool debugLog = false;
    
    public override void OnAwake()
    {
        if (boss == null)
        {
            boss = gameObject.GetComponent<AIPawn>();
        }

        GameEventManager.OnHit += OnHit;
        GameEventManager.OnGameReset += HandleOnGameReset;
    }

    public override void OnBehaviorComplete()
    {
        GameEventManager.OnHit -= OnHit;
        GameEventManager.OnGameReset -= HandleOnGameReset;
    }

    public override void OnStart()
    {
        keepSuccess = false;
    }

    void HandleOnGameReset()
    {
        keepSuccess = false;
        hitTime = -1;
        isBeingHit = false;
    }

    private void OnHit(HitResolution hitResolution)
    {
        if (debugLog)
        {
        }

        // Means the boss is out of hp, or it has no shield hp while lacking a weakened state. It
        // is read from the boss state at the moment of the hit.
        bool noMoreLifeOrShield = (boss.damageable.hp <= 0 || (!boss.aiPawnController.HasWeakanedState() && boss.aiPawnController.shieldHp <= 0));
        bool failForSlash = boss.aiPawnController.CanTriggerEndFightMelee();
        if (debugLog)
        {
        }

        if (hitResolution.targetGo == boss.gameObject && boss.aiPawnController.CanBeHit(hitResolution) && !hitResolution.parried)
        {
            if (type == HitProperties.EHitType.Any || type == hitResolution.hitProperties.type)
            {
                if ((boss.pawnController as AIPawnController).IsInvincible() == false)
                {
                    if (!successOnlyIfStoppable || noMoreLifeOrShield || !boss.aiPawnController.IsUnstoppable())
                    {
                        if (hitResolution.hitProperties.hitImpulseForce >= minImpulseHit || (noMoreLifeOrShield))
                        {
                            if (debugLog)
                            {
                            }
                            HitInfo hitInfo = new HitInfo();
                            hitInfo.hitProperties = new HitProperties(hitResolution.hitProperties);
                            if (noMoreLifeOrShield)
                            {
                                hitInfo.hitProperties.isKnockdown = true;
                            }
                            // This check comes after the knockdown one, so when both apply the
                            // stored hit is not a knockdown.
                            if (failForSlash)
                            {
                                hitInfo.hitProperties.isKnockdown = false;
                            }
                            hitInfoRef.Value = hitInfo;
                            hitTime = Time.time;
                            isBeingHit = true;
                        }
                    }
                }
            }
        }
    }

    public override TaskStatus OnUpdate()
    {
        if (keepSuccess)
        {
            return TaskStatus.Success;
        }

        // A hit counts only within 0.1 seconds of being recorded. Example: a hit at t=4.00 is
        // missed if the task first updates at or after t=4.10.
        if (isBeingHit && hitTime > Time.time - 0.1f)
        {
            if (debugLog)
            {
            }
            keepSuccess = true;
            return TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }

    public override void OnEnd()
    {
        if (isBeingHit)
        {
            if (debugLog)
            {
            }
        }

        // Clearing the flag means a later run succeeds only after a new hit is recorded.
        isBeingHit = false;
        base.OnEnd();
    }
}
