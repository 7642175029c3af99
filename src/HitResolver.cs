/*
 * Resolves a hit from this object against another object into a HitResolution and broadcasts the
 * result. Awake picks the owner transform and creates the resolution. Start caches the boss pawn
 * so that the boss's current move name can be recorded. ProcessGameObject resets and fills the
 * resolution, then applies damage and parry or invincibility feedback. An ignored hit stops there.
 * Otherwise, unless a grab will trigger, it resolves impulse and repulsion, then notifies OnHit,
 * both owners and the global Hit event, in that order.
 */
using UnityEngine;

public class HitResolver : MonoBehaviour {

    public HitProperties hitProperties;
    protected HitResolution hitResolution;

    private Transform _ownerTransform;
    private GameplayObjectOwner gameplayObjectOwner;

    /// <summary>
    /// Mutable statics, so a change to any of these impulse levels applies to every resolver.
    /// </summary>
    public static EImpulse StandardHit = EImpulse.Medium;
    public static EImpulse ChargedBulletHit = EImpulse.Medium;
    public static EImpulse MinChargedSwordHit = EImpulse.Light;
    public static EImpulse LastSwordComboHit = EImpulse.Light;
    public static EImpulse MidChargedSwordHit = EImpulse.Medium;
    public static EImpulse MaxChargedSwordHit = EImpulse.Big;
    public static EImpulse None;

    private AIPawn currentBossPawn;

    /// <summary>
    /// Raised with the filled resolution after damage and impulse handling, and before the owners'
    /// callbacks and the global Hit event.
    /// </summary>
    public event System.Action<HitResolution> OnHit;

    public virtual void Awake()
    {
        gameplayObjectOwner = Helper.GetGameplayObjectOwnerComponent(this.gameObject);
        // The gameplay object owner's transform is used when one exists, so impulse and repulsion
        // follow the owner's facing rather than this collider's.
        if ( gameplayObjectOwner )
        {
            _ownerTransform = gameplayObjectOwner.transform;
        }
        else
        {
            _ownerTransform = this.transform;
        }

        // Created once per resolver and reset at the start of every ProcessGameObject call.
        hitResolution = new HitResolution(hitProperties);

    } // end - Awake

    public virtual void Start() {
        // Looked up once for this object's game state; a boss that changes later is not picked up.
        currentBossPawn = UnitySingleton<PawnManager>.Instance.GetBossPawn( Helper.GetGameState(this.gameObject) );
    }

    public virtual void OnDestroy() {
    }

    public void Process(Collider other) {
        ProcessGameObject(other.gameObject);
    }

    public virtual void ProcessGameObject(GameObject other) {

        // Resetting first keeps the previous hit's values out of this one.
        hitResolution.Reset();

        hitResolution.instigatorGOO = gameplayObjectOwner;
        // The boss's move name is recorded only when the boss, its controller and a played move
        // all exist; otherwise the move is "UNKNOWN".
        if (currentBossPawn != null && currentBossPawn.aiPawnController != null && currentBossPawn.aiPawnController.currentPlayedMove != null) {
            hitResolution.instigatorMove = currentBossPawn.aiPawnController.currentPlayedMove.moveName;
        }
        else {
            hitResolution.instigatorMove = "UNKNOWN";
        }

        hitResolution.hitProperties = hitProperties;

        hitResolution.instigatorGo = this.gameObject;
        if ( hitResolution.instigatorGOO )
        {
            hitResolution.instigatorGOO.FillHitResolutionInstigatorInfo(ref hitResolution);
        }


        // During an in-game sequence, the move label becomes "IGS". This overrides the boss move
        // and anything the instigator fill wrote.
        hitResolution.isGameSequence = (UnitySingleton<GameManager>.Instance.gameSubState == GameSubState.InGameSequence ? true : false);
        if (hitResolution.isGameSequence) {
            hitResolution.instigatorMove = "IGS";
        }


        hitResolution.targetColliderGo = other;
        // When the target has no gameplay owner, the collider's own object is the target and no
        // target info is filled.
        hitResolution.targetGOO = Helper.GetGameplayObjectOwnerComponent(other);
        if ( hitResolution.targetGOO != null )
        {
            hitResolution.targetGo = hitResolution.targetGOO.gameObject;
            hitResolution.targetGOO.FillHitResolutionTargetInfo(ref hitResolution);
        }
        else
        {
            hitResolution.targetGo = other;
        }

        IDamageable damageable = null;
        if ( hitResolution.targetGOO )
        {
            damageable = hitResolution.targetGOO.damageableInterface;
        }
        // Damage applies only through an enabled damageable on the target's owner; otherwise
        // effectiveDamage keeps its reset value.
        if ( damageable != null && damageable.IsEnabled() )
        {
            hitResolution.effectiveDamage = damageable.ApplyDamage( ref hitResolution );
            if ( hitResolution.parried )
            {
                // Parry feedback requires a target pawn owner. The checks run in order: regen on
                // parry comes first, then the counter VFX when the target object is the pawn
                // itself and its state allows it, then invincibility, and otherwise a plain parry
                // success.
                if (hitResolution.targetPawnOwner)
                {
                    // We have parried a projectile: heal the protagonist!
                    if (hitProperties.regenOnParry)
                    {
                        GameEventManager.HealProjectilePickedup(hitResolution.targetGo, hitProperties);
                        // A parried bullet restores the pawn's projectile regen; any other hit
                        // type restores the sword regen value. Both go to the target's damageable.
                        if (hitResolution.hitProperties.type == HitProperties.EHitType.Bullet)
                        {
                            damageable.GiveHP(hitResolution.targetPawnOwner.parryProjectileHpRegen);
                        }
                        else
                        {
                            damageable.GiveHP(hitResolution.targetPawnOwner.parrySwordHpRegenValue);
                        }
                    }
                    //Feedback counter when the bomb is parried
                    else if (hitResolution.targetPawnOwner.gameObject == hitResolution.targetGo && hitResolution.targetPawnOwner.pawnStateController.currentState.ShouldPlayParryCounterVFX())
                    {
                        GameEventManager.ParrySuccessCounter(hitResolution.targetGo, hitResolution);
                    }
                    else if (hitResolution.targetPawnOwner.pawnController.FeedbackInvincibility()) // Invincibility : call ParryInvincible instead of ParrySuccess
                    {
                        GameEventManager.ParryInvincible(hitResolution.targetGo, hitResolution);
                    }
                    else
                    {
                        GameEventManager.ParrySuccess(hitResolution.targetGo, hitResolution);
                    }
                }
            }
            else {
                // A hit that is not parried still shows invincibility feedback, but only if it
                // carries positive damage.
                if (hitResolution.targetPawnOwner && hitResolution.targetPawnOwner.pawnController.FeedbackInvincibility() && hitResolution.hitProperties.hitDamage > 0) {
                    GameEventManager.ParryInvincible(hitResolution.targetGo, hitResolution);
                }
            }
        }

        // An ignored hit raises HitIgnore and skips the impulse step and every notification below.
        if ( hitResolution.ignore )
        {
            GameEventManager.HitIgnore(hitResolution);
            return;
        }

        if ( !hitResolution.WillTriggerGrab() )
        {
            IImpulseReactable impulseReactable = null;
            if ( hitResolution.targetGOO )
            {
                impulseReactable = hitResolution.targetGOO.impulseReactableInterface;
            }
            if ( impulseReactable != null )
            {
                // The target turns the hit into a repulsion level based on the owner's forward
                // direction; None means no push back.
                EImpulse repulsion = impulseReactable.ResolveImpulse( _ownerTransform.forward, hitProperties.hitImpulseForce, ref hitResolution );

                if ( repulsion != EImpulse.None )
                {
                    IImpulseReactable impulseReactableTarget = null;
                    if ( hitResolution.instigatorGOO )
                    {
                        impulseReactableTarget = hitResolution.instigatorGOO.impulseReactableInterface;
                    }
                    else {
                        // Without an instigator owner, the owner transform's children are searched
                        // for a reactable.
                        impulseReactableTarget = _ownerTransform.GetComponentInChildren(typeof(IImpulseReactable)) as IImpulseReactable;
                    }
                    if ( impulseReactableTarget != null )
                    {
                        // The repulsion pushes the instigator opposite its own forward direction,
                        // that is, backwards.
                        impulseReactableTarget.ApplyRepulsion( -_ownerTransform.forward, repulsion );
                    }
                }
            }
        }

        if ( OnHit != null )
        {
            OnHit(hitResolution);
        }
        if ( hitResolution.instigatorGOO )
        {
            hitResolution.instigatorGOO.OnHitAsInstigator(hitResolution);
        }
        if ( hitResolution.targetGOO )
        {
            hitResolution.targetGOO.OnHitAsTarget(hitResolution);
        }
        GameEventManager.Hit(hitResolution);

    } // end - ProcessGameObject
}
