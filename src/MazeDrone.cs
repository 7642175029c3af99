/*
 * Drone minion that moves freely while it can see the player and switches to nav mesh pathfinding
 * after losing sight for a moment, always turning to face the player. Update runs a small state
 * machine: a blocked line of sight starts a 0.5 s countdown, the countdown's expiry stops
 * FreeMovementHandler and sets a path, and regained sight hands control back to free movement. It
 * also fades an attack charge effect over chargeDuration after Attack, and it only allows attacks
 * while the player is in view.
 */
using UnityEngine;

public class MazeDrone : BossMinion
{
    private const float timeWithoutVisionBeforeLookingForMC = 0.5f;
    private const float delayBetweenPathCalculations = 0.5f;

    protected FreeMovementHandler   freeMovementHandler;
    protected NavMeshAgent          navMeshAgent;
    public    float                 chargeDuration = 1f;
    public    VFXWeaponCharge       attackChargeVFX;

    private float aboutToLookForMCTimer = -1f;
    private bool  hasMCInVisual         = false;
    private bool  isLookingForMC        = false;
    private float lastPathCalculationDate = -1f;
    /// <summary>
    /// Static, so it is shared by every MazeDrone and at most one drone computes a path per frame.
    /// </summary>
    private static int lastGlobalPathCalculationFrame;
    private float chargeVFXTimer    = -1f;

    private NavMeshPath navMeshPath;

    public override void Awake()
    {
        base.Awake();

        freeMovementHandler = GetComponent<FreeMovementHandler>();
        navMeshAgent        = GetComponent<NavMeshAgent>();
        navMeshPath         = new NavMeshPath();
    }

    public override void Init(int _prefabId, Vector3 startPosition)
    {
        base.Init(_prefabId, startPosition);

        // Warp moves the agent's own position to the start point, and it is only called when the
        // agent is enabled.
        if (navMeshAgent.enabled)
        {
            navMeshAgent.Warp(startPosition);
        }
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();

        if (chargeVFXTimer > 0f)
        {
            chargeVFXTimer -= Time.deltaTime;
            // The effect fades linearly: with chargeDuration 1, after 0.25 s the timer is 0.75 and
            // both width and phase are set to 0.75.
            if (chargeVFXTimer <= 0f)
            {
                chargeVFXTimer = -1f;
                attackChargeVFX.SetWidth(0f);
                attackChargeVFX.SetChargePhase(0f);
            }
            else
            {
                attackChargeVFX.SetWidth(chargeVFXTimer / chargeDuration);
                attackChargeVFX.SetChargePhase(chargeVFXTimer / chargeDuration);
            }
        }

        if (ShouldMoveAutomatically())
        {
            Vector3 validHitPosition;
            hasMCInVisual = !Helper.IsPathPhysicallyBlocked(transform.position, PawnManager.Instance.GetPlayerPawn(GameState.Arena).transform.position, out validHitPosition);

            if (!hasMCInVisual)
            {
                if (!isLookingForMC)
                {
                    // A value of -1 means no countdown is running; the first frame without sight
                    // arms it, and later frames without sight count it down.
                    if (aboutToLookForMCTimer >= 0f)
                    {
                        aboutToLookForMCTimer -= Time.deltaTime;
                        if (aboutToLookForMCTimer <= 0f)
                        {
                            SwitchToLookForMC();
                        }
                    }
                    else
                    {
                        aboutToLookForMCTimer = timeWithoutVisionBeforeLookingForMC;
                    }
                }
                else if (Time.time > lastPathCalculationDate + delayBetweenPathCalculations && lastGlobalPathCalculationFrame != Time.frameCount)
                {
                    CalculatePathToMC();
                }
            }
            else
            {
                if (isLookingForMC)
                {
                    SwitchToFreeMovement();
                }
                else
                {
                    // Sight came back before the countdown ended, so the countdown is cancelled
                    // and free movement simply continues.
                    if (aboutToLookForMCTimer >= 0f)
                    {
                        aboutToLookForMCTimer = -1f;
                    }
                }
            }
        }

        Vector3 targetPosition = PawnManager.Instance.GetPlayerPawn(GameState.Arena).transform.position;
        // Flattening the target height keeps the drone turning only around the vertical axis.
        targetPosition.y = transform.position.y;
        transform.LookAt(targetPosition);
    }

    public virtual bool ShouldMoveAutomatically()
    {
        return !isDying;
    }

    public override void OnGameReset()
    {
        // Clears a charge in progress so the effect is not left partly lit after a reset or when
        // the drone returns to the pool.
        if (chargeVFXTimer > 0f)
        {
            attackChargeVFX.SetWidth(0f);
            attackChargeVFX.SetChargePhase(0f);
            chargeVFXTimer = -1f;
        }
        base.OnGameReset();
    }

    public override void Desactivate()
    {
        if (chargeVFXTimer > 0f)
        {
            attackChargeVFX.SetWidth(0f);
            attackChargeVFX.SetChargePhase(0f);
            chargeVFXTimer = -1f;
        }
        base.Desactivate();
    }

    public override void Attack()
    {
        if (attackChargeVFX != null)
        {
            attackChargeVFX.SetWidth(1f);
            attackChargeVFX.SetChargePhase(1f);
            // If there is no charge effect, the timer stays unset and only the base attack trigger
            // fires.
            chargeVFXTimer = chargeDuration;
        }
        base.Attack();
    }

    private void SwitchToFreeMovement()
    {
        if (navMeshAgent.hasPath)
        { navMeshAgent.Stop(); navMeshAgent.ResetPath(); }
        freeMovementHandler.BeginFreeMovement();
        isLookingForMC      = false;
    }

    private void SwitchToLookForMC()
    {
        aboutToLookForMCTimer = -1f;
        freeMovementHandler.StopFreeMovement();
        isLookingForMC = true;
        CalculatePathToMC();
    }

    private void CalculatePathToMC()
    {
        lastPathCalculationDate = Time.time;
        lastGlobalPathCalculationFrame = Time.frameCount;
        if (navMeshAgent.CalculatePath(PawnManager.Instance.GetPlayerPawn(GameState.Arena).transform.position, navMeshPath))
        {
            navMeshAgent.SetPath(navMeshPath);
        }
        else
        {
            // On failure the date is cleared so the next eligible frame retries instead of waiting
            // out the full delay.
            lastPathCalculationDate = -1f;
        }
    }

    public override bool CanAttack()
    {
        return base.CanAttack() && hasMCInVisual;
    }

} // class MazeDrone
