/*
 * Routes game-wide notifications between unrelated objects through static C# events. A sender
 * calls one of the public static methods, which passes its arguments unchanged to the handlers
 * currently subscribed to the matching On... event, or does nothing when there are none. An event
 * can only be raised inside its declaring class, so each event is paired with a raise method here,
 * and other code only adds or removes handlers with += and -=. The class keeps no state besides
 * these delegate fields, so handlers run synchronously, in subscription order, on the caller's
 * thread, and any order between related events is up to the callers.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Manager in charge to broadcast game relative events using the static GameEventManager.[MyEventName] syntax
/// </summary>
static public class GameEventManager 
{
	#region user delegates
	// "user" delegates can take an object so that they can provide additional information	
	public delegate void GameEvent();
	/// <summary>
	/// Shape used by many of the events below. The GameObject is whatever the sender passes, and
	/// nothing here checks it for null or for having been destroyed before handlers receive it.
	/// </summary>
	public delegate void GameObjectEvent( GameObject go );		
    /// <summary>
    /// The float's meaning depends on the event. The charge-start events use it for the full charge
    /// duration, passed straight through from their raise methods.
    /// </summary>
    public delegate void GameObjectFloatEvent( GameObject go, float floatValue );
    /// <summary>
    /// The int is passed through untouched. BossCollisionHandlerActive uses it for a colliders
    /// mask, whose bits this class never reads.
    /// </summary>
    public delegate void GameObjectIntEvent( GameObject go, int intValue );	
    /// <summary>
    /// Argument order matters: TakeDamage and TakeImpulse pass the instigator first and the target
    /// second, so swapping them at a call site silently reverses the roles for every handler.
    /// </summary>
    public delegate void GameObjectPairEvent( GameObject go1, GameObject go2 );	
	/// <summary>
	/// Shared by OnHit and OnHitIgnore, so the same HitResolution type reaches both, but through
	/// separate subscriber lists.
	/// </summary>
	public delegate void HitResolutionEvent( HitResolution hitResolution );	
	public delegate void GameObjectBoolEvent( GameObject go, bool boolValue );
    /// <summary>
    /// Hands handlers the Projectile component itself rather than its GameObject, so handlers can
    /// use projectile members without a component lookup.
    /// </summary>
    public delegate void ProjectileEvent ( Projectile p );
    /// <summary>
    /// One event covers both directions of a change. The bool tells handlers which one, for example
    /// true for activation and false for deactivation in ProjectileActivated.
    /// </summary>
    public delegate void ProjectileBoolEvent(Projectile p , bool boolValue);
	
    public delegate void PawnEvent(Pawn p);
    public delegate void PawnSingleEventObjectEvent(Pawn p , AExecuteBehaviorPattern.ESingleEvents eventType, object param /* can be null */);
	public delegate void CameraTypeEvent( CameraManager.CameraType cameraType );		
    /// <summary>
    /// Used by several on/off notifications, including the group declared together near the camera
    /// events, whose raise methods follow further down.
    /// </summary>
    public delegate void BoolEvent(bool boolValue);
	public delegate void GrabSequenceIdEvent( GrabSequenceId sequenceId );	
	public delegate void MeleeSequenceIdEvent( MeleeSequenceId sequenceId );
    public delegate void PhaseChangeSequenceIdEvent(PhaseChangeSequenceId sequenceId);
    public delegate void GameOverSequenceIdEvent(GameOverSequenceId sequenceId);
    public delegate void VFXEvent( VFXTrigger.VFXTriggerEvent te, GameObject go );
    /// <summary>
    /// Carries two independent flags straight from TriggerFootstep: which foot landed and whether
    /// the pawn was running.
    /// </summary>
    public delegate void VFXFootstepEvent(bool leftFoot, bool run);
	public delegate void FloatEvent(float floatValue);
	public delegate void IntEvent(int intValue);
    /// <summary>
    /// Carries an old and a new value in that order. For example, PlayerHitStreakChange(3, 0) gives
    /// each handler previousValue 3 and newValue 0.
    /// </summary>
    public delegate void IntPairEvent(int intValue1 , int intValue2);
    public delegate void IntPawnEvent(int intValue, Pawn pawn);
    public delegate void FloatFloatEvent(float value1 , float value2);
    public delegate void GameStatetEvent(GameState gameState);
    public delegate void GameSubStatetEvent(GameSubState gameSubState);	
    /// <summary>
    /// Bundles the six end-of-run values so a subscriber receives them all in a single call instead
    /// of through separate events.
    /// </summary>
    public delegate void FinishRunHandler(GameMode gameMode, GameEnding ending, GameDifficulty difficulty, GameRanking ranking, Statistics statistics , GlobalSpeedrunData speedrun);
    public delegate void NemesisHideAndSeekStateEvent(NPCNemesisPawnController.ENemesisHideAndSeekState newState);
    public delegate void MazeHideAndSeekStateEvent(NPCMazePawnController.EMazeHideAndSeekState newState );
    public delegate void BoomerangPropertyEvent(BoomerangProjectileProperty bpp);
    public delegate void YoyoPropertyEvent(YoYoProjectileProperty ypp);
	#endregion
	#region EventNames

    // * ----------- Combat Events --------------
    // =============================================

    public static event GameObjectEvent OnSwordHitActive;
	/// <summary>
	/// The null test is needed because an event with no subscribers holds a null delegate, and
	/// invoking it would throw NullReferenceException. With the test, raising an event nobody
	/// listens to does nothing. The raise methods below use the same guard.
	/// </summary>
	public static void SwordHitActive(GameObject go)
	{
		// If a handler throws, the exception propagates out of this method to the sender, and
		// handlers later in the invocation list do not run.
		if ( GameEventManager.OnSwordHitActive != null )
			GameEventManager.OnSwordHitActive(go);
	}
	/// <summary>
	/// Active and Inactive are independent events with nothing pairing them. A subscriber that
	/// tracks state between them depends on the senders raising both.
	/// </summary>
	public static event GameObjectEvent OnSwordHitInactive;
	public static void SwordHitInactive(GameObject go)
	{
        if (GameEventManager.OnSwordHitInactive != null)
            GameEventManager.OnSwordHitInactive(go);
	}

    /// <summary>
    /// A static event keeps a reference to each subscribed delegate, and to its target object,
    /// until the delegate is removed with -=. Subscribers that go away should unsubscribe.
    /// </summary>
    public static event GameObjectEvent OnSwordHitDidHit;
	public static void SwordHitDidHit(GameObject go)
	{
        if (GameEventManager.OnSwordHitDidHit != null)
            GameEventManager.OnSwordHitDidHit(go);
	}
    
    public static event GameObjectEvent OnSwordAnimStart;
	public static void SwordAnimStart(GameObject go)
	{
		if( GameEventManager.OnSwordAnimStart != null )
			GameEventManager.OnSwordAnimStart(go);
	}
    
    /// <summary>
    /// Start and end of the sword animation are separate events. Nothing here checks that an end
    /// follows a start, so an unmatched call still reaches the handlers.
    /// </summary>
    public static event GameObjectEvent OnSwordAnimEnd;
	public static void SwordAnimEnd(GameObject go)
	{
		if( GameEventManager.OnSwordAnimEnd != null )		
			GameEventManager.OnSwordAnimEnd(go);
	}

    /// <summary>
    /// On and off are separate events rather than one bool event, so a listener interested in both
    /// must subscribe twice.
    /// </summary>
    public static event GameObjectEvent OnPawnPlatformOn;
    public static void PawnPlatformOn(GameObject go)
    {
        if (GameEventManager.OnPawnPlatformOn != null)
            GameEventManager.OnPawnPlatformOn(go);
    }
    public static event GameObjectEvent OnPawnPlatformOff;
    public static void PawnPlatformOff(GameObject go)
    {
        if (GameEventManager.OnPawnPlatformOff != null)
            GameEventManager.OnPawnPlatformOff(go);
    }

    /// <summary>
    /// Declared with Action instead of a custom delegate, but raised the same way; handlers receive
    /// the GameObject and then the HitResolution.
    /// </summary>
    public static event Action<GameObject, HitResolution> OnParrySuccess;
    public static void ParrySuccess(GameObject go, HitResolution hitResolution)
    {
        if (GameEventManager.OnParrySuccess != null)
            GameEventManager.OnParrySuccess(go,hitResolution);
    }

    /// <summary>
    /// The HitProperties argument is handed to handlers exactly as the sender supplied it.
    /// </summary>
    public static event Action<GameObject, HitProperties> OnHealProjectilePickedup;
    public static void HealProjectilePickedup(GameObject go, HitProperties properties)
    {
        if (GameEventManager.OnHealProjectilePickedup != null)
            GameEventManager.OnHealProjectilePickedup(go , properties);
    }

    public static event Action<GameObject, HitResolution> OnParrySuccessCounter;
    public static void ParrySuccessCounter(GameObject go, HitResolution hitResolution)
    {
        if (GameEventManager.OnParrySuccessCounter != null)
            GameEventManager.OnParrySuccessCounter(go, hitResolution);
    }

    /// <summary>
    /// Shares its signature with OnParrySuccess and OnParrySuccessCounter. The three are separate
    /// lists, so subscribing to one does not deliver the others.
    /// </summary>
    public static event Action<GameObject, HitResolution> OnParryInvincible;
    public static void ParryInvincible(GameObject go, HitResolution hitResolution)
    {
        if (GameEventManager.OnParryInvincible != null)
            GameEventManager.OnParryInvincible(go, hitResolution);
    }

    /// <summary>
    /// Carries only the GameObject. The HitResolution for the same hit travels through OnHit, a
    /// separate event.
    /// </summary>
    public static event GameObjectEvent OnReceiveHit;
    public static void ReceiveHit(GameObject go)
    {
        if (GameEventManager.OnReceiveHit != null)
            GameEventManager.OnReceiveHit(go);
    }

    /// <summary>
    /// Carries only the GameObject, not the new guard state, so a handler that needs that state
    /// must read it from elsewhere.
    /// </summary>
    public static event GameObjectEvent OnPawnGuardStateChanged;
    public static void PawnGuardStateChanged(GameObject go)
    {
        if (GameEventManager.OnPawnGuardStateChanged != null)
            GameEventManager.OnPawnGuardStateChanged(go);
    }

    public static event GameObjectEvent OnPawnDeflectStateChanged;
    public static void PawnDeflectStateChanged(GameObject go)
    {
        if (GameEventManager.OnPawnDeflectStateChanged != null)
            GameEventManager.OnPawnDeflectStateChanged(go);
    }

    /// <summary>
    /// Start and end of the unstoppable state are separate, unpaired events, like the sword hit
    /// events above.
    /// </summary>
    public static event GameObjectEvent OnUnstoppableStart;
    public static void UnstoppableStart(GameObject go)
    {
        if (GameEventManager.OnUnstoppableStart != null)
            GameEventManager.OnUnstoppableStart(go);
    }

    public static event GameObjectEvent OnUnstoppableEnd;
    public static void UnstoppableEnd(GameObject go)
    {
        if (GameEventManager.OnUnstoppableEnd != null)
            GameEventManager.OnUnstoppableEnd(go);
    }

    public static event GameObjectEvent OnWingShieldPoleDestroyed;
    public static void WingShieldPoleDestroyed(GameObject go)
    {
        if (GameEventManager.OnWingShieldPoleDestroyed != null)
            GameEventManager.OnWingShieldPoleDestroyed(go);
    }

    public static event GameObjectEvent OnBossMinionDestroyed;
    public static void BossMinionDestroyed(GameObject go)
    {
        if (GameEventManager.OnBossMinionDestroyed != null)
            GameEventManager.OnBossMinionDestroyed(go);
    }
	
	/// <summary>
	/// fullChargeDuration is not validated. For example, SwordChargeStart(go, 1.5f) gives each
	/// handler 1.5, and a zero or negative value reaches them just as it was passed.
	/// </summary>
	public static event GameObjectFloatEvent OnSwordChargeStart;
	public static void SwordChargeStart( GameObject go , float fullChargeDuration)
	{
        if (GameEventManager.OnSwordChargeStart != null)
            GameEventManager.OnSwordChargeStart(go , fullChargeDuration);
	}
	
	public static event GameObjectFloatEvent OnGunChargeStart;
	public static void GunChargeStart( GameObject go , float fullChargeDuration )
	{
        if (GameEventManager.OnGunChargeStart != null)
            GameEventManager.OnGunChargeStart(go , fullChargeDuration);
	}

	public static event GameObjectFloatEvent OnDodgeChargeStart;
	public static void DodgeChargeStart( GameObject go , float fullChargeDuration)
	{
        if (GameEventManager.OnDodgeChargeStart != null)
            GameEventManager.OnDodgeChargeStart(go, fullChargeDuration);
	}
	
    /// <summary>
    /// collidersMask reaches handlers unchanged; this class does no masking or bit tests on it.
    /// </summary>
    public static event GameObjectIntEvent OnBossCollisionHandlerActive;
	public static void BossCollisionHandlerActive( GameObject go, int collidersMask )
	{
        if (GameEventManager.OnBossCollisionHandlerActive != null)
            GameEventManager.OnBossCollisionHandlerActive(go, collidersMask);
	}
    
    /// <summary>
    /// The end events carry no duration, only the GameObject, so a handler timing a charge has to
    /// remember when the matching start arrived.
    /// </summary>
    public static event GameObjectEvent OnSwordChargeEnd;
	public static void SwordChargeEnd( GameObject go )
	{
        if (GameEventManager.OnSwordChargeEnd != null)
            GameEventManager.OnSwordChargeEnd(go );
	}
	
	public static event GameObjectEvent OnGunChargeEnd;
	public static void GunChargeEnd( GameObject go )
	{
        if (GameEventManager.OnGunChargeEnd != null)
            GameEventManager.OnGunChargeEnd(go );
	}

    public static event GameObjectEvent OnDodgeChargeEnd;
	public static void DodgeChargeEnd( GameObject go )
	{
        if (GameEventManager.OnDodgeChargeEnd != null)
            GameEventManager.OnDodgeChargeEnd(go);
	}

    public static event GameObjectEvent OnDodgeStart;
	public static void DodgeStart( GameObject go)
	{
        if (GameEventManager.OnDodgeStart != null)
            GameEventManager.OnDodgeStart(go);
	}
	
    public static event HitResolutionEvent OnHit;   // a hit has been resolved
	/// <summary>
	/// Only handlers on OnHit run here; a resolution raised through HitIgnore never reaches them.
	/// </summary>
	public static void Hit(HitResolution hitResolution)
	{
        if (GameEventManager.OnHit != null)
            GameEventManager.OnHit(hitResolution);
	}
	
	public static event HitResolutionEvent OnHitIgnore; // a hit has been resolved, but will not be processed (i.e no reaction)
	public static void HitIgnore( HitResolution hitResolution )
	{
        if (GameEventManager.OnHitIgnore != null)
            GameEventManager.OnHitIgnore(hitResolution);
	}
	
	public static event GameObjectPairEvent OnTakeDamage;	// broadcasted when something deals any damage. You get the instigator (source of the damages) and the target (Damageable) gameObjets
    /// <summary>
    /// No amount is passed, only the two GameObjects. PawnTakeDamage further down is the raise
    /// method here that carries a float damage value.
    /// </summary>
    public static void TakeDamage(GameObject instigatorGo, GameObject targetGo)
	{
        if (GameEventManager.OnTakeDamage != null)
            GameEventManager.OnTakeDamage(instigatorGo, targetGo);
	}
	
	public static event GameObjectPairEvent OnTakeImpulse; // broadcasted when something deals the impulse portion of the damages, when applicable
    /// <summary>
    /// Uses the same instigator-then-target order as TakeDamage, but a separate subscriber list.
    /// </summary>
    public static void TakeImpulse(GameObject instigatorGo, GameObject targetGo)
	{
        if (GameEventManager.OnTakeImpulse != null)
        GameEventManager.OnTakeImpulse(instigatorGo, targetGo);
	}
	
	 
	public static event GameObjectBoolEvent OnShootProjectile;
    /// <summary>
    /// isCharged is passed unchanged, so the handlers themselves tell charged shots from normal
    /// ones.
    /// </summary>
    public static void ShootProjectile(GameObject owner , bool isCharged)
	{
        if (GameEventManager.OnShootProjectile != null)
            GameEventManager.OnShootProjectile(owner , isCharged);
	}
	
	/// <summary>
	/// Raised by OutlineRequest, which is declared much further down among the flagstone events.
	/// </summary>
	public static event GameObjectBoolEvent OnOutlineRequest;
	
    public static event ProjectileEvent OnProjectileRepelled;	// broadcasted when a Projectile has been repelled into the level (Charge or Boss Gun hit)
    public static void ProjectileRepelled( Projectile p )
	{
        if (GameEventManager.OnProjectileRepelled != null)
            GameEventManager.OnProjectileRepelled(p);
	}
    
    
    /// <summary>
    /// One event for both transitions. The active flag tells handlers whether the projectile was
    /// switched on or off.
    /// </summary>
    public static event ProjectileBoolEvent OnProjectileActivated;
    public static void ProjectileActivated( Projectile p , bool active )
	{
        if (GameEventManager.OnProjectileActivated != null)
            GameEventManager.OnProjectileActivated(p , active);
	}
    
    public static event ProjectileBoolEvent OnProjectileIntroAnimation;
    public static void ProjectileIntroAnimation( Projectile p , bool start)
	{
        if (GameEventManager.OnProjectileIntroAnimation != null)
            GameEventManager.OnProjectileIntroAnimation(p, start);
	}
	
	
	/// <summary>
	/// Raised by NPCLookAt, declared further down next to the hide-and-seek events.
	/// </summary>
	public static event GameObjectBoolEvent OnNPCLookAt;
	
	/// <summary>
	/// Takes no arguments, so handlers cannot tell which pawn ended the attack and must rely on the
	/// event name alone.
	/// </summary>
	public static event GameEvent OnPlayerSwordAttackEnd;
	public static void PlayerSwordAttackEnd()
	{
        if (GameEventManager.OnPlayerSwordAttackEnd != null)
        GameEventManager.OnPlayerSwordAttackEnd();
	}
	
	public static event GameEvent OnPlayerSwordCharge;
	public static void PlayerSwordCharge()
	{
        if (GameEventManager.OnPlayerSwordCharge != null)
            GameEventManager.OnPlayerSwordCharge();
	}

    public static event GameEvent OnPlayerWillSwordAttack;
    public static void PlayerWillSwordAttack()
    {
        if (GameEventManager.OnPlayerWillSwordAttack != null)
            GameEventManager.OnPlayerWillSwordAttack();
    }

    public static event GameEvent OnBehaviorTreeAdditionalTickRequest;
    /// <summary>
    /// The raise method's name is worded differently from its event,
    /// OnBehaviorTreeAdditionalTickRequest; search for both when tracing callers and subscribers.
    /// </summary>
    public static void RequestAdditionalBehaviorTreeTick()
    {
        if (GameEventManager.OnBehaviorTreeAdditionalTickRequest != null)
            GameEventManager.OnBehaviorTreeAdditionalTickRequest();
    }

    public static event IntPawnEvent OnInterruptShootPattern;
	/// <summary>
	/// hashId and pawn reach handlers as given; this method neither looks up the id nor checks the
	/// pawn for null.
	/// </summary>
	public static void InterruptShootPattern( int hashId , Pawn pawn )
	{
        if (GameEventManager.OnInterruptShootPattern != null)
            GameEventManager.OnInterruptShootPattern(hashId , pawn);
	}
    
	public static event IntEvent OnBTConditionSuccess;
	public static void BTConditionSuccess(int successId)
	{
        if (GameEventManager.OnBTConditionSuccess != null)
            GameEventManager.OnBTConditionSuccess(successId);
	}

    public static event IntEvent OnTotalKOIncrease;
    public static void TotalKOIncrease(int ko)
    {
        if (GameEventManager.OnTotalKOIncrease != null)
            GameEventManager.OnTotalKOIncrease(ko);
    }
	
    /// <summary>
    /// Nothing checks that the two stances differ, so BossStanceChanged(2, 2) still invokes every
    /// handler with 2 and 2.
    /// </summary>
    public static event IntPairEvent OnBossStanceChanged;
    public static void BossStanceChanged( int formerStance , int newStance )
    {
        if (GameEventManager.OnBossStanceChanged != null)
            GameEventManager.OnBossStanceChanged(formerStance , newStance);
    }	
    
	public static event IntPairEvent OnPlayerHitStreakChange;
	public static void PlayerHitStreakChange( int previousValue , int newValue )
	{
        if (GameEventManager.OnPlayerHitStreakChange != null)
            GameEventManager.OnPlayerHitStreakChange(previousValue , newValue);
	}
    /// <summary>
    /// Old value first, new second, as with the hit streak event; the difference, if needed, is
    /// computed by the handlers.
    /// </summary>
    public static event IntPairEvent OnPlayerCreditsChanged;
    public static void PlayerCreditsChanged(int oldValue, int newValue)
    {
        if (GameEventManager.OnPlayerCreditsChanged != null)
            GameEventManager.OnPlayerCreditsChanged(oldValue , newValue );
    }

    /// <summary>
    /// Raised by PlayerSwordChargedAttackEnd, declared further down beside the charged attack start
    /// event.
    /// </summary>
    public static event GameEvent OnPlayerSwordChargedAttackEnd;

    public static event PawnSingleEventObjectEvent OnAnimSingleEvent;
	/// <summary>Used by the animation to allow the controlling behavior pattern to execute specific tasks</summary>
    public static void AnimSingleEvent(Pawn p, AExecuteBehaviorPattern.ESingleEvents eventType, object additionalParam)
	{
		// additionalParam is forwarded as is, including null, so handlers must check it before
		// use.
		if ( GameEventManager.OnAnimSingleEvent != null )
            GameEventManager.OnAnimSingleEvent( p, eventType, additionalParam );
	}
	#endregion
	
	#region events


    // * ----------- Game States Events --------------
    // =============================================
	
    public static event GameEvent OnGameReset;
    /// <summary>
    /// Kept apart from OnGameReset so that its handlers survive ClearGameReset, which empties only
    /// OnGameReset.
    /// </summary>
    public static event GameEvent OnGameResetNoClean;
	/// <summary>
	/// Runs all OnGameReset handlers first, then all OnGameResetNoClean handlers, so a NoClean
	/// handler can rely on the regular reset handlers having finished. If one of them throws, the
	/// NoClean handlers are not reached.
	/// </summary>
	public static void GameReset()
	{
        if (GameEventManager.OnGameReset != null)
            GameEventManager.OnGameReset();

        if (GameEventManager.OnGameResetNoClean != null)
            GameEventManager.OnGameResetNoClean();
	}

    // Force deletion of all handler
    public static void ClearGameReset()
    {
        // Assigning null is allowed here because code inside the declaring class can write the
        // event field directly. Example: with two OnGameReset handlers and one NoClean handler,
        // after ClearGameReset a GameReset call runs only the NoClean handler.
        GameEventManager.OnGameReset = null;
    }

    /// <summary>
    /// A separate list from OnGameReset; GameReset does not raise it, and ClearGameReset leaves it
    /// untouched.
    /// </summary>
    public static event GameEvent OnIGSGameReset;
    public static void IGSGameReset()
    {
        if (GameEventManager.OnIGSGameReset != null)
            GameEventManager.OnIGSGameReset();
    }
	
	public static event GrabSequenceIdEvent OnTriggerGrab;
	/// <summary>
	/// The sequence id is forwarded unchanged; choosing what to play for it is left to the
	/// subscribers.
	/// </summary>
	public static void TriggerGrab(GrabSequenceId sequenceId)
	{
        if (GameEventManager.OnTriggerGrab != null)
            GameEventManager.OnTriggerGrab(sequenceId);		
	}
	
    public static event MeleeSequenceIdEvent OnTriggerMeleeSequence;
    public static void TriggerMeleeSequence(MeleeSequenceId sequenceId)
    {
        if (GameEventManager.OnTriggerMeleeSequence != null)
            GameEventManager.OnTriggerMeleeSequence(sequenceId);
    }

    public static event PhaseChangeSequenceIdEvent OnTriggerPhaseChangeSequence;
    public static void TriggerPhaseChangeSequence(PhaseChangeSequenceId sequenceId)
    {
        if (GameEventManager.OnTriggerPhaseChangeSequence != null)
            GameEventManager.OnTriggerPhaseChangeSequence(sequenceId);
    }
	
	public static event GameOverSequenceIdEvent OnTriggerGameOverSequence;
    public static void TriggerGameOverSequence(GameOverSequenceId sequenceId)
	{		
		if (GameEventManager.OnTriggerGameOverSequence != null)
			GameEventManager.OnTriggerGameOverSequence(sequenceId);
	}
	
	/// <summary>
	/// Grab start arrives through TriggerGrab with a sequence id, while the end carries no id, so
	/// handlers wanting to match them must keep the id themselves.
	/// </summary>
	public static event GameEvent OnGrabEnd;
	public static void GrabEnd()
	{
        if (GameEventManager.OnGrabEnd != null)
            GameEventManager.OnGrabEnd();
	}
	                                                                        
	public static event GameEvent OnTriggerMelee;
	public static void TriggerMelee()
	{
        if (GameEventManager.OnTriggerMelee != null)
            GameEventManager.OnTriggerMelee();
	}
	
	public static event GameEvent OnMeleeEnd;
	public static void MeleeEnd()
	{
        if (GameEventManager.OnMeleeEnd != null)
            GameEventManager.OnMeleeEnd();
	}

    public static event GameEvent OnIGSLastAnimEnd;
    public static void IGSLastAnimEnd()
    {
        if (GameEventManager.OnIGSLastAnimEnd != null)
            GameEventManager.OnIGSLastAnimEnd();
    }
	
    public static event FloatEvent OnPlayerSwordChargedAttackStart;
	/// <summary>
	/// chargeRatio is not clamped, so a value outside any expected range reaches handlers as
	/// passed.
	/// </summary>
	public static void PlayerSwordChargedAttackStart( float chargeRatio )	
	{
        if (GameEventManager.OnPlayerSwordChargedAttackStart != null)
            GameEventManager.OnPlayerSwordChargedAttackStart(chargeRatio);
	}
	/// <summary>
	/// Raises the no-argument event declared among the combat events above, so unlike the start
	/// event it carries no charge ratio.
	/// </summary>
	public static void PlayerSwordChargedAttackEnd()
	{
        if (GameEventManager.OnPlayerSwordChargedAttackEnd != null)
            GameEventManager.OnPlayerSwordChargedAttackEnd();
	}
    
    public static event GameEvent OnSkipPhase;
	public static void SkipPhase()
	{
        if (GameEventManager.OnSkipPhase != null)
            GameEventManager.OnSkipPhase();
	}
	
    public static event GameEvent OnRequestCloseCombatOff;
    public static void RequestCloseCombatOff()
	{
        if (GameEventManager.OnRequestCloseCombatOff != null)
            GameEventManager.OnRequestCloseCombatOff();
	}

    public static event GameEvent OnRequestDestroyAllWalls;
    public static void RequestDestroyAllWalls()
    {
        if (GameEventManager.OnRequestDestroyAllWalls != null)
            GameEventManager.OnRequestDestroyAllWalls();
    }

    public static event Action<GameSequenceType> OnInGameSequenceStart;
    /// <summary>
    /// Start and end carry the same GameSequenceType, letting a handler match an end to its start
    /// by type.
    /// </summary>
    public static void InGameSequenceStart(GameSequenceType sequenceType)
    {
        if (GameEventManager.OnInGameSequenceStart != null)
            GameEventManager.OnInGameSequenceStart(sequenceType);
    }

    public static event Action<GameSequenceType> OnInGameSequenceEnd;
    public static void InGameSequenceEnd(GameSequenceType sequenceType)
    {
        if (GameEventManager.OnInGameSequenceEnd != null)
            GameEventManager.OnInGameSequenceEnd(sequenceType );
    }

    /// <summary>
    /// The toggle events below carry no value; this class tracks no on/off state, so each
    /// subscriber keeps its own.
    /// </summary>
    public static event GameEvent OnToggleCameraDebug;
    public static void ToggleCameraDebug()
    {
        if (GameEventManager.OnToggleCameraDebug != null)
            GameEventManager.OnToggleCameraDebug();
    }

    public static event GameEvent OnRequestCameraChangeToPrevious;
    public static void RequestCameraChangeToPrevious()
    {
        if (GameEventManager.OnRequestCameraChangeToPrevious != null)
            GameEventManager.OnRequestCameraChangeToPrevious();
    }

    public static event GameEvent OnRequestCameraCombat;
    public static void RequestCameraCombat()
    {
        if (GameEventManager.OnRequestCameraCombat != null)
            GameEventManager.OnRequestCameraCombat();
    }

    public static event GameEvent OnFocusPointCameraDestinationReached;
    public static void FocusPointCameraDestinationReached()
    {
        if (GameEventManager.OnFocusPointCameraDestinationReached != null)
            GameEventManager.OnFocusPointCameraDestinationReached();
    }

    public static event GameEvent OnToggleSlowMotion;
    public static void ToggleSlowMotion()
    {
        if (GameEventManager.OnToggleSlowMotion != null)
            GameEventManager.OnToggleSlowMotion();
    }

    public static event GameEvent OnChangePhaseEnd;
    public static void ChangePhaseEnd()
    {
        if (GameEventManager.OnChangePhaseEnd != null)
            GameEventManager.OnChangePhaseEnd();
    }

    public static event GameEvent OnToggleGodMode;
    public static void ToggleGodMode()
    {
        if (GameEventManager.OnToggleGodMode != null)
            GameEventManager.OnToggleGodMode();
    }

    public static event Action OnToggleMCPowerUp;
    /// <summary>
    /// Declared with Action and written with braces, but otherwise raised the same way as the
    /// GameEvent toggles.
    /// </summary>
    public static void ToggleMCPowerUp()
    {
        if (GameEventManager.OnToggleMCPowerUp != null)
        {
            GameEventManager.OnToggleMCPowerUp();
        }
    }

    public static event Action OnEnableMainMenuDebug;
    public static void EnableMainMenuDebug()
    {
        if (GameEventManager.OnEnableMainMenuDebug != null)
        {
            GameEventManager.OnEnableMainMenuDebug();
        }
    }

    public static event GameEvent OnTogglePlayerWalkSpeed;
    public static void TogglePlayerWalkSpeed()
    {
        if (GameEventManager.OnTogglePlayerWalkSpeed != null)
            GameEventManager.OnTogglePlayerWalkSpeed();
    }

    public static event GameEvent OnGoToNextGameState;
    public static void GoToNextGameState()
    {
        if (GameEventManager.OnGoToNextGameState != null)
            GameEventManager.OnGoToNextGameState();
    }

    public static event GameEvent OnTriggerPhaseChange;
    public static void TriggerPhaseChange()
    {
        if (GameEventManager.OnTriggerPhaseChange != null)
            GameEventManager.OnTriggerPhaseChange();
    }

    /// <summary>
    /// The game over events below are independent notifications; raising one does not raise any of
    /// the others.
    /// </summary>
    public static event GameEvent OnTriggerGameOver;
    public static void TriggerGameOver()
    {
        if (GameEventManager.OnTriggerGameOver != null)
            GameEventManager.OnTriggerGameOver();
    }

    public static event GameEvent OnGameOverEnd;
    public static void GameOverEnd()
    {
        if (GameEventManager.OnGameOverEnd != null)
            GameEventManager.OnGameOverEnd();
    }

    public static event GameEvent OnGameOverNotCCM;
    public static void GameOverNotCCM()
    {
        if (GameEventManager.OnGameOverNotCCM != null)
            GameEventManager.OnGameOverNotCCM();
    }

    public static event GameEvent OnMCKONotCCMNotGameOver;
    public static void MCKONotCCMNotGameOver()
    {
        if (GameEventManager.OnMCKONotCCMNotGameOver != null)
            GameEventManager.OnMCKONotCCMNotGameOver();
    }

    public static event GameEvent OnUltimateGameOver;
    public static void UltimateGameOver()
    {
        if (GameEventManager.OnUltimateGameOver != null)
            GameEventManager.OnUltimateGameOver();
    }

    public static event GameEvent OnBreakAllRockShieldBlocks;
    public static void BreakAllRockShieldBlocks()
    {
        if (GameEventManager.OnBreakAllRockShieldBlocks != null)
            GameEventManager.OnBreakAllRockShieldBlocks();
    }

    public static event GameEvent OnNavMeshAllowedAreasChanged;
    public static void NavMeshAllowedAreasChanged()
    {
        if (GameEventManager.OnNavMeshAllowedAreasChanged != null)
            GameEventManager.OnNavMeshAllowedAreasChanged();
    }

    public static event GameObjectEvent OnMoveWillEnd;
    public static void MoveWillEnd(GameObject go)
    {
        if (GameEventManager.OnMoveWillEnd != null)
            GameEventManager.OnMoveWillEnd(go);
    }

    public static event BoolEvent OnBossFuryBegins;
    /// <summary>
    /// trueFuryPattern is forwarded unchanged; the end event carries no flag.
    /// </summary>
    public static void BossFuryBegins(bool trueFuryPattern)
    {
        if (GameEventManager.OnBossFuryBegins != null)
            GameEventManager.OnBossFuryBegins(trueFuryPattern);
    }

    public static event GameEvent OnBossFuryEnds;
    public static void BossFuryEnds()
    {
        if (GameEventManager.OnBossFuryEnds != null)
            GameEventManager.OnBossFuryEnds();
    }

    public static event GameEvent OnPerfectParry;
    public static void PerfectParry()
    {
        if (GameEventManager.OnPerfectParry != null)
            GameEventManager.OnPerfectParry();
    }

    public static event GameEvent OnRemoveProjectileTrails;
    public static void RemoveProjectileTrails()
    {
        if (GameEventManager.OnRemoveProjectileTrails != null)
            GameEventManager.OnRemoveProjectileTrails();
    }

    public static event FloatEvent OnRegenFullHP;
    /// <summary>
    /// duration reaches handlers unchanged; no zero or negative check happens here.
    /// </summary>
    public static void RegenFullHP(float duration)
    {
        if (GameEventManager.OnRegenFullHP != null)
            GameEventManager.OnRegenFullHP(duration);
    }

	public static event FloatFloatEvent OnRequestTimeScaleChange;
	/// <summary>
	/// Neither value is validated or applied here. For example, RequestTimeScaleChange(0.5f, 2f)
	/// hands each handler 0.5 and 2, and the handlers change the time scale, if anything does.
	/// </summary>
	public static void RequestTimeScaleChange(float timeScale , float duration )
	{
        if (GameEventManager.OnRequestTimeScaleChange != null)
            GameEventManager.OnRequestTimeScaleChange(timeScale , duration );
	}
    
    public static event GameStatetEvent OnRequestChangeGameState;
    /// <summary>
    /// Carries only the requested state. OnPreChangeGameState and OnChangeGameState carry the
    /// previous and next states instead.
    /// </summary>
    public static void RequestChangeGameState(GameState gameState)
    {
        if (GameEventManager.OnRequestChangeGameState != null)
            GameEventManager.OnRequestChangeGameState(gameState);
    }

    public static event Action<GameState , GameState> OnPreChangeGameState;
    /// <summary>
    /// PreChangeGameState and ChangeGameState are separate events. Nothing here makes the first
    /// precede the second, so that order depends on the sender.
    /// </summary>
    public static void PreChangeGameState(GameState previousGameState, GameState nextGameState)
    {
        if (GameEventManager.OnPreChangeGameState != null)
            GameEventManager.OnPreChangeGameState(previousGameState, nextGameState);
    }

    public static event Action<GameState, GameState> OnChangeGameState;
    public static void ChangeGameState( GameState previousGameState , GameState nextGameState )
    {
        if (GameEventManager.OnChangeGameState != null)
            GameEventManager.OnChangeGameState(previousGameState, nextGameState);
    }

    public static event Action<GameSequenceType,int,Transform> OnTriggerIGS;
    /// <summary>
    /// All three values, including the Transform, are forwarded without checks, so a null transform
    /// reaches handlers as null.
    /// </summary>
    public static void TriggerIGS( GameSequenceType sequenceType , int sequenceIndex , Transform transform)
    {
        if (GameEventManager.OnTriggerIGS != null)
            GameEventManager.OnTriggerIGS(sequenceType , sequenceIndex , transform);
    }

    public static event Action<Transform> OnCameraOverrideBoneAtttached;
    public static void CameraOverrideBoneAtttached(Transform newBone)
    {
        if (GameEventManager.OnCameraOverrideBoneAtttached != null)
            GameEventManager.OnCameraOverrideBoneAtttached(newBone );
    }
    
    public static event GameSubStatetEvent OnChangeGameSubState;
    public static void ChangeGameSubState(GameSubState gameSubState)
    {
        if (GameEventManager.OnChangeGameSubState != null)
            GameEventManager.OnChangeGameSubState(gameSubState);
    }

    public static event GameObjectEvent OnFlagstoneActivated;
    public static void FlagstoneActivated(GameObject gameObject)
    {
        if (GameEventManager.OnFlagstoneActivated != null)
            GameEventManager.OnFlagstoneActivated(gameObject);
    }

    public static event GameObjectEvent OnFlagstoneDeactivated;
    public static void FlagstoneDeactivated(GameObject gameObject)
    {
        if (GameEventManager.OnFlagstoneDeactivated != null)
            GameEventManager.OnFlagstoneDeactivated(gameObject);
    }

    public static event GameObjectEvent OnNemesisFlagstoneAttackEnd;
    public static void NemesisFlagstoneAttackEnd(GameObject gameObject)
    {
        if (GameEventManager.OnNemesisFlagstoneAttackEnd != null)
            GameEventManager.OnNemesisFlagstoneAttackEnd(gameObject);
    }

    public static event GameObjectEvent OnCyberBaitStart;
    public static void CyberBaitStart(GameObject gameObject)
    {
        if (GameEventManager.OnCyberBaitStart != null)
            GameEventManager.OnCyberBaitStart(gameObject);
    }

    public static event GameObjectEvent OnCyberBaitStop;
    public static void CyberBaitStop(GameObject gameObject)
    {
        if (GameEventManager.OnCyberBaitStop != null)
            GameEventManager.OnCyberBaitStop(gameObject);
    }

    /// <summary>
    /// Raises OnOutlineRequest, declared among the combat events; the bool is forwarded as the
    /// outline flag.
    /// </summary>
    public static void OutlineRequest(GameObject gameObject, bool outline)
    {
        if (GameEventManager.OnOutlineRequest != null)
            GameEventManager.OnOutlineRequest(gameObject, outline);
    }

    /// <summary>
    /// These five bool events are declared together; their raise methods come further down, after
    /// the camera events.
    /// </summary>
    public static event BoolEvent OnCloseCombatModeChange;
    public static event BoolEvent OnGrabQTEActivate;
    public static event BoolEvent OnGamePause;
    public static event BoolEvent OnProjectilesFrozen;
    public static event BoolEvent OnCombat2DModeChange;
    
    public static event NemesisHideAndSeekStateEvent OnChangeNemesisHideAndSeekState;
    public static void ChangeNemesisHideAndSeekState(NPCNemesisPawnController.ENemesisHideAndSeekState newState)
    {
        if (GameEventManager.OnChangeNemesisHideAndSeekState != null)
            GameEventManager.OnChangeNemesisHideAndSeekState(newState);
    }

    public static event MazeHideAndSeekStateEvent OnChangeMazeHideAndSeekState;
    public static void ChangeMazeHideAndSeekState(NPCMazePawnController.EMazeHideAndSeekState newState)
    {
        if (GameEventManager.OnChangeMazeHideAndSeekState != null)
            GameEventManager.OnChangeMazeHideAndSeekState(newState);
    }

    /// <summary>
    /// Raises OnNPCLookAt, declared among the combat events.
    /// </summary>
    public static void NPCLookAt(GameObject gameObject, bool lookAt)
    {
        if (GameEventManager.OnNPCLookAt != null)
            GameEventManager.OnNPCLookAt(gameObject, lookAt);
    }

    public static event GameEvent OnChangeScene;

    /// <summary>
    /// The string overload loads through GlobalGameManager's singleton instance instead of calling
    /// SceneManager directly as the int overload does.
    /// </summary>
    public static void ChangeScene(string sceneName)
    {
        // Handlers run before the load is requested, while the current scene's objects still
        // exist, so they can react or unsubscribe first.
        NotifyOnChangeScene();

        // use GlobalGameManager
        UnitySingleton<GlobalGameManager>.Instance.LoadLevel( sceneName );
    }

    /// <summary>
    /// Same notification order as the string overload, but the scene is chosen by build index and
    /// loaded with SceneManager.LoadScene.
    /// </summary>
    public static void ChangeScene( int sceneIndex )
    {
        NotifyOnChangeScene();

        // use SceneManager
        SceneManager.LoadScene( sceneIndex );
    }
	
    /// <summary>
    /// Public, so OnChangeScene can also be raised without loading a scene through either
    /// ChangeScene overload.
    /// </summary>
    public static void NotifyOnChangeScene()
    {
        if (GameEventManager.OnChangeScene != null)
            GameEventManager.OnChangeScene();
    }

    public static event BoolEvent OnFocusChange;
    public static void GameFocusChange(bool focus)
    {
        if (GameEventManager.OnFocusChange != null)
            GameEventManager.OnFocusChange(focus);
    }

    public static event BoolEvent OnPadConnectedChange;
    public static void PadConnectedChange(bool connected)
    {
        if (GameEventManager.OnPadConnectedChange != null)
            GameEventManager.OnPadConnectedChange(connected);
    }

    /// <summary>
    /// Uses OnRequestCameraChange before its declaration below, which C# allows for class members.
    /// </summary>
    public static void RequestCameraChange( CameraManager.CameraType cameraType )
    {
        if (GameEventManager.OnRequestCameraChange != null)
            GameEventManager.OnRequestCameraChange(cameraType);
    }

    public static event CameraTypeEvent OnRequestCameraChange;
    /// <summary>
    /// Fired with the next camera type; the current one is not passed, so handlers needing it must
    /// track it themselves.
    /// </summary>
    public static event CameraTypeEvent OnCameraWillChange;
    public static void CameraWillChange(CameraManager.CameraType nextCameraType)
    {
        if (GameEventManager.OnCameraWillChange != null)
            GameEventManager.OnCameraWillChange(nextCameraType);
    }
    public static event CameraTypeEvent OnSetDefaultArenaCamera;
    public static void SetDefaultArenaCamera(CameraManager.CameraType defaultArenaCamera)
    {
        if (GameEventManager.OnSetDefaultArenaCamera != null)
            GameEventManager.OnSetDefaultArenaCamera(defaultArenaCamera);
    }

    /// <summary>
    /// Raises one of the bool events declared together above; true and false go through the same
    /// subscriber list.
    /// </summary>
    public static void CloseCombatModeChange(bool bOn)
	{
        if (GameEventManager.OnCloseCombatModeChange != null)
            GameEventManager.OnCloseCombatModeChange(bOn);
	}    
    public static void Combat2DModeChange(bool bOn)
    {
        if (GameEventManager.OnCombat2DModeChange != null)
            GameEventManager.OnCombat2DModeChange(bOn);
    }
	
	public static void GrabQTEActivate( bool activate )
	{
        if (GameEventManager.OnGrabQTEActivate != null)
            GameEventManager.OnGrabQTEActivate(activate);
	}

    public static void GamePause(bool pause)
    {
        if (GameEventManager.OnGamePause != null)
            GameEventManager.OnGamePause(pause);
    }

    /// <summary>
    /// The method name differs from its event, OnProjectilesFrozen; search for both when tracing.
    /// </summary>
    public static void FreezeProjectiles(bool freeze)
    {
        if (GameEventManager.OnProjectilesFrozen != null)
            GameEventManager.OnProjectilesFrozen(freeze);
    }

    public static event VFXFootstepEvent OnVFXFootstep;
    /// <summary>
    /// The parameter order is left foot first, then run, matching VFXFootstepEvent.
    /// </summary>
    public static void TriggerFootstep(bool isLeftFoot, bool run)
    {
        if (GameEventManager.OnVFXFootstep != null)
            GameEventManager.OnVFXFootstep(isLeftFoot , run );
    }

    public static event VFXEvent OnVFXStart;
    /// <summary>
    /// Start, skip-loop and end use separate lists, each receiving the same trigger event value and
    /// GameObject the sender passed.
    /// </summary>
    public static void StartVFX(VFXTrigger.VFXTriggerEvent te, GameObject go)
    {
        if (GameEventManager.OnVFXStart != null)
            GameEventManager.OnVFXStart(te, go);
    }

    public static event VFXEvent OnVFXSkipLoop;
    public static void SkipVFXLoop( VFXTrigger.VFXTriggerEvent te, GameObject go )
    {
        if (GameEventManager.OnVFXSkipLoop != null)
            GameEventManager.OnVFXSkipLoop(te, go);
    }

    public static event VFXEvent OnVFXEnd;
    public static void EndVFX( VFXTrigger.VFXTriggerEvent te, GameObject go )
    {
        if (GameEventManager.OnVFXEnd != null)
            GameEventManager.OnVFXEnd(te, go);
    }

    public static event PawnEvent OnDeadPawn;
    /// <summary>
    /// Hands over the Pawn itself, not its GameObject.
    /// </summary>
    public static void DeadPawn( Pawn p )
	{
        if (GameEventManager.OnDeadPawn != null)
            GameEventManager.OnDeadPawn(p);
	}
	#endregion
	
    // * Asynchronous Events
    // =============================================
    
    public static event System.Action OnGrabQTESuccess;
    /// <summary>
    /// Raising is still synchronous: handlers run inside this method, on whatever thread or
    /// callback invoked it.
    /// </summary>
    public static void GrabQTESuccess()
    {
        if (GameEventManager.OnGrabQTESuccess != null)
            GameEventManager.OnGrabQTESuccess();
    }

    public static event System.Action OnBossLastHit;
    public static void BossLastHit()
    {
        if (GameEventManager.OnBossLastHit != null)
            GameEventManager.OnBossLastHit();
    }
	
    public static event System.Action OnGrabQTEFail;
    public static void GrabQTEFail()
    {
        if (GameEventManager.OnGrabQTEFail != null)
            GameEventManager.OnGrabQTEFail();
    }

    public static event System.Action OnCutsceneEnd;
    public static void CutsceneEnd()
    {
        if (GameEventManager.OnCutsceneEnd != null)
            GameEventManager.OnCutsceneEnd();
    }

    public static event System.Action OnCutsceneStart;
    public static void CutsceneStart()
    {
        if (GameEventManager.OnCutsceneStart != null)
            GameEventManager.OnCutsceneStart();
    }

    /// <summary>
    /// Success and failure are separate events, so a listener waiting for either outcome must
    /// subscribe to both.
    /// </summary>
    public static event System.Action OnReportScoreSuccess;
    public static void ReportScoreSuccess()
    {
        if (GameEventManager.OnReportScoreSuccess != null)
            GameEventManager.OnReportScoreSuccess();
    }

    public static event System.Action OnReportScoreFailed;
    public static void ReportScoreFailed()
    {
        if (GameEventManager.OnReportScoreFailed != null)
            GameEventManager.OnReportScoreFailed();
    }

    public static event System.Action OnGotUserProfileSuccess;
    public static void GotUserProfileSuccess()
    {
        if (GameEventManager.OnGotUserProfileSuccess != null)
            GameEventManager.OnGotUserProfileSuccess();
    }
    public static event System.Action OnGotUserProfileFailed;
    public static void GotUserProfileFailed()
    {
        if (GameEventManager.OnGotUserProfileFailed != null )
            GameEventManager.OnGotUserProfileFailed();
    }

    public static event System.Action OnInputGamepadTypeSwitched;
    public static void InputGamepadTypeSwitched()
    {
        if (GameEventManager.OnInputGamepadTypeSwitched != null)
            GameEventManager.OnInputGamepadTypeSwitched();
    }

    public static event System.Action<Pawn, bool> OnOverrideIGSPawnEndState;
    /// <summary>
    /// shouldGoGround is forwarded unchanged along with the target pawn.
    /// </summary>
    public static void OverrideIGSPawnEndState(Pawn target, bool shouldGoGround)
    {
        if (GameEventManager.OnOverrideIGSPawnEndState != null)
            GameEventManager.OnOverrideIGSPawnEndState(target, shouldGoGround );
    }

    // * ----------- UI Events --------------
    // =============================================

    public static event System.Action<PillarGPE> OnOpenPillar;
    /// <summary>
    /// Open and close carry the PillarGPE, while CloseAllPillars further down carries nothing.
    /// </summary>
    public static void OpenPillar(PillarGPE gpe)
    {
        if (GameEventManager.OnOpenPillar != null)
            GameEventManager.OnOpenPillar(gpe );
    }

    public static event System.Action<PillarGPE> OnClosePillar;
    public static void ClosePillar(PillarGPE gpe)
    {
        if (GameEventManager.OnClosePillar != null)
            GameEventManager.OnClosePillar(gpe);
    }

    public static event System.Action<bool> OnTensionModeChange;
    /// <summary>
    /// One event for both directions, like the other System.Action&lt;bool&gt; events in this
    /// group.
    /// </summary>
    public static void TensionModeChange(bool bOn)
    {
        if (GameEventManager.OnTensionModeChange != null)
            GameEventManager.OnTensionModeChange(bOn);
    }

    public static event System.Action<bool> OnBoostActive;
    public static void BoostActive(bool bActive)
    {
        if (GameEventManager.OnBoostActive != null)
            GameEventManager.OnBoostActive(bActive);
    }
    public static event System.Action<bool> OnMCGlowMaxActive;
    public static void MCGlowMaxActive(bool bActive)
    {
        if (GameEventManager.OnMCGlowMaxActive != null)
            GameEventManager.OnMCGlowMaxActive(bActive);
    }

    public static event FinishRunHandler OnFinishRun;
    /// <summary>
    /// Reads OnFinishRun without the class prefix, which inside the class means the same field. All
    /// six values go to each handler in one call.
    /// </summary>
    public static void FinishRun(GameMode gameMode, GameEnding ending, GameDifficulty difficulty, GameRanking ranking, Statistics gameStatistics , GlobalSpeedrunData speedrunData )
    {
        if (OnFinishRun != null)
            OnFinishRun(gameMode, ending, difficulty, ranking, gameStatistics , speedrunData );
    }

    public static event YoyoPropertyEvent OnYoYoProjectileStart;
    /// <summary>
    /// Start and end carry the same property type, so handlers can match an end to its start by the
    /// object they receive.
    /// </summary>
    public static void YoYoProjectileStart(YoYoProjectileProperty ypp)
    {
        if (GameEventManager.OnYoYoProjectileStart != null)
            GameEventManager.OnYoYoProjectileStart(ypp);
    }

    public static event YoyoPropertyEvent OnYoYoProjectileEnd;
    public static void YoYoProjectileEnd(YoYoProjectileProperty ypp)
    {
        if (GameEventManager.OnYoYoProjectileEnd != null)
            GameEventManager.OnYoYoProjectileEnd(ypp);
    }

    public static event BoomerangPropertyEvent OnBoomerangProjectileStart;
    public static void BoomerangProjectileStart(BoomerangProjectileProperty bpp)
    {
        if (GameEventManager.OnBoomerangProjectileStart != null)
            GameEventManager.OnBoomerangProjectileStart(bpp);
    }

    public static event BoomerangPropertyEvent OnBoomerangProjectileEnd;
    public static void BoomerangProjectileEnd(BoomerangProjectileProperty bpp)
    {
        if (GameEventManager.OnBoomerangProjectileEnd != null)
            GameEventManager.OnBoomerangProjectileEnd(bpp);
    }

    public static event Action<Pawn, AIBehaviorPatternPossibilityMove> OnPawnPlayMove;
    /// <summary>
    /// The pawn and the chosen move are forwarded unchanged.
    /// </summary>
    public static void PawnPlayMove(Pawn pawn, AIBehaviorPatternPossibilityMove move)
    {
        if (GameEventManager.OnPawnPlayMove != null)
            GameEventManager.OnPawnPlayMove(pawn, move);
    }

    public static event GameEvent OnCloseAllPillars;
    public static void CloseAllPillars()
    {
        if (GameEventManager.OnCloseAllPillars != null)
            GameEventManager.OnCloseAllPillars();
    }

    public static event Action<Pawn,float> OnPawnTakeDamage;
    /// <summary>
    /// damage is not validated, so zero or negative values reach handlers as passed.
    /// </summary>
    public static void PawnTakeDamage(Pawn pawn, float damage)
    {
        if (GameEventManager.OnPawnTakeDamage != null)
            GameEventManager.OnPawnTakeDamage(pawn, damage );
    }

    public static event Action<Collider, Pawn> OnColliderHidePawnOn;
    /// <summary>
    /// The raise method is named ColliderHidePawn while its event is OnColliderHidePawnOn; the Off
    /// pair keeps matching names.
    /// </summary>
    public static void ColliderHidePawn(Collider collider, Pawn pawn)
    {
        if (GameEventManager.OnColliderHidePawnOn != null)
            GameEventManager.OnColliderHidePawnOn(collider, pawn);
    }

    public static event Action<Collider, Pawn> OnColliderHidePawnOff;
    public static void ColliderHidePawnOff(Collider collider, Pawn pawn)
    {
        if (GameEventManager.OnColliderHidePawnOff != null)
            GameEventManager.OnColliderHidePawnOff(collider, pawn);
    }

    public static event Action<AIPawn> OnEnemyEnable;
    /// <summary>
    /// Enable and disable are separate events for the same AIPawn type.
    /// </summary>
    public static void EnemyEnable(AIPawn pawn )
    {
        if (GameEventManager.OnEnemyEnable != null)
            GameEventManager.OnEnemyEnable(pawn);
    }

    public static event Action OnMCStartReceiveSoundWaveHit;
    public static void MCStartReceiveSoundWaveHit()
    {
        if (GameEventManager.OnMCStartReceiveSoundWaveHit != null )
            GameEventManager.OnMCStartReceiveSoundWaveHit();
    }

    public static event Action<Vector3,float> OnMCReceiveSoundWaveHit;
    /// <summary>
    /// direction and distance go through unchanged. For example,
    /// MCReceiveSoundWaveHit(Vector3.forward, 4f) hands each handler that vector and 4. It can be
    /// raised any number of times between the start and stop events.
    /// </summary>
    public static void MCReceiveSoundWaveHit(Vector3 direction , float distance)
    {
        if (GameEventManager.OnMCReceiveSoundWaveHit != null)
            GameEventManager.OnMCReceiveSoundWaveHit(direction , distance);
    }

    public static event Action OnMCStopReceiveSoundWaveHit;
    public static void MCStopReceiveSoundWaveHit()
    {
        if (GameEventManager.OnMCStopReceiveSoundWaveHit != null)
            GameEventManager.OnMCStopReceiveSoundWaveHit();
    }


    public static event Action<AIPawn> OnEnemyDisable;
    public static void EnemyDisable(AIPawn pawn)
    {
        if (GameEventManager.OnEnemyDisable != null)
            GameEventManager.OnEnemyDisable(pawn);
    }

    public static event Action<ProxyDamageable> OnDamageableMCTargetEnable;
    /// <summary>
    /// Enable and disable use separate lists for the same ProxyDamageable type.
    /// </summary>
    public static void DamageableMCTargetEnable(ProxyDamageable damageable )
    {
        if (GameEventManager.OnDamageableMCTargetEnable != null)
            GameEventManager.OnDamageableMCTargetEnable(damageable);

    }
    public static event Action<ProxyDamageable> OnDamageableMCTargetDisable;
    public static void DamageableMCTargetDisable(ProxyDamageable damageable)
    {
        if (GameEventManager.OnDamageableMCTargetDisable != null)
            GameEventManager.OnDamageableMCTargetDisable(damageable);

    }

	public static event Action<AchievementEvent.EAchievementEvent> OnAchievementEvent;
	/// <summary>
	/// The achievement value is forwarded as given; this class keeps no record of which events were
	/// raised.
	/// </summary>
	public static void AchievementEvent(AchievementEvent.EAchievementEvent achievementEvent)
	{
		if ( GameEventManager.OnAchievementEvent != null )
			GameEventManager.OnAchievementEvent( achievementEvent );
	}

    public static event Action<string> OnWatchNewHowToVideo;
    /// <summary>
    /// The video string is forwarded without checks, so null or empty values reach handlers as
    /// passed.
    /// </summary>
    public static void WatchNewHowToVideo(string video)
    {
        if (GameEventManager.OnWatchNewHowToVideo != null)
            GameEventManager.OnWatchNewHowToVideo(video);
    }

    public static event Action<GameObject> OnDialogStart;
    /// <summary>
    /// The start event carries the target GameObject but the end carries none, so handlers tracking
    /// the target must remember it themselves.
    /// </summary>
    public static void DialogStart( GameObject target )
    {
        if (GameEventManager.OnDialogStart != null)
            GameEventManager.OnDialogStart(target );
    }

    public static event System.Action OnDialogEnd;
    public static void DialogEnd()
    {
        if (GameEventManager.OnDialogEnd != null)
            GameEventManager.OnDialogEnd();
    }

    public static event Action<int> OnPostLoad;
    /// <summary>
    /// step is forwarded as given; nothing here checks that steps arrive in order or only once.
    /// </summary>
    public static void PostLoad( int step )
    {
        if (GameEventManager.OnPostLoad != null)
            GameEventManager.OnPostLoad(step);
    }
    
    public static event Action<InputControlManager.EControlInputDeviceType> OnControlDeviceTypeChanged;
    /// <summary>
    /// The raise method's name begins with Input while its event does not; search for both when
    /// tracing.
    /// </summary>
    public static void InputControlDeviceTypeChanged(InputControlManager.EControlInputDeviceType newInputDeviceType)
    {
        if (GameEventManager.OnControlDeviceTypeChanged != null)
            GameEventManager.OnControlDeviceTypeChanged(newInputDeviceType);
    }

    public static event Action<UIMenuInputLayout.EInputType, string> OnUpdateUILayoutButtonText;
    /// <summary>
    /// The input type and new id string are forwarded unchanged; the state variant below uses a
    /// separate list.
    /// </summary>
    public static void UpdateUILayoutButtonText(UIMenuInputLayout.EInputType inputType, string newId)
    {
        if (GameEventManager.OnUpdateUILayoutButtonText != null)
            GameEventManager.OnUpdateUILayoutButtonText(inputType, newId);
    }

    public static event Action<UIMenuInputLayout.EInputType, UIMenuInputLayout.EInputState> OnUpdateUILayoutButtonState;
    public static void UpdateUILayoutButtonState(UIMenuInputLayout.EInputType inputType, UIMenuInputLayout.EInputState inputState )
    {
        if (GameEventManager.OnUpdateUILayoutButtonState != null)
            GameEventManager.OnUpdateUILayoutButtonState(inputType, inputState);
    }

    public static event Action<InControl.PlayerAction, bool> OnUpdatePlayerActionBinding;
    /// <summary>
    /// playSound is forwarded with the InControl action, leaving the choice of whether to play a
    /// sound to the handlers.
    /// </summary>
    public static void UpdatePlayerActionBinding(InControl.PlayerAction concernedAction, bool playSound)
    {
        if (GameEventManager.OnUpdatePlayerActionBinding != null)
            GameEventManager.OnUpdatePlayerActionBinding(concernedAction, playSound);
    }

    public static event GameEvent OnRequestDestroyAllSpecialProjectiles;
    /// <summary>
    /// Takes no arguments, so each handler decides which projectiles it destroys.
    /// </summary>
    public static void RequestDestroyAllSpecialProjectiles()
    {
        if (GameEventManager.OnRequestDestroyAllSpecialProjectiles != null)
            GameEventManager.OnRequestDestroyAllSpecialProjectiles();
    }
}
