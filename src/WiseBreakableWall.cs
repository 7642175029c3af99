/*
 * A BreakableWall that, when a player's shot hits its parent object, raises OnHitAction and, while
 * open and off cooldown, fires a projectile wave back along the shot on behalf of the arena boss.
 * Openness follows an ancestor PillarGPE's Opened and Closed events, or is always true without
 * one. Damage is accepted only from players, lasers or player-owned projectiles, and its amount
 * comes from RockShield's per-size values chosen by the hit's damage size.
 */
using UnityEngine;

public class WiseBreakableWall : BreakableWall
{
    [ShootPatternInfo]
    public ShootPatternInfo spi;
    public float fireCoolDown = 1f;
    /// <summary>
    /// Counts down in Update; canFire turns back on when it reaches zero.
    /// </summary>
    private float fireCoolDownTimer;
    private bool canFire = true;
    public event System.Action OnHitAction;
    [Header("Damages dealt")]
    public float lightDamage = 1f;
    public float mediumDamage = 2f;
    public float bigDamage = 5f;

    private PillarGPE pillarGPE;
    private bool isOpen;

    public override void Awake()
    {
        base.Awake();

        // Find parent pillar
        pillarGPE = GetComponentInParent<PillarGPE>();
        if (pillarGPE)
        {
            // Listen open/close
            pillarGPE.Opened += OnOpened;
            pillarGPE.Closed += OnClosed;
        }
        else
        {
            // With a parent pillar, isOpen stays false until that pillar raises Opened.
            isOpen = true;
        }
    }

    public override void OnDestroy()
    {
        if (pillarGPE)
        {
            // Stop listening open/close
            pillarGPE.Opened -= OnOpened;
            pillarGPE.Closed -= OnClosed;
        }

        base.OnDestroy();
    }

    public override void OnEnable()
    {
        base.OnEnable();
        GameEventManager.OnHit += OnHit;
        // Re-enabling clears the cooldown so the wall can fire right away.
        canFire = true;
        fireCoolDownTimer = 0;
    }

    public override void OnDisable()
    {
        base.OnDisable();

        GameEventManager.OnHit -= OnHit;
    }

    public override bool CanBeMCTarget()
    {
        return true;
    }

    private void OnOpened()
    {
        isOpen = true;
    }

    private void OnClosed()
    {
        isOpen = false;
    }

    void Update()
    {
        // E.g. a cooldown of 1 with 0.3 s frames goes 0.7, 0.4, 0.1, then below zero, so firing is
        // allowed again on the fourth frame.
        if (fireCoolDownTimer > 0)
        {
            fireCoolDownTimer -= Time.deltaTime;
            if (fireCoolDownTimer <= 0)
            {
                canFire = true;
                fireCoolDownTimer = 0;
            }
        }
    }

    // When a pawn hit this wall
    private void OnHit(HitResolution hitResolution)
    {
        // Compares the hit target's owner with this wall's parent object, so the wall reacts to
        // hits on its parent.
        if (Helper.GetGameplayObjectOwner(hitResolution.targetGo) == transform.parent.gameObject)
        {
            Projectile projectile = hitResolution.instigatorGOO as Projectile;
            // Non-projectile instigators pass; projectiles pass only when owned by a player pawn.
            if (projectile == null || (projectile.owner.isPawn && projectile.owner.pawn.IsPlayer()))
            {
                // Fire
                if (OnHitAction != null)
                    OnHitAction();

                if (isOpen && canFire)
                {
                    // Fires opposite the instigator's facing, using the gameplay object's
                    // transform when there is one.
                    Vector3 dir = (hitResolution.instigatorGOO != null ? -hitResolution.instigatorGOO.transform.forward : -hitResolution.instigatorGo.transform.forward);
                    ShootPatternHelper.PlayShootPatternAsSimpleProjectileWave(spi, transform.position, dir,
                        UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena), 0.3f);

                    canFire = false;
                    fireCoolDownTimer = fireCoolDown;
                }
            }
        }
    }

    public override EDamage ApplyDamage(ref HitResolution hitResolution)
    {
        Projectile projectile = hitResolution.instigatorGOO as Projectile;
        // && binds tighter than ||, so this accepts hits from a player pawn or any laser; the
        // method always reports EDamage.None.
        if (hitResolution.instigatorPawnOwner != null && hitResolution.instigatorPawnOwner.IsPlayer() || hitResolution.hitProperties.type == HitProperties.EHitType.Laser)
        {
            ApplySpecificDamages(hitResolution);
        }
        else if (projectile != null && (projectile.owner.isPawn && projectile.owner.pawn.IsPlayer()))
        {
            ApplySpecificDamages(hitResolution);
        }
        return EDamage.None;
    }

    private void ApplySpecificDamages(HitResolution hitResolution)
    {
        EDamage dmgType = hitResolution.hitProperties.hitDamage;

        // Relies on EDamage ordering: Big or above uses the big value, Medium up to Big the medium
        // one, anything lower the light one.
        float damage = UnitySingleton<RockShield>.Instance.lightBulletDamage;
        if (dmgType >= EDamage.Big)
            damage = UnitySingleton<RockShield>.Instance.bigBulletDamage;
        else if (dmgType >= EDamage.Medium)
            damage = UnitySingleton<RockShield>.Instance.mediumBulletDamage;

        ApplyDamageDirect(damage, hitResolution);
    }
}
