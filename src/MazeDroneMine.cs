/*
 * Mine variant of the drone that does not chase: Init arms it on spawn with a countdown of
 * maxDelayBeforeExplosion, and it explodes when the countdown ends or when the player comes within
 * mcDetectionRadius. The damageable child is disabled while the mine is armed and re-enabled when
 * the explosion starts, and the explosion's attack animation event plays the inherited shoot
 * pattern.
 */
using UnityEngine;

public class MazeDroneMine : MazeDrone
{
    public    float     maxDelayBeforeExplosion   = 8f;
    public    float     mcDetectionRadius         = 3f;
    public    float     minDistanceBetweenMines   = 4f;

    private   float     exploseTimer              = -1f;
    private   bool      isExploding               = false;
    private   float     sqrMcDetectionRadius;
    private   float     sqrMinDistanceBetweenMines = -1f;

    public override void Awake()
    {
        base.Awake();

        // Squared radii let Update and the spacing check compare sqrMagnitude without a square
        // root; a radius of 3 becomes 9.
        this.sqrMcDetectionRadius       = Helper.Square(mcDetectionRadius);
        this.sqrMinDistanceBetweenMines = Helper.Square(minDistanceBetweenMines);
    }

    public override void Init(int _prefabId, Vector3 startPosition)
    {
        base.Init(_prefabId, startPosition);

        Attack();
    }

    public override bool CanAttack()
    {
        return base.CanAttack() && exploseTimer < 0f && !isExploding;
    }

    public override bool ShouldAttack()
    {
        return CanAttack();
    }

    public override bool CanBeMovedWhileOffscreen()
    {
        // The mine can also be moved offscreen while armed, as long as more than 0.1 s is left on
        // the countdown.
        return base.CanBeMovedWhileOffscreen() || ((!isExploding) && exploseTimer > 0.1f);
    }

    public override void PoolableReset()
    {
        base.PoolableReset();

        isExploding     = false;
        exploseTimer    = -1f;

        minionDamageable.gameObject.SetActive(true);
    }

    public override void Update()
    {
        base.Update();

        if (isDying || isExploding)
        {
            return;
        }

        if (exploseTimer > 0f)
        {
            exploseTimer -= Time.deltaTime;
            // Example: with the default 8 s delay, a mine spawned far from the player explodes 8 s
            // later unless the player gets within 3 units first.
            if (exploseTimer <= 0f || (PawnManager.Instance.GetCurrentPlayerPawn().transform.position - transform.position).sqrMagnitude < sqrMcDetectionRadius)
            {
                LaunchExplosion();
            }
        }
        else if ((PawnManager.Instance.GetCurrentPlayerPawn().transform.position - transform.position).sqrMagnitude < sqrMcDetectionRadius)
        {
            Attack();
        }
    }

    public override void Attack()
    {
        // Does not call the base, so no charge effect or animator trigger fires here; the
        // explosion animation comes later from LaunchExplosion.
        exploseTimer = maxDelayBeforeExplosion;

        freeMovementHandler.StopFreeMovement();
        minionDamageable.gameObject.SetActive(false);
    }

    private void LaunchExplosion()
    {
        isExploding = true;

        animator.SetTrigger(HashManager.Instance.TMinionAttack);

        minionDamageable.gameObject.SetActive(true);
    }

    public override void OnTriggerAttack()
    {
        base.OnTriggerAttack();
    }

    protected override void Die()
    {
        base.Die();
    }

    public override bool ShouldMoveAutomatically()
    {
        return false;
    }

    public override bool IsSpawnPositionFarEnoughFromOtherMinion(Vector3 position, BossMinion otherMinion)
    {
        // Computes the squared spacing on demand while it still holds its -1 starting value.
        if (sqrMinDistanceBetweenMines < 0f)
        {
            sqrMinDistanceBetweenMines = Helper.Square(minDistanceBetweenMines);
        }

        if (otherMinion is MazeDroneMine)
        {
            // The position must be strictly farther than minDistanceBetweenMines from another
            // mine; for other kinds of minion the base check is used, and it accepts any position.
            return (position - otherMinion.transform.position).sqrMagnitude > sqrMinDistanceBetweenMines;
        }
        return base.IsSpawnPositionFarEnoughFromOtherMinion(position, otherMinion);
    }

    public override bool CountAsRobotForLockedArena()
    {
        return false;
    }
}
