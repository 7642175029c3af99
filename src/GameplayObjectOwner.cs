/*
 * Base component for gameplay objects: it relays sound play and stop requests to event listeners,
 * keeps per-ID callback tables for play, stop and float-update events, caches related components
 * found in Awake, and forwards the global game-reset notice to its own OnGameResetDM. Subclasses
 * shape the flow through virtual hooks: ShouldSubscribeToOnGameReset decides whether Awake
 * registers with the DelegateManager singleton and whether OnDestroy unregisters, and the empty
 * hit-resolution methods are filled in by derived types. The Subscribe and Unsubscribe methods
 * change the dictionaries that PlayEvent, StopEvent and UpdateEvent read.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameplayObjectOwner : MonoBehaviour
{
    public AkSwitchReference SurfaceHitType;
    public delegate void SoundEventHandler(SoundEvent soundEvent);
    public event SoundEventHandler OnPlaySound;
    public event SoundEventHandler OnStopSound;

    /// <summary>
    /// Kept as a field so OnDestroy can unsubscribe the very object Awake registered.
    /// </summary>
    private GameEventDelegateSubscriber _onGameResetDS = new GameEventDelegateSubscriber();
    /// <summary>
    /// When HandleOnGameReset triggers this manager, each subscriber runs its own Callback.
    /// </summary>
    public EmbeddedDelegateManager<GameEventDelegateSubscriber> OnGameResetDM = new EmbeddedDelegateManager<GameEventDelegateSubscriber>((subscriber) => { subscriber.Callback(); });
    /// <summary>
    /// Each value is a multicast delegate; removing the last callback for an ID leaves the key with
    /// a null value, which the dispatch methods check before calling.
    /// </summary>
    public Dictionary<int, System.Action> OnEventPlay = new Dictionary<int, System.Action>();
    public Dictionary<int, System.Action> OnEventStop = new Dictionary<int, System.Action>();
    public Dictionary<int, System.Action<float>> OnFloatChanged = new Dictionary<int, System.Action<float>>();
    public Dictionary<int, System.Action<int>> OnIntChanged = new Dictionary<int, System.Action<int>>();

    /// <summary>
    /// Play sound
    /// </summary>
    /// <param name="soundEvent"></param>
    public void PlaySound(SoundEvent soundEvent)
    {
        // Raising an event that has no handlers would throw a NullReferenceException, hence the
        // check.
        if (OnPlaySound != null)
            OnPlaySound(soundEvent);
    }
    /// <summary>
    /// Stop sound
    /// </summary>
    /// <param name="soundEvent"></param>
    public void StopSound(SoundEvent soundEvent)
    {
        if (OnStopSound != null)
            OnStopSound(soundEvent);
    }

    public GameState gameStateOwner { get; set; }

    public Damageable damageable { get; set; }

    public IDamageable damageableInterface { get; set; }

    public ImpulseReactable impulseReactable { get; set; }

    public IImpulseReactable impulseReactableInterface { get; set; }

    /// <summary>
    /// Set only in Awake from this as Pawn, so it is non-null exactly when this component is itself
    /// a Pawn.
    /// </summary>
    public Pawn pawn { get; private set; }

    public bool isPawn
    {
        get { return pawn != null; }
    }

    /// <summary>
    /// Override to return false to skip game-reset registration; Awake and OnDestroy both consult
    /// it, so it should give the same answer at both times.
    /// </summary>
    virtual protected bool ShouldSubscribeToOnGameReset()
    {
        return true;
    }

    virtual public void Awake()
    {
        gameStateOwner = Helper.GetGameState(gameObject);

        damageableInterface = Helper.FindComponent(this, typeof(IDamageable)) as IDamageable;
        // Holds the concrete Damageable only when the found IDamageable is one; otherwise it is
        // null while damageableInterface stays set.
        damageable = damageableInterface as Damageable;

        impulseReactableInterface = Helper.FindComponent(this, typeof(IImpulseReactable)) as IImpulseReactable;
        impulseReactable = impulseReactableInterface as ImpulseReactable;

        pawn = this as Pawn;

        // The callback is set even when no subscription follows, so the subscriber is always
        // ready.
        _onGameResetDS.Callback = HandleOnGameReset;

        if (ShouldSubscribeToOnGameReset())
            UnitySingleton<DelegateManager>.Instance.SubscribeOnGameReset(_onGameResetDS);
    }

    virtual public void OnEnable() {}

    virtual public void OnDisable() {}

    virtual public void OnDestroy()
    {
        // Checks IsAvailable so teardown does not reach for a DelegateManager that no longer
        // exists.
        if (ShouldSubscribeToOnGameReset() && UnitySingleton<DelegateManager>.IsAvailable())
        {
            UnitySingleton<DelegateManager>.Instance.UnsubscribeOnGameReset(_onGameResetDS);
        }
    }

    public void PlayEvent(int eventID)
    {
        System.Action action = null;
        // TryGetValue does a single lookup; an ID whose callbacks were all removed holds null and
        // is skipped.
        if (OnEventPlay.TryGetValue(eventID, out action) && action != null)
            action();
    }

    public void StopEvent(int eventID)
    {
        if (OnEventStop.ContainsKey(eventID))
        {
            System.Action action = OnEventStop[eventID];
            if (action != null)
                action();
        }

    }

    virtual protected void HandleOnGameReset()
    {
        OnGameResetDM.OnTrigger();
    }

    public void UpdateEvent(int eventID, float value)
    {
        if (OnFloatChanged.ContainsKey(eventID))
        {
            System.Action<float> action = OnFloatChanged[eventID];
            if (action != null)
                action(value);
        }
    }

    public void SubscribeToPlay(int eventID, System.Action callback)
    {
        // The first subscription adds the key; later ones combine into the same multicast
        // delegate, e.g. subscribing A then B to ID 5 makes PlayEvent(5) call A, then B.
        if (OnEventPlay.ContainsKey(eventID))
            OnEventPlay[eventID] += callback;
        else
            OnEventPlay.Add(eventID, callback);

    }

    public void UnsubscribeToPlay(int eventID, System.Action callback)
    {
        // Unknown IDs are ignored, and the key is kept even when its delegate becomes null.
        if (OnEventPlay.ContainsKey(eventID))
            OnEventPlay[eventID] -= callback;
    }
    public void SubscribeToStop(int eventID, System.Action callback)
    {
        if (OnEventStop.ContainsKey(eventID))
            OnEventStop[eventID] += callback;
        else
            OnEventStop.Add(eventID, callback);

    }
    public void UnsubscribeToStop(int eventID, System.Action callback)
    {
        if (OnEventStop.ContainsKey(eventID))
            OnEventStop[eventID] -= callback;

    }
    public void SubscribeToUpdate(int eventID, System.Action<float> callback)
    {
        if (OnFloatChanged.ContainsKey(eventID))
            OnFloatChanged[eventID] += callback;
        else
            OnFloatChanged.Add(eventID, callback);

    }
    public void UnsubscribeToUpdate(int eventID, System.Action<float> callback)
    {
        if (OnFloatChanged.ContainsKey(eventID))
            OnFloatChanged[eventID] -= callback;

    }

    virtual public void FillHitResolutionInstigatorInfo(ref HitResolution hitResolution) {}

    virtual public void FillHitResolutionTargetInfo(ref HitResolution hitResolution) {}

    virtual public void OnHitAsInstigator(HitResolution hitResolution) {}

    virtual public void OnHitAsTarget(HitResolution hitResolution) {}

    /// <summary>
    /// Defaults to this object's position; overrides may report another point as the hit origin.
    /// </summary>
    virtual public Vector3 GetHitResolutionHitOrigin()
    {
        return transform.position;
    }
}
