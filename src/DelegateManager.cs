/*
 * Relays eleven GameEventManager events to per-event lists of subscriber objects whose flags defer
 * removal. Subscribing adds the object only if its Unsubscribed flag is set, then clears both
 * flags. Unsubscribing only sets WantToUnsubscribe; the object leaves its list the next time that
 * event fires, when the handler walks the list backwards, removing flagged entries and invoking
 * the rest. Init hooks the handlers and OnDestroy unhooks them, so Init must run before any event
 * is relayed.
 */
using System.Collections.Generic;

public class DelegateManager : UnitySingleton<DelegateManager>
{
    /// <summary>
    /// One list per relayed event. An entry stays in its list until a dispatch of that event finds
    /// it flagged, so a list can hold entries that are waiting for removal.
    /// </summary>
    private List<FloatDelegateSubscriber> _onFullRegenHPSubscribers = new List<FloatDelegateSubscriber>();
    private List<BoolDelegateSubscriber> _onCloseCombatModeChangeSubscribers = new List<BoolDelegateSubscriber>();
    private List<GameSequenceTypeDelegateSubscriber> _onInGameSequenceStartSubscribers = new List<GameSequenceTypeDelegateSubscriber>();
    private List<GameEventDelegateSubscriber> _onRequestDestroyAllSpecialProjectilesSubscribers = new List<GameEventDelegateSubscriber>();
    private List<GameEventDelegateSubscriber> _onGameResetSubscribers = new List<GameEventDelegateSubscriber>();
    private List<GameEventDelegateSubscriber> _onCloseAllPillarsSubscribers = new List<GameEventDelegateSubscriber>();
    private List<IntPawnDelegateSubscriber> _onInterruptShootPatternSubscribers = new List<IntPawnDelegateSubscriber>();
    private List<ProjectileBoolDelegateSubscriber> _onProjectileActivatedSubscribers = new List<ProjectileBoolDelegateSubscriber>();
    private List<GameEventDelegateSubscriber> _onPlayerWillSwordAttackSubscribers = new List<GameEventDelegateSubscriber>();
    private List<GameStateGameStateDelegateSubscriber> _onChangeGameStateSubscribers = new List<GameStateGameStateDelegateSubscriber>();
    private List<GameEventDelegateSubscriber> _onRemoveProjectileTrailsSubscribers = new List<GameEventDelegateSubscriber>();

    /// <summary>
    /// Attaches each private handler to its matching static event. Without this call, Subscribe
    /// still fills the lists, but no callback ever runs.
    /// </summary>
    public override void Init()
    {
        base.Init();

        GameEventManager.OnRegenFullHP += OnRegenFullHP;
        GameEventManager.OnCloseCombatModeChange += OnCloseCombatModeChange;
        GameEventManager.OnInGameSequenceStart += OnInGameSequenceStart;
        GameEventManager.OnRequestDestroyAllSpecialProjectiles += OnRequestDestroyAllSpecialProjectiles;
        GameEventManager.OnGameReset += OnGameReset;
        GameEventManager.OnCloseAllPillars += OnCloseAllPillars;
        GameEventManager.OnInterruptShootPattern += OnInterruptShootPattern;
        GameEventManager.OnProjectileActivated += OnProjectileActivated;
        GameEventManager.OnPlayerWillSwordAttack += OnPlayerWillSwordAttack;
        GameEventManager.OnChangeGameState += OnChangeGameState;
        GameEventManager.OnRemoveProjectileTrails += OnRemoveProjectileTrails;
    }

    /// <summary>
    /// Only a subscriber marked Unsubscribed is added, and a new DelegateSubscriber starts that
    /// way. Resubscribing one that is still in the list just cancels its pending removal, so it is
    /// not added again. Because the flags live on the subscriber, each subscriber object should
    /// serve one event list: a Subscribe call for a second event would find Unsubscribed false and
    /// add nothing.
    /// </summary>
    public void SubscribeOnRegenFullHP(FloatDelegateSubscriber subscriber)
    {
        if (subscriber.Unsubscribed)
        {
            _onFullRegenHPSubscribers.Add(subscriber);
        }

        // Clearing WantToUnsubscribe cancels an unsubscribe that no dispatch has processed yet.
        subscriber.Unsubscribed = false;
        subscriber.WantToUnsubscribe = false;
    }

    /// <summary>
    /// The subscriber stops receiving callbacks at once, because dispatch skips flagged entries,
    /// but it stays in the list until the next OnRegenFullHP dispatch removes it.
    /// </summary>
    public void UnsubscribeOnRegenFullHP(FloatDelegateSubscriber subscriber)
    {
        subscriber.WantToUnsubscribe = true;
    }

    private void OnRegenFullHP(float f)
    {
        // Walking from the end keeps RemoveAt(i) from shifting entries not yet visited. With [A,
        // B, C] and B flagged: C is called, B is removed, then A is called at index 0.
        for (int i = _onFullRegenHPSubscribers.Count - 1; i >= 0; --i)
        {
            FloatDelegateSubscriber subscriber = _onFullRegenHPSubscribers[i];

            if (subscriber.WantToUnsubscribe)
            {
                // Both flags are reset so that the same object can later be resubscribed and added
                // again.
                _onFullRegenHPSubscribers.RemoveAt(i);
                subscriber.WantToUnsubscribe = false;
                subscriber.Unsubscribed = true;
            }
            else
            {
                subscriber.Callback(f);
            }
        }
    }


    /// <summary>
    /// Follows the same add-once rule as SubscribeOnRegenFullHP, for the bool close-combat-mode
    /// event; two calls in a row add the subscriber once.
    /// </summary>
    public void SubscribeOnCloseCombatModeChange(BoolDelegateSubscriber subscriber)
    {
        if (subscriber.Unsubscribed)
        {
            _onCloseCombatModeChangeSubscribers.Add(subscriber);
        }

        subscriber.Unsubscribed = false;
        subscriber.WantToUnsubscribe = false;
    }

    public void UnsubscribeOnCloseCombatModeChange(BoolDelegateSubscriber subscriber)
    {
        subscriber.WantToUnsubscribe = true;
    }

    /// <summary>
    /// Every remaining subscriber receives the same bool, and flagged entries are dropped during
    /// this same pass.
    /// </summary>
    private void OnCloseCombatModeChange(bool b)
    {
        for (int i = _onCloseCombatModeChangeSubscribers.Count - 1; i >= 0; --i)
        {
            BoolDelegateSubscriber subscriber = _onCloseCombatModeChangeSubscribers[i];

            if (subscriber.WantToUnsubscribe)
            {
                _onCloseCombatModeChangeSubscribers.RemoveAt(i);
                subscriber.WantToUnsubscribe = false;
                subscriber.Unsubscribed = true;
            }
            else
            {
                subscriber.Callback(b);
            }
        }
    }

    public void SubscribeOnInGameSequenceStart(GameSequenceTypeDelegateSubscriber subscriber)
    {
        if (subscriber.Unsubscribed)
        {
            _onInGameSequenceStartSubscribers.Add(subscriber);
        }

        subscriber.Unsubscribed = false;
        subscriber.WantToUnsubscribe = false;
    }

    public void UnsubscribeOnInGameSequenceStart(GameSequenceTypeDelegateSubscriber subscriber)
    {
        subscriber.WantToUnsubscribe = true;
    }

    /// <summary>
    /// Callbacks run in reverse subscription order, so the most recently added subscriber is called
    /// first.
    /// </summary>
    private void OnInGameSequenceStart(GameSequenceType gst)
    {
        for (int i = _onInGameSequenceStartSubscribers.Count - 1; i >= 0; --i)
        {
            GameSequenceTypeDelegateSubscriber subscriber = _onInGameSequenceStartSubscribers[i];

            if (subscriber.WantToUnsubscribe)
            {
                _onInGameSequenceStartSubscribers.RemoveAt(i);
                subscriber.WantToUnsubscribe = false;
                subscriber.Unsubscribed = true;
            }
            else
            {
                subscriber.Callback(gst);
            }
        }
    }



    public void SubscribeOnRequestDestroyAllSpecialProjectiles(GameEventDelegateSubscriber subscriber)
    {
        if (subscriber.Unsubscribed)
        {
            _onRequestDestroyAllSpecialProjectilesSubscribers.Add(subscriber);
        }

        subscriber.Unsubscribed = false;
        subscriber.WantToUnsubscribe = false;
    }

    public void UnsubscribeOnRequestDestroyAllSpecialProjectiles(GameEventDelegateSubscriber subscriber)
    {
        subscriber.WantToUnsubscribe = true;
    }

    /// <summary>
    /// If a callback unsubscribes a subscriber added earlier (at a lower index), that one is
    /// removed later in this same loop instead of being called.
    /// </summary>
    private void OnRequestDestroyAllSpecialProjectiles()
    {
        for (int i = _onRequestDestroyAllSpecialProjectilesSubscribers.Count - 1; i >= 0; --i)
        {
            GameEventDelegateSubscriber subscriber = _onRequestDestroyAllSpecialProjectilesSubscribers[i];

            if (subscriber.WantToUnsubscribe)
            {
                _onRequestDestroyAllSpecialProjectilesSubscribers.RemoveAt(i);
                subscriber.WantToUnsubscribe = false;
                subscriber.Unsubscribed = true;
            }
            else
            {
                subscriber.Callback();
            }
        }
    }



    public void SubscribeOnGameReset(GameEventDelegateSubscriber subscriber)
    {
        if (subscriber.Unsubscribed)
        {
            _onGameResetSubscribers.Add(subscriber);
        }

        subscriber.Unsubscribed = false;
        subscriber.WantToUnsubscribe = false;
    }

    /// <summary>
    /// This only sets a flag. If OnGameReset does not fire again, the entry and its callback
    /// reference stay in the list.
    /// </summary>
    public void UnsubscribeOnGameReset(GameEventDelegateSubscriber subscriber)
    {
        subscriber.WantToUnsubscribe = true;
    }

    private void OnGameReset()
    {
        for (int i = _onGameResetSubscribers.Count - 1; i >= 0; --i)
        {
            GameEventDelegateSubscriber subscriber = _onGameResetSubscribers[i];

            if (subscriber.WantToUnsubscribe)
            {
                _onGameResetSubscribers.RemoveAt(i);
                subscriber.WantToUnsubscribe = false;
                subscriber.Unsubscribed = true;
            }
            else
            {
                subscriber.Callback();
            }
        }
    }


    public void SubscribeOnCloseAllPillars(GameEventDelegateSubscriber subscriber)
    {
        if (subscriber.Unsubscribed)
        {
            _onCloseAllPillarsSubscribers.Add(subscriber);
        }

        subscriber.Unsubscribed = false;
        subscriber.WantToUnsubscribe = false;
    }

    public void UnsubscribeOnCloseAllPillars(GameEventDelegateSubscriber subscriber)
    {
        subscriber.WantToUnsubscribe = true;
    }

    /// <summary>
    /// A subscriber added from inside one of these callbacks goes to the end, past the current
    /// index, so it is first called on the next dispatch.
    /// </summary>
    private void OnCloseAllPillars()
    {
        for (int i = _onCloseAllPillarsSubscribers.Count - 1; i >= 0; --i)
        {
            GameEventDelegateSubscriber subscriber = _onCloseAllPillarsSubscribers[i];

            if (subscriber.WantToUnsubscribe)
            {
                _onCloseAllPillarsSubscribers.RemoveAt(i);
                subscriber.WantToUnsubscribe = false;
                subscriber.Unsubscribed = true;
            }
            else
            {
                subscriber.Callback();
            }
        }
    }


    public void SubscribeOnInterruptShootPattern(IntPawnDelegateSubscriber subscriber)
    {
        if (subscriber.Unsubscribed)
        {
            _onInterruptShootPatternSubscribers.Add(subscriber);
        }

        subscriber.Unsubscribed = false;
        subscriber.WantToUnsubscribe = false;
    }

    public void UnsubscribeOnInterruptShootPattern(IntPawnDelegateSubscriber subscriber)
    {
        subscriber.WantToUnsubscribe = true;
    }

    /// <summary>
    /// The loop index is j because i is the int payload, which is forwarded with the Pawn to each
    /// callback.
    /// </summary>
    private void OnInterruptShootPattern(int i, Pawn p)
    {
        for (int j = _onInterruptShootPatternSubscribers.Count - 1; j >= 0; --j)
        {
            IntPawnDelegateSubscriber subscriber = _onInterruptShootPatternSubscribers[j];

            if (subscriber.WantToUnsubscribe)
            {
                _onInterruptShootPatternSubscribers.RemoveAt(j);
                subscriber.WantToUnsubscribe = false;
                subscriber.Unsubscribed = true;
            }
            else
            {
                subscriber.Callback(i,p);
            }
        }
    }



    public void SubscribeOnProjectileActivated(ProjectileBoolDelegateSubscriber subscriber)
    {
        if (subscriber.Unsubscribed)
        {
            _onProjectileActivatedSubscribers.Add(subscriber);
        }

        subscriber.Unsubscribed = false;
        subscriber.WantToUnsubscribe = false;
    }

    public void UnsubscribeOnProjectileActivated(ProjectileBoolDelegateSubscriber subscriber)
    {
        subscriber.WantToUnsubscribe = true;
    }

    /// <summary>
    /// Forwards the projectile and its bool unchanged to each subscriber that is not flagged for
    /// removal.
    /// </summary>
    private void OnProjectileActivated(Projectile p, bool b)
    {
        for (int i = _onProjectileActivatedSubscribers.Count - 1; i >= 0; --i)
        {
            ProjectileBoolDelegateSubscriber subscriber = _onProjectileActivatedSubscribers[i];

            if (subscriber.WantToUnsubscribe)
            {
                _onProjectileActivatedSubscribers.RemoveAt(i);
                subscriber.WantToUnsubscribe = false;
                subscriber.Unsubscribed = true;
            }
            else
            {
                subscriber.Callback(p,b);
            }
        }
    }


    public void SubscribeOnPlayerWillSwordAttack(GameEventDelegateSubscriber subscriber)
    {
        if (subscriber.Unsubscribed)
        {
            _onPlayerWillSwordAttackSubscribers.Add(subscriber);
        }

        subscriber.Unsubscribed = false;
        subscriber.WantToUnsubscribe = false;
    }

    public void UnsubscribeOnPlayerWillSwordAttack(GameEventDelegateSubscriber subscriber)
    {
        subscriber.WantToUnsubscribe = true;
    }

    /// <summary>
    /// With an empty list the loop body does not run, so firing the event does nothing here.
    /// </summary>
    private void OnPlayerWillSwordAttack()
    {
        for (int i = _onPlayerWillSwordAttackSubscribers.Count - 1; i >= 0; --i)
        {
            GameEventDelegateSubscriber subscriber = _onPlayerWillSwordAttackSubscribers[i];

            if (subscriber.WantToUnsubscribe)
            {
                _onPlayerWillSwordAttackSubscribers.RemoveAt(i);
                subscriber.WantToUnsubscribe = false;
                subscriber.Unsubscribed = true;
            }
            else
            {
                subscriber.Callback();
            }
        }
    }


    public void SubscribeOnChangeGameState(GameStateGameStateDelegateSubscriber subscriber)
    {
        if (subscriber.Unsubscribed)
        {
            _onChangeGameStateSubscribers.Add(subscriber);
        }

        subscriber.Unsubscribed = false;
        subscriber.WantToUnsubscribe = false;
    }

    public void UnsubscribeOnChangeGameState(GameStateGameStateDelegateSubscriber subscriber)
    {
        subscriber.WantToUnsubscribe = true;
    }

    /// <summary>
    /// Both GameState arguments are passed through in the order GameEventManager supplied them.
    /// </summary>
    private void OnChangeGameState(GameState gs1, GameState gs2)
    {
        for (int i = _onChangeGameStateSubscribers.Count - 1; i >= 0; --i)
        {
            GameStateGameStateDelegateSubscriber subscriber = _onChangeGameStateSubscribers[i];

            if (subscriber.WantToUnsubscribe)
            {
                _onChangeGameStateSubscribers.RemoveAt(i);
                subscriber.WantToUnsubscribe = false;
                subscriber.Unsubscribed = true;
            }
            else
            {
                subscriber.Callback(gs1,gs2);
            }
        }
    }

    /// <summary>
    /// A subscriber that is flagged but not yet removed is reactivated in place rather than added a
    /// second time.
    /// </summary>
    public void SubscribeOnRemoveProjectileTrails(GameEventDelegateSubscriber subscriber)
    {
        if (subscriber.Unsubscribed)
        {
            _onRemoveProjectileTrailsSubscribers.Add(subscriber);
        }

        subscriber.Unsubscribed = false;
        subscriber.WantToUnsubscribe = false;
    }

    public void UnsubscribeOnRemoveProjectileTrails(GameEventDelegateSubscriber subscriber)
    {
        subscriber.WantToUnsubscribe = true;
    }

    private void OnRemoveProjectileTrails()
    {
        for (int i = _onRemoveProjectileTrailsSubscribers.Count - 1; i >= 0; --i)
        {
            GameEventDelegateSubscriber subscriber = _onRemoveProjectileTrailsSubscribers[i];

            if (subscriber.WantToUnsubscribe)
            {
                _onRemoveProjectileTrailsSubscribers.RemoveAt(i);
                subscriber.WantToUnsubscribe = false;
                subscriber.Unsubscribed = true;
            }
            else
            {
                subscriber.Callback();
            }
        }
    }
    
    /// <summary>
    /// Detaches the handlers hooked in Init so the static events stop referencing this destroyed
    /// instance; the subscriber lists are left unchanged.
    /// </summary>
    private void OnDestroy()
    {
        GameEventManager.OnRegenFullHP -= OnRegenFullHP;
        GameEventManager.OnCloseCombatModeChange -= OnCloseCombatModeChange;
        GameEventManager.OnInGameSequenceStart -= OnInGameSequenceStart;
        GameEventManager.OnRequestDestroyAllSpecialProjectiles -= OnRequestDestroyAllSpecialProjectiles;
        GameEventManager.OnGameReset -= OnGameReset;
        GameEventManager.OnCloseAllPillars -= OnCloseAllPillars;
        GameEventManager.OnInterruptShootPattern -= OnInterruptShootPattern;
        GameEventManager.OnProjectileActivated -= OnProjectileActivated;
        GameEventManager.OnPlayerWillSwordAttack -= OnPlayerWillSwordAttack;
        GameEventManager.OnChangeGameState -= OnChangeGameState;
        GameEventManager.OnRemoveProjectileTrails -= OnRemoveProjectileTrails;
    }
}
