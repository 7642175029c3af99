/*
 * Base behaviour for pooled boss minions: it wires health changes to hit and death effects, holds
 * attacks back during an idle window after spawning, and runs the attack and the death through
 * animator triggers whose animation events call back into OnTriggerAttack and OnDeathAnimEnd. The
 * pool calls PoolableReset to revive an instance, and Desactivate returns it by disabling the
 * GameObject. PoolableReset, IgnoreSpawnIdle, DidJustSpawned and CanAttack all share spawnDate to
 * time that idle window. Subclasses override the virtual hooks to change the spawning, movement
 * and attack rules.
 */
using UnityEngine;

public class BossMinion : GameplayObjectOwner, IPoolable
{
    public AIPawn owner { get; set; }
    public int prefabId { get; set; }
    public NavMeshAgent navmeshAgent { get; set; }
    public Animator animator { get; set; }
    /// <summary>
    /// An inactive GameObject is treated as free for the pool to hand out again.
    /// </summary>
    public virtual bool readyToUse                 { get { return !gameObject.activeSelf; } }

    
    protected Damageable minionDamageable;
    protected ShootPatternPlayer attackShootPattern;
    protected bool isDying         = false;
    protected VFXTrigger hitVFXTrigger;
    protected VFXTrigger deathVFXTrigger;

    public int confortableRangeMin = 4;
    public int confortableRangeMax = 8;

    [SerializeField] private float spawnDate = -1f;
    [SerializeField] private float idleAfterSpawnDuration = 2f;

    public override void Awake()
    {
        base.Awake();

        minionDamageable = damageable;
        minionDamageable.OnHealthChanged += HandleOnHealthChanged;

        this.animator = GetComponentInChildren<Animator>();
        this.navmeshAgent = GetComponent<NavMeshAgent>();
        attackShootPattern = GetComponentInChildren<ShootPatternPlayer>();
        if (attackShootPattern != null)
        {
            attackShootPattern.Stop();
        }
        VFXTrigger[] vfxTrigs = GetComponentsInChildren<VFXTrigger>();
        for (int i = 0; i < vfxTrigs.Length; ++i)
        {
            // If several triggers share an event type, the last one found among the children is
            // kept.
            if (vfxTrigs[i].vfxTriggerEvent == VFXTrigger.VFXTriggerEvent.ReceiveHit)
            {
                hitVFXTrigger = vfxTrigs[i];
            }
            else if (vfxTrigs[i].vfxTriggerEvent == VFXTrigger.VFXTriggerEvent.Death)
            {
                deathVFXTrigger = vfxTrigs[i];
            }
        }
    }

    public override void OnDestroy()
    {
        minionDamageable.OnHealthChanged -= HandleOnHealthChanged;
        base.OnDestroy();
    }

    public override void OnEnable()
    {
        base.OnEnable();
    }

    public override void OnDisable()
    {
        base.OnDisable();
    }

    public virtual void Init(int _prefabId, Vector3 startPosition)
    {
        prefabId = _prefabId;
        transform.position = startPosition;
    }

    public virtual void Start() { }
    public virtual void Update() { }

    public virtual void Desactivate()
    {
        gameObject.SetActive(false);
    }

    public virtual void PoolableReset()
    {
        if (attackShootPattern != null)
        {
            attackShootPattern.Stop();
        }
        // The owner is looked up once and kept across pool reuses.
        if (owner == null)
        {
            owner = PawnManager.Instance.GetBossPawn(GameState.Arena);
        }

        isDying = false;
        // Starts the idle window that CanAttack and DidJustSpawned measure against.
        spawnDate = Time.time;
        gameObject.SetActive(true);

        // Clears a die trigger that may still be set from the previous life, so the revived minion
        // does not replay its death.
        animator.ResetTrigger(HashManager.Instance.TMinionDie);
        if (ShouldPlaySpawnAnim())
        {
            SetTrigger(HashManager.Instance.TMinionSpawn);
        }
    }

    public virtual void OnGameReset() { }

    protected virtual bool ShouldPlaySpawnAnim()
    {
        return true;
    }

    private void HandleOnHealthChanged(float _floatValue)
    {
        // Only acts when health is below maximum, so a change that leaves hp at maxHP plays no hit
        // effect.
        if (minionDamageable.hp < minionDamageable.maxHP)
        {
            // Enable ReceiveHit VFXTrigger
            if (hitVFXTrigger != null)
            {
                hitVFXTrigger.TriggerVfx();
            }

            if (minionDamageable.hp <= 0f)
            {
                Die();
            }
        }
    }

    /// <summary>
    /// Reached from the death animation's event, this ends the non-immediate death path that Die
    /// starts and hands the object back to the pool through Desactivate.
    /// </summary>
    public virtual void OnDeathAnimEnd()
    {
        GameEventManager.BossMinionDestroyed(this.gameObject);
        if (deathVFXTrigger != null)
        {
            deathVFXTrigger.HardStop();
        }
        if (hitVFXTrigger != null)
        {
            hitVFXTrigger.HardStop();
        }
        Desactivate();
    }

    /// <summary>
    /// Called by the attack animation's event, so the shoot pattern starts at the animated moment
    /// rather than when Attack sets the trigger.
    /// </summary>
    public virtual void OnTriggerAttack()
    {
        attackShootPattern.Play();
    }

    public virtual void Attack()
    {
        SetTrigger(HashManager.Instance.TMinionAttack);
    }

    public virtual void Kill(bool immediate = false)
    {
        // The immediate path skips the death animation and death VFX but still raises the
        // destroyed event before deactivating.
        if (immediate)
        {
            GameEventManager.BossMinionDestroyed(this.gameObject);
            Desactivate();
        }
        else
        {
            Die();
        }
    }

    protected virtual void Die()
    {
        // Guards against repeated calls, such as further damage during the death animation, which
        // would replay the death trigger and VFX.
        if (isDying)
        { return; }

        if (attackShootPattern != null)
        {
            attackShootPattern.Stop();
        }
        if (deathVFXTrigger != null)
        {
            deathVFXTrigger.TriggerVfx();
        }
        SetTrigger(HashManager.Instance.TMinionDie);
        isDying = true;
    }

    protected void SetTrigger(int triggerId)
    {
        animator.SetTrigger(triggerId);
    }

    public virtual bool CanAttack()
    {
        // Example with idleAfterSpawnDuration 2: a minion reset at time 10 can first attack once
        // Time.time passes 12, and cannot attack while its shoot pattern is still playing.
        return !isDying && (Time.time > spawnDate + idleAfterSpawnDuration) && (attackShootPattern == null || !attackShootPattern.IsPlaying());
    }

    public virtual bool ShouldAttack()
    {
        if (CanAttack())
        {
            float extrapolationDistance = -2f;
            Vector3 playerPosition = PawnManager.Instance.GetCurrentPlayerGameObject().transform.position;
            float distanceToPlayer = (playerPosition - transform.position).magnitude;
            float projectionDistance = distanceToPlayer - extrapolationDistance;
            if (projectionDistance <= 0f)
            {
                return true;
            }
            // Places a point on the line from the player through the minion, 2 units beyond the
            // minion on the side away from the player (distance d scaled to d + 2), and attacks
            // only if Helper.CanPositionBeSeen accepts that point with 0.5.
            Vector3 predictionPosition = playerPosition + (transform.position - playerPosition) * (distanceToPlayer - extrapolationDistance) / distanceToPlayer;
            return Helper.CanPositionBeSeen(predictionPosition, 0.5f);
        }
        return false;
    }

    public virtual bool CanBeMovedWhileOffscreen()
    {
        return CanAttack();
    }

    public virtual bool ShouldSpawnOffscreen()
    {
        return true;
    }

    public override void FillHitResolutionInstigatorInfo(ref HitResolution hitResolution)
    {
        base.FillHitResolutionInstigatorInfo(ref hitResolution);
        hitResolution.instigatorPawnOwner = owner;
    }

    public virtual bool IsSpawnPositionFarEnoughFromOtherMinion(Vector3 position, BossMinion otherMinion)
    {
        return true;
    }

    public bool DidJustSpawned()
    {
        return Time.time - spawnDate < idleAfterSpawnDuration;
    }

    public void IgnoreSpawnIdle()
    {
        // Example: with a duration of 2 at time 10, spawnDate becomes 7, so 10 - 7 = 3 already
        // exceeds the window and DidJustSpawned is false.
        spawnDate = Time.time - idleAfterSpawnDuration - 1f;
    }

    public virtual bool CanGoToNextAttackingMinion()
    { return true; }

    public virtual bool IsDying()
    {
        return isDying;
    }

    public virtual bool CountAsRobotForLockedArena()
    {
        return true;
    }

} // class BossMinion
