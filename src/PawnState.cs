/*
 * Abstract base of every pawn state. It holds the animator state hash and the owning pawn, and it
 * exposes many virtual queries that subclasses override to describe what the pawn may do. OnEnter
 * and OnExit compare the new state with the old one, so guard, deflect and sword-trail events fire
 * only on a change. They also raise unstoppable events and pass the pawn to ground and
 * interrupted-dodge handling. The update and event hooks are empty here. The true and false
 * operators let a state reference be tested directly as a condition, true when it is non-null.
 */
using UnityEngine;
using System;

public abstract class PawnState
{
    /// <summary>
    /// Hash of the animator state this object stands for; GetDescription turns it back into a name
    /// through HashManager.
    /// </summary>
    public int stateHash;
    public Pawn pawn;
    /// <summary>
    /// debugLog defaults to false, so nothing is logged. With only debugLog turned on, promptAILog
    /// is true and promptMCLog false, so just enemy pawns log.
    /// </summary>
    private bool debugLog;
    private bool promptMCLog;
    private bool promptAILog = true;

    /// <summary>
    /// It only logs an error, since states need a hash and a pawn to work.
    /// </summary>
    public PawnState()
    {
        Debug.LogError("PawnState constructor with no parameters should never be called");
    }

    public PawnState(int stateHash_, Pawn pawn_)
    {
        this.stateHash = stateHash_;
        this.pawn = pawn_;
    }

    /// <summary>
    /// During a transition it returns the destination state's info, not the state being left, so
    /// callers read the state being entered. Layer 0 is the default.
    /// </summary>
    public AnimatorStateInfo GetAnimatorState(int layerIndex = 0)
    {
        AnimatorStateInfo animatorStateInfo;
        if (pawn.animator.IsInTransition(layerIndex))
        {
            animatorStateInfo = pawn.animator.GetNextAnimatorStateInfo(layerIndex);
        }
        else
        {
            animatorStateInfo = pawn.animator.GetCurrentAnimatorStateInfo(layerIndex);
        }
        return animatorStateInfo;
    }

    public virtual void Init()
    {
    }

    public virtual void OnEnter(PawnState previousState)
    {
        if (debugLog)
        {
            if (promptAILog && pawn.IsEnemy())
            {
                Debug.Log(GetDescription() + " Enter - AI");
            }
            else if (promptMCLog && !pawn.IsEnemy())
            {
                Debug.Log(GetDescription() + " Enter - MC");
            }
        }
        // It is cleared on each entry, so a reused state object starts with no pending next-state
        // flag.
        this.nextStateTriggered = false;

        // A null previous state counts as a change, so the first state always raises the event.
        // Example: guarding to not guarding fires PawnGuardStateChanged, while guarding to
        // guarding does not.
        if (previousState == null || this.IsGuarding() != previousState.IsGuarding())
        {
            GameEventManager.PawnGuardStateChanged(pawn.gameObject);
        }

        if (previousState == null || this.IsDeflecting() != previousState.IsDeflecting())
        {
            GameEventManager.PawnDeflectStateChanged(pawn.gameObject);
        }

        // Enemy only. The start event fires when entering a trail state from one without trails
        // and the AI controller is not teleporting, so back-to-back slash states share one
        // SwordAnimStart.
        if (pawn.IsEnemy() && ShouldPlaySlashTrails() && !pawn.aiPawn.aiPawnController.IsTeleporting())
        {
            if (previousState == null || !previousState.ShouldPlaySlashTrails())
            {
                GameEventManager.SwordAnimStart(pawn.gameObject);
            }
        }

        // Raised on each entry of an unstoppable state without looking at the previous state;
        // UnstoppableEnd in OnExit is its pair.
        if (IsUnstoppable())
        {
            GameEventManager.UnstoppableStart(pawn.gameObject);
        }

        // A player who enters a non-dodge state while the controller still has dodgeStateOn set is
        // reported as an interrupted dodge.
        if (pawn.IsPlayer() && !IsDodging() && pawn.playerPawn.playerPawnController.dodgeStateOn)
            pawn.playerPawn.playerPawnController.OnDodgeTriggeredButInterrupted();

        // EnterInGroundState runs only on the step from not on ground, or no state, to on ground;
        // IsOnGround is called with its default false.
        if (IsOnGround() && (previousState == null || !previousState.IsOnGround()))
            pawn.pawnController.EnterInGroundState();
    }

    public virtual void OnExit(PawnState nextState)
    {
        if (this.debugLog)
        {
            if (promptAILog && pawn.IsEnemy())
            {
                Debug.Log(GetDescription() + " Exit - AI");
            }
            else if (promptMCLog && !pawn.IsEnemy())
            {
                Debug.Log(GetDescription() + " Exit - MC");
            }
        }

        // Mirrors OnEnter: SwordAnimEnd fires only when the next state plays no trails. This side
        // does not check IsTeleporting.
        if (pawn.IsEnemy() && ShouldPlaySlashTrails())
        {
            if (nextState == null || !nextState.ShouldPlaySlashTrails())
            {
                GameEventManager.SwordAnimEnd(pawn.gameObject);
            }
        }

        // It pairs with UnstoppableStart in OnEnter, because both read IsUnstoppable of this same
        // state.
        if (IsUnstoppable())
        {
            GameEventManager.UnstoppableEnd(pawn.gameObject);
        }
    }

    public virtual void OnSetAnimTrigger(int hashId)
    {
        
    }

    public virtual void Update()
    {
        
    }

    public virtual void LateUpdate()
    {

    }
    
    public virtual void OnCurrentStateDestroy()
    {
        
    }

    public virtual bool IsDefaultState()
    {
        return false;
    }

    public virtual bool UseRunSpeed()
    {
        return false;
    }

    /// <summary>
    /// Speed and rotation defaults come from the pawn, so states override these only to change the
    /// limits.
    /// </summary>
    public virtual float GetMaxMoveSpeed()
    {
        return pawn.maxWalkSpeed;
    }

    public virtual float GetFaceMCMaxRotationSpeed()
    {
        return pawn.rotationSpeed;
    }

    public virtual float GetLookAtMCHeadRotationSpeed()
    {
        return -1;
    }

    /// <summary>
    /// The body follows GetFaceMCMaxRotationSpeed, so overriding that also changes this unless this
    /// is overridden too.
    /// </summary>
    public virtual float GetLookAtMCBodyRotationSpeed()
    {
        return GetFaceMCMaxRotationSpeed();
    }

    /// <summary>
    /// Move and orient default to true, while CanLockTarget defaults to false; states opt out of
    /// the first two and into the third.
    /// </summary>
    public virtual bool ShouldMoveOnInput()
    {
        return true;
    }

    public virtual bool ShouldOrientOnMoveInput()
    {
        return true;
    }

    public virtual bool CanLockTarget()
    {
        return false;
    }

    // Gun Mechanic
    public virtual void OnMove()
    {
    }

    public virtual bool CanUnsheatheGun()
    {
        return false;
    }

    public virtual bool CanAimGun()
    {
        return false;
    }

    public virtual void OnShoot()
    {
    }

    public virtual bool CanGunCharge()
    {
        return false;
    }

    public virtual bool IsGunCharging()
    {
        return false;
    }

    public virtual bool IsGunChargingStart()
    {
        return false;
    }

    public virtual bool IsGunChargingIdle()
    {
        return false;
    }

    public virtual bool IsGunShootContinuous()
    {
        return false;
    }

    // Sword Mechanic
    public virtual void OnSlash()
    {
    }

    public virtual bool CanUnsheatheSword()
    {
        return false;
    }

    public virtual bool CanParry()
    {
        return false;
    }

    public virtual bool IsParrying()
    {
        return false;
    }

    public virtual bool ShouldPlayParryCounterVFX()
    {
        return false;
    }

    public virtual bool CanPrepareSlash()
    {
        return false;
    }

    public virtual bool CanSlash()
    {
        return false;
    }

    public virtual bool IsSlashing()
    {
        return false;
    }

    /// <summary>
    /// Trails follow IsSlashing unless overridden; OnEnter and OnExit read this to bracket
    /// SwordAnimStart and SwordAnimEnd.
    /// </summary>
    public virtual bool ShouldPlaySlashTrails()
    {
        return IsSlashing();
    }

    public virtual bool CanComboSlash()
    {
        return false;
    }

    /// <summary>
    /// Unlike most Can queries here, this defaults to true.
    /// </summary>
    public virtual bool CanSlashImpulseReorient()
    {
        return true;
    }

    public virtual bool IsLastComboHit()
    {
        return false;
    }

    public virtual bool CanSwordCharge()
    {
        return false;
    }

    public virtual bool IsSwordCharging()
    {
        return false;
    }

    public virtual bool IsSwordChargeAttack()
    {
        return false;
    }

    public virtual bool IsStartingSwordCharging()
    {
        return false;
    }

    public virtual float GetSwordChargeRatio()
    {
        return 0;
    }

    public virtual bool IsFeintingSwordChargedAttack()
    {
        return false;
    }

    public virtual bool CanBufferSwordReleased()
    {
        return false;
    }

    /// <summary>
    /// The impulse defaults to the pawn's swordSlashImpulse.
    /// </summary>
    public virtual int GetSwordImpulse()
    {
        return pawn.swordSlashImpulse;
    }

    public virtual void OnSwordActiveBeginAnimEvent()
    {
    }

    public virtual void OnSwordActiveBeginAnimEvent(UnityEngine.Object scriptableHitProperties)
    {
    }

    public virtual void OnSwordActiveEndAnimEvent()
    {
    }

    // Dodge Mechanic
    public virtual bool CanDodge()
    {
        return false;
    }

    /// <summary>
    /// Unlike CanDodge, a dodge charge is allowed by default.
    /// </summary>
    public virtual bool CanDodgeCharge()
    {
        return true;
    }

    public virtual bool IsDodging()
    {
        return false;
    }

    public virtual bool IsDodgingCharge()
    {
        return false;
    }
    
    public virtual bool CanShowDodgeIndicator()
    {
        return false;
    }

    // Combat Mode
    public virtual bool CanSheatheWeapon()
    {
        return false;
    }

    public virtual bool CanGoToCloseCombat()
    {
        return false;
    }

    public virtual bool CanExitCloseCombat()
    {
        return false;
    }

    public virtual bool ShouldOrientOnTravel()
    {
        return true;
    }

    public virtual bool IsUsingFreeMovement()
    {
        return false;
    }

    public virtual bool IsUsingGapCloserMovement()
    {
        return false;
    }

    public virtual float GetGapCloserMovementSpeed()
    {
        return 0;
    }

    public virtual bool IsGapCloserMainMove()
    {
        return false;
    }

    public virtual bool ShouldUpdateWalkRatios()
    {
        return false;
    }

    public virtual bool IsInInfiniteLoop()
    {
        return false;
    }

    public virtual bool FaceMC()
    {
        return false;
    }

    public virtual GameObject FaceGameObject()
    {
        return null;
    }

    public virtual bool LookAtMC()
    {
        return false;
    }

    public virtual bool IsJumping()
    {
        return false;
    }

    public virtual bool IsDashing()
    {
        return false;
    }

    public virtual bool ShouldShootContinuously()
    {
        return false;
    }

    /// <summary>
    /// The rate of fire defaults to the controller's rateOfFire.
    /// </summary>
    public virtual float GetCurrentRateOfFire()
    {
        return pawn.pawnController.rateOfFire;
    }

    public virtual bool IsDoingSpecialpattern()
    {
        return false;
    }

    public virtual bool IsDoingMove(string moveName, bool forMoveStart = false)
    {
        return false;
    }

    public virtual bool IsGuarding()
    {
        return false;
    }

    public virtual bool IsDeflecting()
    {
        return false;
    }

    public virtual bool IsEffectivelyStrafing()
    {
        return false;
    }

    public virtual bool IsPlayingHitAnimation()
    {
        return false;
    }

    public virtual bool IsTeleporting()
    {
        return false;
    }

    public virtual bool IsFalling()
    {
        return false;
    }

    /// <summary>
    /// Defending, being hit and triggering the death animation all default to allowed; states
    /// override them to refuse.
    /// </summary>
    public virtual bool CanDefend(BossPhase.EAttackType attackType)
    {
        return true;
    }

    public virtual bool CanBeHit(HitResolution hitResolution)
    {
        return true;
    }

    public virtual void OnHit(HitResolution hitResolution)
    {
    }

    public virtual bool IsInvicible()
    {
        return false;
    }

    public virtual bool IsUnstoppable()
    {
        return false;
    }

    public virtual bool IsDefensive()
    {
        return false;
    }

    public virtual bool IsStun()
    {
        return false;
    }

    public virtual bool IsPlayingWeakenedAnimation()
    {
        return false;
    }

    public virtual bool IsPlayingRegenAnimation()
    {
        return false;
    }

    public virtual bool IsInAutomaticSequence()
    {
        return false;
    }

    /// <summary>
    /// The base ignores successOnlyIfIdle and returns false, so only overriding states count as on
    /// ground for OnEnter.
    /// </summary>
    public virtual bool IsOnGround(bool successOnlyIfIdle = false)
    {
        return false;
    }

    public virtual bool CanTriggerDeathAnimation()
    {
        return true;
    }

    public virtual bool ShouldStandUpOnInput()
    {
        return false;
    }

    /// <summary>
    /// Returns EDamage.None when this state refuses the hit or the controller reports
    /// invincibility, and otherwise the hitDamage from the hit properties. The ref lets overrides
    /// change the resolution; the base leaves it alone.
    /// </summary>
    public virtual EDamage ProcessDamageResolution(ref HitResolution hitResolution)
    {
        if (!CanBeHit(hitResolution) || pawn.pawnController.IsInvincible())
        {
            return EDamage.None;
        }
        return hitResolution.hitProperties.hitDamage;
    }

    public virtual bool ShouldAvoidCollisionPenetratingOtherPawn()
    {
        return true;
    }

    public virtual bool ShouldAvoidEnvironmentCollision()
    {
        return true;
    }

    public virtual bool ShouldResetPreviousState()
    {
        return true;
    }

    public virtual bool IsReceivingHitSpecial()
    {
        return false;
    }

    public virtual bool IsPlayingHitSpecialRelatedAnimation()
    {
        return false;
    }

    public virtual bool CanBoostCharge()
    {
        return false;
    }

    public virtual bool IsBoostCharging()
    {
        return false;
    }

    /// <summary>
    /// C# requires every out value to be set, so all three slots get direction 0, angle 0 and range
    /// -1.
    /// </summary>
    public virtual void GetStrongside(out float direction, out float angle, out float range, out float direction2, out float angle2, out float range2, out float direction3, out float angle3, out float range3)
    {
        direction = 0;
        angle = 0;
        range = -1.0f;
        direction2 = 0;
        angle2 = 0;
        range2 = -1.0f;
        direction3 = 0;
        angle3 = 0;
        range3 = -1.0f;
    }

    /// <summary>
    /// Cleared in OnEnter on every entry.
    /// </summary>
    public bool nextStateTriggered { get; set; }

    /// <summary>
    /// Recover progress defaults to 1 and the maximum normalized time to 1f.
    /// </summary>
    public virtual float GetCurrentRecoverProgress()
    {
        return 1;
    }

    public virtual bool IsInRecoverEvent()
    {
        return false;
    }

    public virtual bool IsInterruptedASuccess()
    {
        return false;
    }
    public virtual float GetMaxNormalizedTime()
    {
        return 1f;
    }
     /// <summary>
     /// Example: "State DeadPawnState - &lt;hash name&gt;\t\t(&lt;object name&gt;)". GetType gives
     /// the runtime type, so the subclass name appears.
     /// </summary>
     public virtual string GetDescription()
    {
         return "State " + base.GetType().ToString() + " - " + UnitySingleton<HashManager>.Instance.GetNameForHash(stateHash) + "\t\t(" + pawn.gameObject.name + ")";
    }

    public virtual bool CanFallIntoHole()
    {
        return true;
    }

    /// <summary>
    /// Together with operator false, this lets if (state) or state ? a : b test for a non-null
    /// state.
    /// </summary>
    public static bool operator true(PawnState state)
    {
        if (state != null)
            return true;
        return false;
    }
    public static bool operator false(PawnState state)
    {
        if (state == null)
            return true;
        return false;
    }
}
