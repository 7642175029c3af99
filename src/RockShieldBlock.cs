/*
 * Runs one destructible block of the boss's rock shield. It counts itself in the shared
 * RockShield.livingRockShieldBlocksAmount. It regrows to full after a hit-free interval set per
 * layer, and shrinks visually once it falls below two thirds of its maxHP. Hits from ownedByMC
 * projectiles spawn a reflected wave of the layer's pattern and deal tiered damage. Other bouncing
 * projectiles are reflected off the shield. The generic full-HP paths are overridden to do
 * nothing, so RockShieldFullRegen is the only way to heal it.
 */
using UnityEngine;

public class RockShieldBlock : DontDestroyOnKillDamageable {
  public Color idleInnerColor;
  public Color idleOuterColor;

  public Color hitInnerColor;
  public Color hitOuterColor;

  [Range(0, 2)]
  public int layer;

  private float _oldHP;

  public float _easyMaxHP = 3.0f;
  public float _hardMaxHP = 3.0f;

  private Renderer _renderer;

  private AIPawn _bossPawn;

  private Vector3 _originalScale;
  private Vector3 _originalColScale;

  private float _timer;

  private BoxCollider _collider;

  private bool _canRegen = true;

  private int currentHealthStepIndex;

  /// <summary>
  /// HP thresholds for shrinking, filled in Start from maxHP.
  /// </summary>
  private int[] healthSteps = new int[2];

  public override void Awake() {
    base.Awake();
    _renderer = GetComponent<Renderer>();
    _collider = GetComponent<BoxCollider>();

    _originalScale = transform.localScale;
    _originalColScale = _collider.size;
    OnHealthChanged += HandleOnHealthChanged;
    GameEventManager.OnBreakAllRockShieldBlocks += HandleOnBreakAllRockShieldBlocks;
    GameEventManager.OnGameReset += HandleOnGameReset;

    SetRendererColors(idleInnerColor, idleOuterColor);

    // The static count is shared by all blocks; death lowers it and revival in RockShieldFullRegen
    // raises it again.
    RockShield.livingRockShieldBlocksAmount++;

    InitHP();
  }

  private void InitHP()
  {
    // Difficulties other than Easy and Hard keep the maxHP already set.
    if (UnitySingleton<GameManager>.Instance.CurrentDifficulty == GameDifficulty.Easy)
    {
      maxHP = _easyMaxHP;
    }
    else if (UnitySingleton<GameManager>.Instance.CurrentDifficulty == GameDifficulty.Hard)
    {
      maxHP = _hardMaxHP;
    }
  }

  private void Start() {
    _bossPawn = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena);

    _oldHP = maxHP;
    _timer = 0;

    // Example: maxHP 10 gives (int)6.67 = 6 and 3; maxHP 3 gives 2 and 1.
    healthSteps[1] = (int)((maxHP / 3) * 2);
    healthSteps[0] = healthSteps[1] / 2;

    // The index starts at the last entry; because the shrink check needs it above zero, with two
    // entries the block shrinks at most once per life.
    currentHealthStepIndex = healthSteps.Length - 1;
  }

  public override void OnEnable() {
    base.OnEnable();

    GameEventManager.OnGameOverNotCCM += HandleOnGameOver;
  }

  public override void OnDisable() {
    base.OnDisable();

    GameEventManager.OnGameOverNotCCM -= HandleOnGameOver;
  }

  public override bool CanBeMCTarget() {
    return false;
  }

  private void Update() {
    if (hp < maxHP && _canRegen) {
      // _timer is reset on every hit and on death, so a full regen needs regenDuration seconds
      // without damage.
      if (_timer >= UnitySingleton<RockShield>.Instance.layerInfos[layer].regenDuration) {
        RockShieldFullRegen();
        _timer = 0;
      }
      _timer += Time.deltaTime;
    }
  }

  /// <summary>
  /// Empty overrides stop generic heal requests from restoring the block outside
  /// RockShieldFullRegen.
  /// </summary>
  public override void GiveFullHP() {}

  public override void OnRegenFullHP(float duration) {}

  public void RockShieldFullRegen() {
    if (!_canRegen) {
      return;
    }

    // A dead block coming back counts as living again.
    if (hp <= 0) {
      RockShield.livingRockShieldBlocksAmount++;
    }

    base.GiveFullHP();
    transform.localScale = _originalScale;
    _collider.size = _originalColScale;
    StopAllCoroutines();
    _oldHP = maxHP;

    _collider.enabled = true;
    _renderer.enabled = true;
    SetRendererColors(idleInnerColor, idleOuterColor);
    currentHealthStepIndex = healthSteps.Length - 1;
  }

  public override void OnDestroy() {
    base.OnDestroy();
    OnHealthChanged -= HandleOnHealthChanged;
    GameEventManager.OnBreakAllRockShieldBlocks -= HandleOnBreakAllRockShieldBlocks;
    GameEventManager.OnGameReset -= HandleOnGameReset;
  }

  private void HandleOnHealthChanged(float floatValue) {
    // At zero hp the block hides and stops colliding instead of being destroyed, so it can regrow
    // later.
    if (floatValue <= 0) {
      StopAllCoroutines();
      SetRendererColors(idleInnerColor, idleOuterColor);
      _renderer.enabled = false;
      _collider.enabled = false;
      _timer = 0;
      RockShield.livingRockShieldBlocksAmount--;
    } else if (floatValue < _oldHP) {
      // A hit restarts the short flash: the hit colours show and revert after 0.15 seconds.
      StopAllCoroutines();
      StartCoroutine(WaitAndTurnOffFeedback());
      SetRendererColors(hitInnerColor, hitOuterColor);
      if (currentHealthStepIndex > 0 && floatValue <= healthSteps[currentHealthStepIndex]) {
        currentHealthStepIndex--;
        var scale = transform.localScale;
        // Visual y and z shrink to 0.7. The collider size is divided by the same factor, so its
        // world size stays the same: size 1 at scale 1 becomes 1/0.7 ≈ 1.43 at scale 0.7.
        scale.y *= 0.7f;
        scale.z *= 0.7f;
        transform.localScale = scale;
        scale = _collider.size;
        scale.y = _originalColScale.y * (_originalScale.y / transform.localScale.y);
        scale.z = _originalColScale.z * (_originalScale.z / transform.localScale.z);
        _collider.size = scale;
      }
      _timer = 0;
    }

    _oldHP = floatValue;
  }

  private System.Collections.IEnumerator WaitAndTurnOffFeedback() {
    yield return Yielders.WaitForSeconds(0.15f);
    SetRendererColors(idleInnerColor, idleOuterColor);
  }

  private void HandleOnBreakAllRockShieldBlocks() {
    StopAllCoroutines();
    // Damage equal to the current hp drives the block to zero through the normal death path; then
    // regen is blocked until a game reset.
    ApplyDamageDirect(hp, null);
    _canRegen = false;
  }

  private void HandleOnGameReset() {
    InitHP();
    _canRegen = true;
    RockShieldFullRegen();
    _timer = 0;
  }

  private void HandleOnGameOver() {
    // On this game-over event a damaged block is healed at once instead of waiting for its timer.
    if (hp < maxHP && _canRegen) {
      RockShieldFullRegen();
      _timer = 0;
    }
  }

  private void SetRendererColors(Color innerColor, Color outerColor) {
    // With two or more materials, the first takes the inner colour and the second the outer; a
    // single material takes only the inner colour.
    if (_renderer.materials.Length > 1) {
      _renderer.materials[0].color = innerColor;
      _renderer.materials[1].color = outerColor;
    } else {
      _renderer.material.color = innerColor;
    }
  }

  public override EDamage ApplyDamage(ref HitResolution hitResolution) {
    Projectile projectile = hitResolution.instigatorGOO as Projectile;

    if (projectile != null) {
      if (projectile.ownedByMC) {
        Vector3 projOldVelocity = projectile.transform.forward * projectile.currentSpeed;
        // The block's -right axis is the reflecting surface normal; flattened projectiles use only
        // its horizontal part.
        Vector3 normal = -transform.right;
        if (projectile.flattened) {
          normal.y = 0;
          normal = normal.normalized;
        }
        // Mirror reflection v - 2(v·n)n: v = (0,0,-10) and n = (0,0,1) give (0,0,10).
        Vector3 projNewVelocity = -2 * Vector3.Dot(projOldVelocity, normal) * normal + projOldVelocity;

        ShootPatternHelper.PlayShootPatternAsSimpleProjectileWave(UnitySingleton<RockShield>.Instance.layerInfos[layer].pattern, projectile.transform.position, projNewVelocity.normalized, _bossPawn != null ? _bossPawn : null, Tweakables.instance.projectileSettings.bouncingProjectileStartingInvincibilityTime);

        EDamage hitDamage = hitResolution.hitProperties.hitDamage;
        float damage = UnitySingleton<RockShield>.Instance.lightBulletDamage;

        // The tiers are checked from Big down: Big or higher uses bigBulletDamage, Medium uses
        // mediumBulletDamage, anything lower uses lightBulletDamage.
        if (hitDamage >= EDamage.Big) {
          damage = UnitySingleton<RockShield>.Instance.bigBulletDamage;
        } else if(hitDamage >= EDamage.Medium) {
          damage = UnitySingleton<RockShield>.Instance.mediumBulletDamage;
        }

        ApplyDamageDirect(damage, hitResolution);
        // Damage is applied to the block directly, and the hit reports no damage to the caller.
        return EDamage.None;
      } else {
        if (projectile.canBounce) {
          // The normal points from the shield's centre out to the projectile.
          Vector3 normal = (projectile.transform.position - UnitySingleton<RockShield>.Instance.transform.position).normalized;

          // Only projectiles moving toward the centre or along the surface are reflected; those
          // already heading outward keep their course.
          if(Vector3.Dot(projectile.transform.forward, normal) <= 0) {
            Vector3 projOldVelocity = projectile.transform.forward * projectile.currentSpeed;

            if (projectile.flattened) {
              normal.y = 0;
              normal = normal.normalized;
            }

            Vector3 projNewVelocity = -2 * Vector3.Dot(projOldVelocity, normal) * normal + projOldVelocity;
            projectile.SetVelocity(projNewVelocity.normalized, projectile.currentSpeed);
            // A 0.3 second collision pause keeps the reflected projectile from hitting the shield
            // again at once.
            projectile.DisableProjectileCollision(0.3f);
          }
          return EDamage.None;
        }
        return EDamage.None;
      }
    }

    return EDamage.None;
  }
}
