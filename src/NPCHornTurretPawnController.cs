using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Script attached to NpcHornTurret prefabs
/// </summary>
public class NPCHornTurretPawnController : AIPawnController
{
    /// <summary>
    /// The phase played by this turret
    /// </summary>
    public BossPhaseHornTurretContainer turretPhase;
    /// <summary>
    /// The turret type
    /// </summary>
    public EHornTurretType turretType = EHornTurretType.PlatformRun;
    /// <summary>
    /// The phase in which this turret is activated
    /// </summary>
    public int activePhase = 1;
    /// <summary>
    /// The distance at which the MC has to be on the platform's direction to get the tutret activated
    /// </summary>
    public float platformActivateDistance = 20f;
    /// <summary>
    /// The distance at which the MC has to be on the platform's direction to trigger the turret's end
    /// </summary>
    public float platformDeactivatePostDistance = 5f;
    /// <summary>
    /// Special pattern IDs
    /// </summary>
    public enum EHornTurretSpecialPattern
    {
        None,

        BasicIdle1,
        DefensePlaceholder,
        BasicShootRun,
        AimShoot,
        BasicIdle2,
        CircularShoot,
        LaserRL,
        LaserLR,
        FaceIdle,
        ClusterShoot,
        BasicShootArena
    }
    /// <summary>
    /// Turret type IDs
    /// </summary>
    public enum EHornTurretType
    {
        PlatformRun,
        Arena
    }

    /// <summary>
    /// A flag to indicate the turret attacks, so not all turret attack at the same time
    /// </summary>
    static public bool isArenaTurretAttacking = false;
    /// <summary>
    /// Whether the turret has to be deactivated once the current pattern ends
    /// </summary>
    private bool waitingEndOfPatternForDesactivation = false;
    /// <summary>
    /// The time at which the arena attack lock started
    /// </summary>
    private float arenaAttackLockDate = -1f;
    /// <summary>
    /// The last started attack's time
    /// </summary>
    private float lastAttackDate = -1f;
    /// <summary>
    /// The delay between two attack patterns
    /// </summary>
    private float patternsDelay = -1f;
    /// <summary>
    /// The current special pattern if there is one, EHornTurretSpecialPattern.None otherwise
    /// </summary>
    private EHornTurretSpecialPattern currentSpecialPattern = EHornTurretSpecialPattern.None;
    /// <summary>
    /// The reference to the current phase, to avoid multiple GetComponent calls
    /// </summary>
    private BossPhase _currentPhase;
    /// <summary>
    /// TThe reference to the Horn pawn controller to get the currentPhaseNumber
    /// </summary>
    private NPCHornPawnController horn;

    /// <summary>
    /// Wether or not this turret has been active during this phase
    /// </summary>
    private bool hasBeenActiveInPhase = false;

    /// <summary>
    /// Wether or not this turret has been updated at least once
    /// </summary>
    private bool hasUpdatedOnce = false;

    public bool lockPawnController = false;

    Transform bodyAim;

    /// <summary>
    /// Used to disable the BehaviorTree if too far away and enable it once below the desired distance threshold
    /// </summary>
    private bool lockBehaviorTree = true;


    public override BossPhase currentPhase
    {
        get
        {
            return _currentPhase;
        }
    }

    /// <summary>
    /// The currently playing pattern
    /// </summary>
    public override AIBehaviorPattern currentPlayedPattern
    {
        get
        {
            return base.currentPlayedPattern;
        }
        set
        {
            base.currentPlayedPattern = value;
            // Ids marked to 0 are considered as attack patterns
            if (turretType == EHornTurretType.Arena && value != null && value.patternType == BossPhase.EPatternType.Attack)
            {
                this.arenaAttackLockDate = Time.time;
                this.lastAttackDate = Time.time;
                isArenaTurretAttacking = true;
            }
            if (waitingEndOfPatternForDesactivation)
            {
                DesactivateEnabledTurret();
            }
        }
    }

    Laser _builtInLaser;
    public Laser builtInLaser
    {
        get { return _builtInLaser; }
        set { _builtInLaser = value; }
    }
    VFXLaserRenderer _laserRenderer;
    public VFXLaserRenderer laserRenderer
    {
        get { return _laserRenderer; }
        set { _laserRenderer = value; }
    }
    Color _defaultLaserColor;
    public Color defaultLaserColor
    {
        get { return _defaultLaserColor; }
        set { _defaultLaserColor = value; }
    }
    VFXWeaponCharge _weaponChargeVFX;
    public VFXWeaponCharge weaponChargeVFX
    {
        get { return _weaponChargeVFX; }
        set { _weaponChargeVFX = value; }
    }



    public override void Awake()
    {
        base.Awake();
        // The flag is static and shared by every turret, so any turret waking clears a lock a
        // previous run may have left set.
        if (isArenaTurretAttacking)
            isArenaTurretAttacking = false;

        _laserRenderer = Helper.FindComponent(this, typeof(VFXLaserRenderer), true) as VFXLaserRenderer;
        _defaultLaserColor = _laserRenderer.startColor;
        _builtInLaser = Helper.FindComponent(_laserRenderer.transform, typeof(Laser), true) as Laser;

        _weaponChargeVFX = Helper.FindTransform(transform, "VFX_HornTurret_ShootCharge").GetComponent<VFXWeaponCharge>();
        _weaponChargeVFX.SetCharge(false);

        // Each turret instantiates its own copy of the phase asset, so pattern state is never
        // shared between turrets built from the same container.
        _currentPhase = Instantiate(turretPhase)._normalBossPhase;
        currentPhase.Clean(this, 1);

        bodyAim = Helper.FindTransform(this.pawn.model.transform, "bn_Horn_Tourelle_BodyAim");
    }

    // Use this for initialization
    public override void Start()
    {
        base.Start();
        navMeshAgent.enabled = false;

        horn = PawnManager.Instance.GetBossPawn(GameState.Arena).aiPawnController as NPCHornPawnController;
        horn.AddTurret(this);
        aiPawn.sideColliders.gameObject.SetActive(false);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        lockBehaviorTree = true;
    }

    public override void OnGameReset()
    {
        base.OnGameReset();
        hasBeenActiveInPhase = false;
        lockBehaviorTree = true;
        if (arenaAttackLockDate >= 0f)
        {
            arenaAttackLockDate = -1f;
            isArenaTurretAttacking = false;
        }
        lastAttackDate = -1f;
        patternsDelay = -1f;
        pawn.animator.enabled = false;
        pawnStateController.enabled = false;
        waitingEndOfPatternForDesactivation = false;
    }

    // Update is called once per frame
    public override void Update()
    {
        if (lockPawnController)
            return;

        base.Update();

        if (GameManager.Instance.gameState != GameState.Arena)
        {
            return;
        }

        // Signed distance of the turret ahead of the player along the platform flee direction;
        // positive means the turret is still in front of the player.
        float differentialXForward = Vector3.Dot(horn.platformsFleeDirection.right, transform.position - PawnManager.Instance.GetCurrentPlayerGameObject().transform.position);

        // Outside the window from 40 units behind to 250 units ahead, the animator and state
        // controller are switched off entirely, and any arena lock this turret holds is released
        // so other turrets can attack.
        if(differentialXForward > 250f || differentialXForward < -40f)
        {
            if (pawnStateController.enabled)
            {
                pawn.animator.enabled = false;
                pawnStateController.enabled = false;
                if (arenaAttackLockDate >= 0f)
                {
                    arenaAttackLockDate = -1f;
                    isArenaTurretAttacking = false;
                }
            }

            //Deactivate
            if (!lockBehaviorTree)
                lockBehaviorTree = true;
        }
        else
        {
            if (!pawnStateController.enabled)
            {
                pawn.animator.enabled = true;
                pawnStateController.enabled = true;
            }

            bool lockPatterns = false;

            // Phase numbers on the horn are zero-based while activePhase is one-based, hence the
            // +1.
            if (GameManager.Instance.gameState == GameState.Arena && horn.hasWokenUp && this.activePhase == horn.currentPhaseNumber +1)
            {
                if (turretType == EHornTurretType.Arena)
                {
                    // Arena turrets only run while the horn is off the platforms part and close
                    // combat mode is off.
                    lockPatterns = !horn.isOnPlatformsPart && !GameManager.Instance.closeCombatModeOn;
                }
                else if (turretType == EHornTurretType.PlatformRun && horn.isOnPlatformsPart)
                {
                    // Before activation the turret wakes once the player is closer than
                    // platformActivateDistance ahead of it; once active it stays on until the
                    // player is platformDeactivatePostDistance past it. With 20 and 5, it wakes at
                    // 20 units ahead and stops 5 units after being passed.
                    lockPatterns = hasBeenActiveInPhase ? -differentialXForward < platformDeactivatePostDistance : differentialXForward < platformActivateDistance;
                }
            }

            // Only act if the activation state has to change
            if (lockPatterns == lockBehaviorTree)
            {
                if (lockPatterns)
                {
                    lockBehaviorTree = !lockPatterns;
                    waitingEndOfPatternForDesactivation = false;
                    if (!hasBeenActiveInPhase)
                    {
                        // The first activation in a phase reads the delay and starts the arena
                        // phase; later reactivations in the same phase skip this.
                        hasBeenActiveInPhase = true;
                        patternsDelay = (horn.currentPhase as HornPhase).turretPatternsDelay;
                        if (turretType == EHornTurretType.Arena)
                            this._currentPhase.StartPhase();
                    }
                }
                else if (!lockPatterns)
                {
                    // If turret is still active while it shouldn't be, do it at the end of the pattern instead
                    if (turretType == EHornTurretType.PlatformRun && horn.currentPhaseNumber + 1 == activePhase && currentPlayedPattern != null)
                    {
                        waitingEndOfPatternForDesactivation = true;
                    }
                    else
                    {
                        DesactivateEnabledTurret();
                    }
                }
            }
        }
        // Wait before starting new attack pattern
        if(arenaAttackLockDate >= 0f && Time.time - arenaAttackLockDate >= patternsDelay)
        {
            arenaAttackLockDate = -1f;
            isArenaTurretAttacking = false;
        }
        hasUpdatedOnce = true;
    }

    /// <summary>
    /// Locks the behaviour tree and releases any arena lock this turret holds; arena turrets are
    /// also snapped back to idle.
    /// </summary>
    private void DesactivateEnabledTurret()
    {
        lockBehaviorTree = true;
        if (arenaAttackLockDate >= 0f)
        {
            arenaAttackLockDate = -1f;
            isArenaTurretAttacking = false;
        }
        if(turretType == EHornTurretType.Arena)
        {
            this.animator.Play(UnitySingleton<HashManager>.Instance.NormalIdle);
            pawnStateController.justResetted = true;
        }
        waitingEndOfPatternForDesactivation = false;
    }

    public override void ExecuteFaceMCUpdate(float speedMod = 1)
    {
        Vector3 diff = PawnManager.Instance.GetPlayerPawn(GameState.Arena).transform.position - bodyAim.position;
        // Aim is kept horizontal, and very small offsets are skipped so Normalize is never called
        // on a near-zero vector.
        diff.y = 0f;

        if (diff.sqrMagnitude > 0.01f)
        {
            diff.Normalize();
            Helper.ProgressiveRotate(bodyAim, diff, pawnStateController.currentState.GetFaceMCMaxRotationSpeed() * speedMod, Time.deltaTime);
        }
    }

    public override void ExecuteFaceGameObjectUpdate(GameObject target)
    {
        Vector3 diff = (target.transform.position - bodyAim.position).normalized;
        Helper.ProgressiveRotate(bodyAim, diff, pawnStateController.currentState.GetFaceMCMaxRotationSpeed(), Time.deltaTime);
    }

    public override bool HasCCM()
    {
        return false;
    }

    public override bool IsMainEnemy()
    {
        return false;
    }

    public void PlaySpecialPattern(EHornTurretSpecialPattern patternId)
    {
        currentSpecialPattern = patternId;
        SetAnimParameter(UnitySingleton<HashManager>.Instance.PSpecialPatternId, (int)currentSpecialPattern);
        SetAnimTrigger(UnitySingleton<HashManager>.Instance.TSpecialPattern);
    }

    /// <summary>
    /// Takes the enumeration for special patterns and creates a dictionary
    /// </summary>
	protected override void CreateMoveEnumsDict()
    {
        _movesEnums = new Dictionary<string, Enum>();
        foreach (EHornTurretSpecialPattern value in Enum.GetValues(typeof(EHornTurretSpecialPattern)))
        {
            _movesEnums.Add(value.ToString(), value);
        }
    }

    /// <summary>
    /// Converts the string into the enumeration to call the update animation function
    /// </summary>
    /// <param name="enumName">The enumeration's name for type conversion</param>
    public override bool PlaySpecialPattern(string enumName)
    {
        EHornTurretSpecialPattern patternId = EHornTurretSpecialPattern.None;
        try
        {
            patternId = (EHornTurretSpecialPattern)movesEnums[enumName];
        }
        catch
        {
            Debug.LogWarning("Error while parsing " + enumName);
        }
        // An unknown name leaves patternId at None after the warning, so nothing is played and
        // false is returned.
        if (patternId != EHornTurretSpecialPattern.None)
        {
            CheckCurrentSpecialPatternForNextSpecialPattern(enumName);
            PlaySpecialPattern(patternId);
            return true;
        }
        return false;
    }

    public override void StopSpecialPattern()
    {
        base.StopSpecialPattern();
        currentSpecialPattern = EHornTurretSpecialPattern.None;
    }

    public override bool CanAttack()
    {
        // Platform turrets ignore the shared lock; only arena turrets take turns.
        bool isStillAttacking = turretType != EHornTurretType.PlatformRun ? isArenaTurretAttacking : false;

        bool shouldAttack = base.CanAttack() && !isStillAttacking;
        if(shouldAttack && turretType == EHornTurretType.Arena)
        {
            float diffTime = Time.time - lastAttackDate;
            // More time passed, more chance to attack
            float chanceToAttack = (diffTime - patternsDelay) / ((patternsDelay) * 2.5f);
            if(chanceToAttack <= 0f)
            {
                shouldAttack = false;
            }
            else
            {
                shouldAttack = UnityEngine.Random.Range(0f, 1f) < chanceToAttack;
            }
        }
        return shouldAttack;
    }

    public override bool CanBeHit(HitResolution hitResolution)
    {
        return false;
    }

    public override bool CanBeAutoAimed()
    {
        return false;
    }

    public override EDamage ProcessDamageResolution(ref HitResolution hitResolution)
    {
        return EDamage.None;
    }

    public override bool IsInAutomaticSequence()
    {
        // Reports an automatic sequence until the first Update has run and whenever the behaviour
        // tree is locked.
        return base.IsInAutomaticSequence() || !hasUpdatedOnce || lockBehaviorTree;
    }

    public override bool CanDefend(BossPhase.EAttackType attackType)
    {
        return false;
    }
    /// <summary>
    /// Returns wether or not the pawn controller has to defend against a chained hit
    /// </summary>
    /// <returns>True if it has to defend</returns>
    public override bool ShouldDefendAgainstChainedHits()
    {
        return false;
    }

    public override void ExecuteMove(Vector3 moveOffset)
    {
        // Left empty on purpose for this boss
    }

    public override bool CanFly()
    {
        return true;
    }

    public override bool ShouldNavmeshAgentValuesBeResettedToDefaultAtReset()
    {
        return false;
    }

    public override int GetAdditionnalAuthorizedNavmeshLayers()
    {
        // Adds the TempFly1 navmesh area as a bit in the area mask.
        return 1 << NavMesh.GetAreaFromName("TempFly1");
    }
}
