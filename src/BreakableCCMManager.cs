/*
 * Keeps one trigger sphere whose hits carry the AutoDestroyWall property, which
 * BreakableWall.ApplyDamage turns into infinite damage, so any wall it touches breaks. The sphere
 * stays inactive until an event turns it on. In close combat mode it follows the boss, with a
 * radius of the close combat radius plus a buffer. When an in-game sequence starts outside close
 * combat, it sits on the free space cylinder for two physics steps, sized to the level's free
 * space radius. Init must run once before any of this; BreakableWall.Awake makes that call.
 */
using UnityEngine;

public class BreakableCCMManager : UnitySingleton<BreakableCCMManager> {
  private GameObject boss;
  private bool init = false;
  /// <summary>
  /// Extra radius added on top of both configured radii, so the sphere reaches a little beyond the
  /// combat or free space area.
  /// </summary>
  private static readonly float sphereRadiusBuffer = 3f;
  /// <summary>
  /// FixedUpdate steps left in the in-game sequence pulse; zero means the sphere follows the boss
  /// instead.
  /// </summary>
  private int activedByIngameSequenceUpdate = 0;
  private SphereCollider sphere;

  /// <summary>
  /// Mirrors the last close combat mode value; OnInGameSequenceStart reads it to avoid overriding
  /// the close combat radius.
  /// </summary>
  public bool _ccm = false;

  public override void Init() {
    // The guard makes repeated calls from every BreakableWall's Awake harmless; only the first
    // builds components and subscribes to events.
    if (!init) {
      base.Init();

      gameObject.layer = LayerMask.NameToLayer(NORRELIAStrings.layerProjectileMC);
      // Reuses an existing SphereCollider if there is one; if the collider is another type, the
      // cast gives null and a sphere is added.
      sphere = GetComponent<Collider>() as SphereCollider;
      if (sphere == null) {
        sphere = gameObject.AddComponent<SphereCollider>();
      }
      if (GetComponent<Rigidbody>() == null) {
        gameObject.AddComponent<Rigidbody>();
      }

      var projectileHitResolver = gameObject.GetComponent<HitResolver>();
      if (projectileHitResolver == null) {
        projectileHitResolver = gameObject.AddComponent<HitResolver>();
      }

      var projectileCollisionsHandler = gameObject.GetComponent<CollisionsHandler>();
      if (projectileCollisionsHandler == null) {
        gameObject.AddComponent<CollisionsHandler>();
      }

      // Trigger with no gravity: the rigidbody exists only so MovePosition and trigger contacts
      // work, and the sphere must not fall or push things.
      sphere.isTrigger = true;
      sphere.radius = Tweakables.instance.ccmSettings.closeCombatRadius + sphereRadiusBuffer;
      GetComponent<Rigidbody>().useGravity = false;
      projectileHitResolver.hitProperties = new HitProperties(HitProperties.EHitType.Any, EDamage.None, EImpulse.None, false, false, false, GrabSequenceId.None, HitProperties.ESpecialProperty.AutoDestroyWall);

      GameEventManager.OnCloseCombatModeChange += OnCloseCombatModeChange;
      GameEventManager.OnInGameSequenceStart += OnInGameSequenceStart;
      GameEventManager.OnChangeGameState += OnChangeGameState;
      GameEventManager.OnGameReset += OnGameReset;

      // Starts hidden; only the close combat and in-game sequence handlers turn it on.
      gameObject.SetActive(false);

      init = true;
    }
  }

  private void OnDestroy() {
    GameEventManager.OnCloseCombatModeChange -= OnCloseCombatModeChange;
    GameEventManager.OnInGameSequenceStart -= OnInGameSequenceStart;
    GameEventManager.OnChangeGameState -= OnChangeGameState;
    GameEventManager.OnGameReset -= OnGameReset;
  }

  private void OnEnable() {
    // The boss is cached here each time the sphere turns on; FixedUpdate then follows this
    // reference.
    boss = UnitySingleton<PawnManager>.Instance.GetBossGameObject(GameState.Arena);

    if (boss != null) {
      Collider[] bossColliders = boss.GetComponentsInChildren<Collider>();

      foreach (Collider col in bossColliders) {
        // Ignoring the boss and player colliders leaves walls as the only contacts that matter.
        Physics.IgnoreCollision((GetComponent<Collider>()), col);
      }
    }

    GameObject player = UnitySingleton<PawnManager>.Instance.GetPlayerGameObject(GameState.Arena);

    if (player != null)
    {
      Collider[] playerColliders = player.GetComponentsInChildren<Collider>();

      foreach (Collider col in playerColliders)
      {
        Physics.IgnoreCollision((GetComponent<Collider>()), col);
      }
    }
  }

  private void OnCloseCombatModeChange(bool boolValue) {
    sphere.radius = Tweakables.instance.ccmSettings.closeCombatRadius + sphereRadiusBuffer;
    // Clearing the pulse counter hands FixedUpdate straight to boss following.
    activedByIngameSequenceUpdate = 0;
    gameObject.SetActive(boolValue);
    _ccm = boolValue;
  }

  private void OnInGameSequenceStart(GameSequenceType sequenceType) {
    // In close combat the sphere is already active at the close combat radius, so the sequence
    // pulse would only shrink or move it.
    if (!_ccm) {
      sphere.radius = UnitySingleton<LevelSettingsManager>.Instance.currentLevelSettings.igsFreeSpaceRadius + sphereRadiusBuffer;
      gameObject.SetActive(true);
      // FixedUpdate counts this down: 2 moves it and leaves 1, then moves again and leaves 0,
      // which hides the sphere.
      activedByIngameSequenceUpdate = 2;
    }
  }

  private void OnGameReset() {
    activedByIngameSequenceUpdate = 0;
    // On levels flagged noArenaCombat the close combat flag survives a reset.
    if (!UnitySingleton<LevelSettingsManager>.Instance.currentLevelSettings.noArenaCombat) {
      _ccm = false;
    }
    gameObject.SetActive(false);
  }

  private void OnChangeGameState(GameState arg1, GameState arg2) {
    if (arg2 != GameState.Arena) {
      gameObject.SetActive(false);
    }
  }

  private void FixedUpdate() {
    // The pulse takes priority over boss following, so a sequence start does not have to wait for
    // the boss.
    if (activedByIngameSequenceUpdate > 0) {
      GetComponent<Rigidbody>().MovePosition(UnitySingleton<GrabManager>.Instance.freeSpaceCylinder.transform.position);
      activedByIngameSequenceUpdate--;

      if (activedByIngameSequenceUpdate == 0) {
        gameObject.SetActive(false);
      }
    } else if (boss != null) {
      GetComponent<Rigidbody>().MovePosition(boss.transform.position);
    }
  }
}
