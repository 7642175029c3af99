/*
 * Base for pooled special shots: Awake snapshots the hit resolver's default hit properties and
 * binds handlers to reusable subscriber objects. PoolableReset subscribes them to global events,
 * Init copies settings and the owner, Trigger plays the shot event, and Desactivate stops that
 * event and unsubscribes. A close combat change, a full HP regen, or a request to clear special
 * projectiles leads to Desactivate. A boss weakening or a game sequence does too when its flag is
 * set. Subclasses extend Desactivate to hide the object, and an object counts as free for the pool
 * while inactive.
 */
using UnityEngine;

public abstract class SpecialShoot : GameplayObjectOwner, IPoolable
{
    public bool drawGizmos = false;
    public bool disableForGameSequences = true;
    public bool disableWhenBossIsWeakened = false;
    public GameplayObjectOwner owner = null;

    protected HitResolver hitResolver = null;
    protected HitProperties defaultHitProperties = null;

    [HideInInspector]
    public bool triggerProjectileShootEvent = true;
    /// <summary>
    /// Set by Trigger, so Desactivate stops the shot event only if it was started, and only once.
    /// </summary>
    private bool _triggerEventNeedStop = false;

    /// <summary>
    /// Subscriber objects are built once and reused across pool cycles, so subscribe and
    /// unsubscribe refer to the same instance.
    /// </summary>
    private FloatDelegateSubscriber _onFullRegenHPSubscriberDS = new FloatDelegateSubscriber();
    private BoolDelegateSubscriber _onCloseCombatModeChangeDS = new BoolDelegateSubscriber();
    private GameSequenceTypeDelegateSubscriber _onInGameSequenceStartDS = new GameSequenceTypeDelegateSubscriber();
    private GameEventDelegateSubscriber _onRequestDestroyAllSpecialProjectilesDS = new GameEventDelegateSubscriber();
    private GameEventDelegateSubscriber _onWeakenedDS = new GameEventDelegateSubscriber();

    public abstract void OnGameReset();

    public override void Awake()
    {
        base.Awake();

        // The default properties are a copy, so later SetHitProperties calls on the resolver can
        // be undone by ResetHitProperties.
        hitResolver = Helper.FindComponent(this, typeof(HitResolver), true) as HitResolver;

        if (hitResolver != null)
        {
            defaultHitProperties = new HitProperties(hitResolver.hitProperties);
        }
        else
        {
            Debug.LogWarning("Can't find HitResolver component on " + name + ". Can't load default Hit Properties values");
            // The fallback keeps defaultHitProperties non-null, so its type can still be read
            // later.
            defaultHitProperties = new HitProperties();
        }

        _onFullRegenHPSubscriberDS.Callback = new GameEventManager.FloatEvent(OnRegenFullHP);
        _onCloseCombatModeChangeDS.Callback = new GameEventManager.BoolEvent(OnCloseCombatModeChange);
        _onInGameSequenceStartDS.Callback = new System.Action<GameSequenceType>(OnInGameSequenceStart);
        _onRequestDestroyAllSpecialProjectilesDS.Callback = new GameEventManager.GameEvent(OnRequestDestroyAllSpecialProjectiles);
        _onWeakenedDS.Callback = new GameEventManager.GameEvent(OnBossEnterWeakState);
    }

    /// <summary>
    /// Called when taken from the pool; pairs with Desactivate, which removes these same
    /// subscriptions.
    /// </summary>
    public virtual void PoolableReset()
    {
        DelegateManager delegateManager = DelegateManager.Instance;
        delegateManager.SubscribeOnCloseCombatModeChange(_onCloseCombatModeChangeDS);
        delegateManager.SubscribeOnRegenFullHP(_onFullRegenHPSubscriberDS);
        delegateManager.SubscribeOnInGameSequenceStart(_onInGameSequenceStartDS);
        delegateManager.SubscribeOnRequestDestroyAllSpecialProjectiles(_onRequestDestroyAllSpecialProjectilesDS);
    }

    public virtual void Desactivate()
    {
        if (triggerProjectileShootEvent && _triggerEventNeedStop)
        {
            StopEvent(EventHash.Projectile.SimpleShot);
            _triggerEventNeedStop = false;
        }

        // The manager may be gone during teardown, in which case unsubscribing is skipped.
        if (DelegateManager.IsAvailable())
        {
            DelegateManager delegateManager = DelegateManager.Instance;
            delegateManager.UnsubscribeOnCloseCombatModeChange(_onCloseCombatModeChangeDS);
            delegateManager.UnsubscribeOnRegenFullHP(_onFullRegenHPSubscriberDS);
            delegateManager.UnsubscribeOnInGameSequenceStart(_onInGameSequenceStartDS);
            delegateManager.UnsubscribeOnRequestDestroyAllSpecialProjectiles(_onRequestDestroyAllSpecialProjectilesDS);
        }

        // Matches the subscription made in Init and expects an arena boss pawn to exist.
        if (disableWhenBossIsWeakened)
        {
            PawnManager.Instance.GetBossPawn(GameState.Arena).aiPawnController.OnWeakenedDM.Unsubscribe(_onWeakenedDS);
        }
    }

    public override void OnDestroy()
    {
        if (DelegateManager.IsAvailable())
        {
            DelegateManager delegateManager = DelegateManager.Instance;
            delegateManager.UnsubscribeOnCloseCombatModeChange(_onCloseCombatModeChangeDS);
            delegateManager.UnsubscribeOnRegenFullHP(_onFullRegenHPSubscriberDS);
            delegateManager.UnsubscribeOnInGameSequenceStart(_onInGameSequenceStartDS);
            delegateManager.UnsubscribeOnRequestDestroyAllSpecialProjectiles(_onRequestDestroyAllSpecialProjectilesDS);
        }
        base.OnDestroy();
    }

    #region IPoolable

    /// <summary>
    /// Pool rule: inactive means free, so a subclass returns itself to the pool by deactivating its
    /// GameObject.
    /// </summary>
    public bool readyToUse { get { return !gameObject.activeSelf; } }

    #endregion

    /// <summary>
    /// Copies the data flags before the shared Init, which reads disableWhenBossIsWeakened to
    /// decide on the boss subscription.
    /// </summary>
    public virtual void Init(SpecialShootInfo data, GameplayObjectOwner owner)
    {
        drawGizmos = data.drawGizmos;
        disableForGameSequences = data.disableForGameSequences;
        disableWhenBossIsWeakened = data.disableWhenBossIsWeakened;
        Init(owner);
    }

    protected void Init(GameplayObjectOwner owner)
    {
        if (disableWhenBossIsWeakened)
        {
            PawnManager.Instance.GetBossPawn(GameState.Arena).aiPawnController.OnWeakenedDM.Subscribe(_onWeakenedDS);
        }
        this.owner = owner;
    }

    private void OnRequestDestroyAllSpecialProjectiles()
    {
        Desactivate();
    }

    protected virtual void OnCloseCombatModeChange(bool boolValue)
    {
        Desactivate();
    }

    protected virtual void OnRegenFullHP(float floatValue)
    {
        Desactivate();
    }

    /// <summary>
    /// Game sequences end the shot only when disableForGameSequences is set; the other events end
    /// it whenever they fire.
    /// </summary>
    protected virtual void OnInGameSequenceStart(GameSequenceType obj)
    {
        if (disableForGameSequences)
        {
            Desactivate();
        }
    }

    protected virtual void OnBossEnterWeakState()
    {
        Desactivate();
    }

    /// <summary>
    /// Takes every field from hp except type, which stays the default type.
    /// </summary>
    public void SetHitProperties(HitProperties hp)
    {
        hitResolver.hitProperties = new HitProperties(hp);
        hitResolver.hitProperties.type = defaultHitProperties.type;
    }

    public void ResetHitProperties()
    {
        if (hitResolver != null)
        {
            hitResolver.hitProperties = new HitProperties(defaultHitProperties);
        }
    }

    /// <summary>
    /// Marks the event as started, so the next Desactivate stops it.
    /// </summary>
    public virtual void Trigger()
    {
        if(triggerProjectileShootEvent)
        {
            PlayEvent(EventHash.Projectile.SimpleShot);
            _triggerEventNeedStop = true;
        }
    }
}
