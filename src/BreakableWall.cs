/*
 * Runs a wall that can be broken and regrows on a timer. Breaking disables the module colliders,
 * shows fragments, opens off-mesh links and fires OnBreakDM. A coroutine then waits `delay`, waits
 * out any in-game sequence, adds an optional random delay, fires OnRegeneratingDM, waits
 * timeToRegenerate, fires OnRegenerateDM and calls ResetWall. Close combat mode blocks regrowth
 * and cancels any pending timers. `_skipDelay` records that regrowth was due, so a later restart
 * skips the first wait. BreakableWallAspect and BreakableWallFragment listen to the three delegate
 * managers.
 */
using UnityEngine;

public class BreakableWall : DontDestroyOnKillDamageable {
  public GameObject module;
  public GameObject moduleFrag;

  /// <summary>
  /// Upper bound of a uniform random extra wait before regrowth starts; zero turns it off.
  /// </summary>
  public float maxRandomDelayBeforeRegen = 0f;
  /// <summary>
  /// Seconds from breaking to the start of regeneration; timeToRegenerate is the length of the
  /// regrowth phase, which listeners also use for their tweens.
  /// </summary>
  public float delay;
  public float timeToRegenerate;

  public bool _useFragment = false;

  /// <summary>
  /// Subscribers are stored objects whose Callback is called on trigger, so listeners can subscribe
  /// and unsubscribe the same instance.
  /// </summary>
  public EmbeddedDelegateManager<GameEventDelegateSubscriber> OnBreakDM = new EmbeddedDelegateManager<GameEventDelegateSubscriber>(subscriber => subscriber.Callback());
  public EmbeddedDelegateManager<GameEventDelegateSubscriber> OnRegeneratingDM = new EmbeddedDelegateManager<GameEventDelegateSubscriber>(subscriber => subscriber.Callback());
  public EmbeddedDelegateManager<GameEventDelegateSubscriber> OnRegenerateDM = new EmbeddedDelegateManager<GameEventDelegateSubscriber>(subscriber => subscriber.Callback());

  private Collider[] _colliders;
  /// <summary>
  /// True only between OnRegeneratingDM and OnRegenerateDM; an in-game sequence uses it to
  /// interrupt visible regrowth.
  /// </summary>
  private bool _regenerating = false;
  /// <summary>
  /// False while close combat mode is on; broken walls then stay broken.
  /// </summary>
  private bool _canRegen = true;
  /// <summary>
  /// Set once regeneration has started or was blocked; it makes the next restart go straight to
  /// RegenerateCoroutine without `delay`. ResetWall clears it.
  /// </summary>
  private bool _skipDelay = false;

  private Coroutine breakCoroutine;
  private Coroutine regenerateCoroutine;
  private NavMeshObstacle[] _obstacles;
  private OffMeshLink[] _offMeshLinks;

  public override void Awake() {
    base.Awake();
    _offMeshLinks = GetComponentsInChildren<OffMeshLink>();
    if (module != null)
      _colliders = module.GetComponentsInChildren<Collider>();
    // Makes sure the shared wall-breaking sphere exists and is set up before any wall events fire.
    UnitySingleton<BreakableCCMManager>.Instance.Init();
    GameEventManager.OnChangeGameState += OnChangeGameState;
    GameEventManager.OnRequestDestroyAllWalls += BreakTheWall;
    GameEventManager.OnCloseCombatModeChange += OnCloseCombatModeChange;
    GameEventManager.OnChangeGameSubState += OnChangeGameSubState;
  }

  public override void OnEnable() {
    // Enabling or disabling always returns the wall to full health with its timers cancelled.
    ResetWall();
    base.OnEnable();
  }

  public override void OnDisable() {
    ResetWall();
    base.OnDisable();
  }

	public override void OnDestroy() {
    GameEventManager.OnRequestDestroyAllWalls -= BreakTheWall;
    GameEventManager.OnCloseCombatModeChange -= OnCloseCombatModeChange;
    GameEventManager.OnChangeGameState -= OnChangeGameState;
    GameEventManager.OnChangeGameSubState -= OnChangeGameSubState;
    base.OnDestroy();
	}

  public override bool CanBeMCTarget() {
    return false;
  }

  private void OnCloseCombatModeChange(bool boolValue) {
    if (!enabled) { return; }

    // When close combat mode turns on, a wall in mid-regrowth is stopped, and OnBreakDM fires
    // again so listeners return to the broken state.
    _canRegen = !boolValue;

    if (boolValue) {
      if (breakCoroutine != null) {
        StopCoroutine(breakCoroutine);
        breakCoroutine = null;
      }

      if (regenerateCoroutine != null) {
        StopCoroutine(regenerateCoroutine);
        OnBreakDM.OnTrigger();
        regenerateCoroutine = null;
        _regenerating = false;
      }
    } else if (hp == 0) {
      if (!_skipDelay) {
        breakCoroutine = StartCoroutine(WaitToRegenerate());
      } else {
        regenerateCoroutine = StartCoroutine(RegenerateCoroutine());
      }
    }
  }

  private void OnChangeGameSubState(GameSubState state) {
    if (!enabled) { return; }

    if (state == GameSubState.InGameSequence) {
      // An in-game sequence that starts during visible regrowth re-breaks the wall; BreakTheWall
      // then schedules a fresh regeneration.
      if (regenerateCoroutine != null && _regenerating) {
        StopCoroutine(regenerateCoroutine);
        regenerateCoroutine = null;
        _regenerating = false;
        BreakTheWall();
      }
    }
  }

  public override EDamage ApplyDamage(ref HitResolution hitResolution)
  {
    if ((hitResolution.hitProperties.specialProperty & HitProperties.ESpecialProperty.AutoDestroyWall) != 0) {
      // Hits flagged AutoDestroyWall skip normal resolution: infinite damage drives hp to zero and
      // reports maximum damage.
      hitResolution.effectiveDamage = EDamage.Max;
      ApplyDamageDirect(float.PositiveInfinity, hitResolution);
      return hitResolution.effectiveDamage;
    }

    return base.ApplyDamage(ref hitResolution);
  }

  public override void ApplyDamageDirect(float damage, HitResolution hitResolution)
  {
    float oldHP = hp;
    base.ApplyDamageDirect(damage, hitResolution);
    // Breaks only on the crossing from positive to non-positive hp, so more hits on a broken wall
    // do not restart its timers.
    if(oldHP > 0 && hp <= 0) {
      BreakTheWall();
    }
  }

  private void BreakTheWall() {
    if (!enabled) { return; }

    // hp is forced to exactly 0 because the regrowth checks elsewhere test hp == 0.
    hp = 0;
    _regenerating = false;
    if (_colliders != null) {
      for (int i = 0; i < _colliders.Length; i++) {
        _colliders[i].enabled = false;
      }
    }
    if (_useFragment) {
      moduleFrag.SetActive(true);
    }
    // Activated links let navigation cross the gap the broken wall leaves.
    for (int i = 0; i < _offMeshLinks.Length; i++) {
      _offMeshLinks[i].activated = true;
    }
    OnBreakDM.OnTrigger();

    // Both coroutines are cleared before rescheduling, so at most one regeneration chain runs per
    // wall.
    if (breakCoroutine != null) {
      StopCoroutine(breakCoroutine);
      breakCoroutine = null;
    }
    if (regenerateCoroutine != null) {
      StopCoroutine(regenerateCoroutine);
      regenerateCoroutine = null;
    }
    if (_canRegen) {
      breakCoroutine = StartCoroutine(WaitToRegenerate());
    }
  }

  private System.Collections.IEnumerator WaitToRegenerate() {
    // After `delay`, control passes to the regrowth coroutine, and the break handle is cleared.
    yield return Yielders.WaitForSeconds(delay);
    regenerateCoroutine = StartCoroutine(RegenerateCoroutine());
    breakCoroutine = null;
  }

  private System.Collections.IEnumerator RegenerateCoroutine() {
    // Marked first, so an interruption by close combat mode resumes without `delay` again.
    _skipDelay = true;
    // Regrowth is held back for as long as the game is in the in-game sequence substate, checked
    // each end of frame.
    while (UnitySingleton<GameManager>.Instance.isInIngameSequenceSubstate) {
      yield return Yielders.EndOfFrame;
    }

    _regenerating = true;

    if (maxRandomDelayBeforeRegen > 0) {
      yield return new WaitForSeconds(Random.Range(0, maxRandomDelayBeforeRegen));
    }

    OnRegeneratingDM.OnTrigger();
    yield return Yielders.WaitForSeconds(timeToRegenerate);

    _regenerating = false;
    OnRegenerateDM.OnTrigger();
    // ResetWall also stops regenerateCoroutine, which is this coroutine, so the handle is cleared
    // after it.
    ResetWall();
    regenerateCoroutine = null;
  }


  private void OnChangeGameState(GameState previous, GameState next) {
    if (!enabled) { return; }

    // Acts only on broken walls that are not already regrowing; it then regrows at once when
    // allowed or when leaving the Arena, and otherwise remembers to skip the delay later.
    if (hp == 0 && regenerateCoroutine == null) {
      if (_canRegen || next != GameState.Arena) {
        if (breakCoroutine != null) {
          StopCoroutine(breakCoroutine);
          breakCoroutine = null;
        }
        regenerateCoroutine = StartCoroutine(RegenerateCoroutine());
      } else {
        _skipDelay = true;
      }
    }
  }

  protected override void OnGameReset() {
    ResetWall();
    base.OnGameReset();
  }

  public override void OnRegenFullHP(float duration) {
    // A broken wall answers a full-HP request by regrowing through the normal coroutine rather
    // than by taking hp directly; intact walls use the base behaviour.
    if (hp == 0) {
      if (regenerateCoroutine == null) {
        if (_canRegen) {
          if (breakCoroutine != null) {
            StopCoroutine(breakCoroutine);
            breakCoroutine = null;
          }
          regenerateCoroutine = StartCoroutine(RegenerateCoroutine());
        } else {
          _skipDelay = true;
        }
      }
    } else {
      base.OnRegenFullHP(duration);
    }
  }

  /// <summary>
  /// Restores the intact state and cancels all pending regeneration; it runs on enable, disable,
  /// game reset and at the end of regrowth.
  /// </summary>
  private void ResetWall() {
    _skipDelay = false;
    if (_colliders != null) {
      for (int i = 0; i < _colliders.Length; i++) {
        _colliders[i].enabled = true;
      }
    }
    if (moduleFrag != null) {
      moduleFrag.SetActive(false);
    }
    for (int i = 0; i < _offMeshLinks.Length; i++) {
      _offMeshLinks[i].activated = false;
    }
    GiveFullHP();

    if (breakCoroutine != null) {
      StopCoroutine(breakCoroutine);
      breakCoroutine = null;
    }
    if (regenerateCoroutine != null) {
      StopCoroutine(regenerateCoroutine);
      regenerateCoroutine = null;
    }
  }
}
