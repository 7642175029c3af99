using System;
using UnityEngine;

/// <summary>
/// Horn monster pawn controller.
/// </summary>
public class NPCHornPawnController : AIPawnController
{
    #region Member Fields

    /// <summary>
    /// The current special pattern.
    /// </summary>
    private EHornSpecialPattern currentSpecialPattern = EHornSpecialPattern.None;

    /// <summary>
    /// True if we have started the offmeshlink jump.
    /// </summary>
    private bool hasStartedOffmeshLinkJump = false;

    /// <summary>
    /// Previous offmeshlink jump normalized time.
    /// </summary>
    private float previousOffmeshLinkJumpNormalizedTime = 0f;

    /// <summary>
    /// True if we are on the platforms part.
    /// </summary>
    private bool _isOnPlatformsPart;

    /// <summary>
    /// True if we are currently playing the VOL of the destruction device IGS.
    /// </summary>
    private bool isPlayingDestructionDeviceIgs;

    #endregion

    #region Member Properties

    /// <summary>
    /// Returns the phase change sequence id.
    /// </summary>
    public override PhaseChangeSequenceId phaseChangeSequenceId { get { return PhaseChangeSequenceId.Horn1To1; } }

    /// <summary>
    /// Returns the game over sequence id.
    /// </summary>
    public override GameOverSequenceId gameOverSequenceId { get { return GameOverSequenceId.HornStance1; } }

    /// <summary>
    /// The melee sequence id.
    /// </summary>
    public override MeleeSequenceId meleeSequenceId { get { return MeleeSequenceId.HornStance1; } }

    /// <summary>
    /// True if we are on the platforms part.
    /// </summary>
    public bool isOnPlatformsPart
    {
        get
        {
            return _isOnPlatformsPart;
        }
        set
        {
            if (value != _isOnPlatformsPart)
            {
                _isOnPlatformsPart = value;
                CheckWalkableNavMeshLayers();

                if (_isOnPlatformsPart)
                {
                    GameEventManager.RequestCameraChange(CameraManager.CameraType.FixedArena);
                }
                else
                {
                    GameEventManager.RequestCameraChange(CameraManager.CameraType.Arena);
                }

                ResetPatternDelays(false, false);
            }
        }
    }

    /// <summary>
    /// The left horn vfx.
    /// </summary>
    public VFXWeaponCharge leftChargeVFX { get; set; }

    /// <summary>
    /// The right horn vfx.
    /// </summary>
    public VFXWeaponCharge rightChargeVFX { get; set; }

    #endregion

    #region MonoBehaviour

    /// <inheritdoc />
    public override void Awake()
    {
        // Sets the backing field directly so that no camera change, layer check or delay reset
        // runs before base.Awake has initialised the pawn.
        _isOnPlatformsPart = true;
        // Both horn effects are looked up by child name, so renaming either child object in the
        // prefab breaks this lookup.
        leftChargeVFX = Helper.FindTransform(transform, "VFX_Horn_WeaponCharge_LeftHorn").GetComponent<VFXWeaponCharge>();
        rightChargeVFX = Helper.FindTransform(transform, "VFX_Horn_WeaponCharge_RightHorn").GetComponent<VFXWeaponCharge>();
        base.Awake();
    }

    /// <inheritdoc />
    public override void OnGameReset()
    {
        // Goes through the property, so the camera change and delay reset only happen if the pawn
        // had left the platforms part. The temp layer update below runs in every case.
        isOnPlatformsPart = true;
        UnitySingleton<NavMeshManager>.Instance.UpdateTempLayers(true, false, false);
        // The offmeshlink and IGS flags are cleared after base.OnGameReset, so nothing the base
        // does can leave them set.
        base.OnGameReset();
        hasStartedOffmeshLinkJump = false;
        previousOffmeshLinkJumpNormalizedTime = 0f;
        isPlayingDestructionDeviceIgs = false;
    }

    /// <summary>
    /// Adds a new turret to our index.
    /// </summary>
    public void AddTurret(NPCHornTurretPawnController turret)
    {
        // We can dynamically spawn turrets, so we can't assume all the turrets are known when we start, initialize the list dynamically
        if (turretsList == null)
        {
            // The list is created on the first turret, with room for 50 before it has to grow.
            // Until then it stays null.
            turretsList = new System.Collections.Generic.List<NPCHornTurretPawnController>(50);
        }
        // Each new turret pushes the start frame forward, so the unlock pass waits until the most
        // recent turret has run one update.
        turretsList.Add(turret);
        // We need at leat one update for each turret, because of the "Start" choreography. Delay the update 1 frame to ensure we only process when all the
        // turrets had their update
        turretsUpdateStartFrame = Time.frameCount + 1;
    }
    /// <summary>
    /// the First update frame for all turrets
    /// </summary>
    private int turretsUpdateStartFrame;
    /// <summary>
    /// The list of all the turrets
    /// </summary>
    System.Collections.Generic.List<NPCHornTurretPawnController> turretsList;
    /// <inheritdoc />
    public override void Update()
    {
        base.Update();

        // When we are in arena apply the logic to unlock close turrets
        // When the first frame is executed all the turrets had their own update, we can compute properly their offset from the reference direction
        if (turretsList != null && Time.frameCount > turretsUpdateStartFrame && UnitySingleton<GameManager>.Instance.gameState == GameState.Arena)
        {
            for (int i = 0; i < turretsList.Count; ++i)
            {
                NPCHornTurretPawnController turret = turretsList[i];
                // Get where the turrets with respect to us
                float offset = Vector3.Dot(platformsFleeDirection.right, turret.transform.position - UnitySingleton<PawnManager>.Instance.GetCurrentPlayerGameObject().transform.position);
                bool shouldUnlockTurret = false;
                // If the target is in front behind the line or at max 400 in front unlock the turret
                if (offset <= 400 && offset >= -100)
                {
                    shouldUnlockTurret = true;
                }
                // Put the update within the if because we don't want to update 'lockPawnController' for every frame, it means a ToggleShield parameter update call for every frame (or even 2 frame for turrets)
                // It's really slow...
                if (shouldUnlockTurret == turret.lockPawnController)
                {
                    // platformsFleeDirection is read every arena frame and in the gap closer, so
                    // it must be assigned in the scene.
                    turret.lockPawnController = !shouldUnlockTurret;
                }
            }
        }
    }

    /// <summary>
    /// The direction used to know where we are in the arena/platform relative to the target
    /// </summary>
    public Transform platformsFleeDirection = null;

    #endregion

    #region GameEvents

    /// <inheritdoc />
    public override void PhaseDidChange()
    {
        base.PhaseDidChange();

        // The cast assumes every phase container is a BossPhaseHornContainer holding a HornPhase.
        // Any other type throws here.
        if (((HornPhase)((BossPhaseHornContainer)bossFightPhases.phases[currentPhaseNumber].bossPhaseContainer).normalBossPhase).fleeOnPlatforms)
        {
            // Phases without fleeOnPlatforms leave the current part unchanged. Only ArriveInArena
            // switches to the arena.
            isOnPlatformsPart = true;
        }
    }

    /// <summary>
    /// The monster moved to the arena.
    /// </summary>
    public void ArriveInArena(UnityEngine.GameObject sender)
    {
        isOnPlatformsPart = false;

        // In phase 2, arriving in the arena starts the destruction device grab instead of the
        // teleport logic.
        if (currentPhaseNumber == 2)
        {
            // Interrupt the turrets and trigger melee
            for (int i = 0; i < turretsList.Count; ++i)
            {
                NPCHornTurretPawnController turret = turretsList[i];

                // Interrupt the turret pattern
                if (!turret.lockPawnController // Use this check as a reference indicator to avoid parameter update within a for loop
                    && turret.pawnStateController.enabled
                    && !turret.pawnStateController.currentState.IsDefaultState())
                {
                    GameEventManager.InterruptShootPattern(0, turret.pawn);
                }
            }

            GameEventManager.TriggerGrab(GrabSequenceId.HornDestructionDevice);
            // This flag is consumed in HandleOnInGameSequenceEnd, which zeroes the shield and
            // enables close combat mode.
            isPlayingDestructionDeviceIgs = true;
        }
        else
        {
            InterruptCurrentPattern();

            // If Horn is out of the sender's range, teleport it near the sender.
            SphereCollider sphereCollider = sender.GetComponent<SphereCollider>();
            if (sphereCollider != null )
            {
                // Squared distance is compared against the squared radius, which avoids a square
                // root. For example, a radius of 5 gives a limit of 25, so a distance of 6 (36)
                // counts as out of range.
                float vectMaginute = (transform.position - sender.transform.position).sqrMagnitude;
                float radAboScale = sphereCollider.radius * sphereCollider.radius;
                if (vectMaginute > radAboScale)// out of range
                {
                    NavMeshHit hit;
                    const float sampleDistance = 2f; // The size of Horn's parent NavMeshAgent component.
                    int defaultMask = UnitySingleton<NavMeshManager>.Instance.GetDefaultGroundMask();
                    // It is very possible that Horn did not appear at the position where NavMesh has stact.
                    // But at this moment we only tp to the position near player(but out of player). It aims to avoid some quantities of calculation on Runtime.
                    if (NavMesh.SamplePosition(sender.transform.position, out hit, sampleDistance, defaultMask))
                    {
                        Warp(hit.position);
                    }
                }
            }
        }
    }

    #endregion

    #region Patterns

    /// <summary>
    /// Update the offmeshlink logic.
    /// </summary>
    public override void UpdateOffmeshLink()
    {
        if (navMeshAgent.isOnOffMeshLink)
        {
            if (!traversingOffMeshLink)
            {
                traversingOffMeshLink = true;
                CheckWalkableNavMeshLayers();
                // The jump starts from the last frame's position, not the current transform.
                offmeshLinkStartPosition = lastFramePosition;

                // The gap length drives the animator, so the jump animation can match the
                // distance.
                float gapLength = (navMeshAgent.currentOffMeshLinkData.endPos - offmeshLinkStartPosition).magnitude;
                // Horn uses the manual gap jump
                SetAnimParameter(UnitySingleton<HashManager>.Instance.PGapLength, gapLength);
                SetAnimTrigger(UnitySingleton<HashManager>.Instance.TGapJump);
                // Jump tracking is reset for each new link so that stale normalized time from a
                // previous jump cannot stop this one early.
                hasStartedOffmeshLinkJump = false;
                previousOffmeshLinkJumpNormalizedTime = 0f;

                // The pawn faces the landing point before the jump state starts.
                OrientTowards(navMeshAgent.currentOffMeshLinkData.endPos - offmeshLinkStartPosition);
            }

            if (!hasStartedOffmeshLinkJump && pawnStateController.currentState.IsJumping())
            {
                hasStartedOffmeshLinkJump = true;
            }

            // Horn uses the manual gap jump
            if (hasStartedOffmeshLinkJump)
            {
                Animator animator = pawn.animator;
                // During a transition the next state is read, so the normalized time belongs to
                // the jump clip rather than the state being left.
                AnimatorStateInfo animatorStateInfo = animator.IsInTransition(0) ? animator.GetNextAnimatorStateInfo(0) : animator.GetCurrentAnimatorStateInfo(0);
                float normalizedTime = animatorStateInfo.normalizedTime;
                // Normalized time must keep rising while jumping. A wrap, a drop, or leaving the
                // jump state falls through to landing.
                if (pawnStateController.currentState.IsJumping() && previousOffmeshLinkJumpNormalizedTime < normalizedTime)
                {
                    // Time below 0.2 stays at the start, 0.2 to 0.6 maps linearly to 0 to 1, and
                    // anything above 0.6 lands. For example, 0.4 gives 0.5, which is halfway
                    // across the gap.
                    float clampedNormalizedTime = normalizedTime > 0.6f ? 1f : normalizedTime < 0.2f ? 0f : (normalizedTime - 0.2f) / 0.4f;
                    Vector3 position = Vector3.Lerp(offmeshLinkStartPosition, navMeshAgent.currentOffMeshLinkData.endPos, clampedNormalizedTime);
                    transform.position = position;

                    previousOffmeshLinkJumpNormalizedTime = normalizedTime;
                }
                else
                {
                    Vector3 position = navMeshAgent.currentOffMeshLinkData.endPos;
                    transform.position = position;
                    traversingOffMeshLink = false;
                    CheckWalkableNavMeshLayers();

                    // The agent completes the link, is warped to the landing point and then
                    // resumed, so it continues from the end of the link.
                    navMeshAgent.CompleteOffMeshLink();
                    navMeshAgent.Warp(position);
                    navMeshAgent.Resume();
                }
            }
            else
            {
                // Until the jump state is entered, the pawn is held at the link start so the agent
                // cannot slide it across.
                transform.position = offmeshLinkStartPosition;
            }
        }
        else
        {
            // This handles leaving a link without landing here, so the traversal flag and layers
            // are not left stale.
            if (traversingOffMeshLink)
            {
                traversingOffMeshLink = false;
                CheckWalkableNavMeshLayers();
            }
        }
    }

    /// <summary>
    /// Handles the on close combat mode change event.
    /// </summary>
    /// <param name="boolValue">True if we are entering CCM, false otherwise.</param>
    protected override void HandleOnCloseCombatModeChange(bool boolValue)
    {
        base.HandleOnCloseCombatModeChange(boolValue);

        // The animator float is 1 in close combat mode and 0 otherwise.
        SetAnimParameter(UnitySingleton<HashManager>.Instance.PCCM, boolValue ? 1f : 0f);
    }

    /// <summary>
    /// Handles the on in game sequence end event.
    /// </summary>
    /// <param name="sequenceType">The ign sequence type.</param>
    protected override void HandleOnInGameSequenceEnd(GameSequenceType sequenceType)
    {
        base.HandleOnInGameSequenceEnd(sequenceType);
        if (isPlayingDestructionDeviceIgs)
        {
            // After the destruction device sequence the shield is gone and close combat mode is
            // forced on, which ends phase 2 invincibility.
            _shieldHp = 0f;
            UnitySingleton<GameManager>.Instance.closeCombatModeOn = true;
            isPlayingDestructionDeviceIgs = false;
        }
    }

    #endregion

    #region Status

    /// <inheritdoc />
    public override bool IsJumpingOnOffMeshLink()
    {
        return traversingOffMeshLink;
    }

    /// <inheritdoc />
    public override bool HasCCM()
    {
        // Without a current phase this falls back to the base answer. Otherwise the cast assumes
        // the phase is a HornPhase.
        return currentPhase != null ? ((HornPhase)currentPhase).hasCCM : base.HasCCM();
    }

    /// <inheritdoc />
    public override bool CanFly()
    {
        return true;
    }

    /// <inheritdoc />
    public override bool CanDefend(BossPhase.EAttackType attackType)
    {
        // Horn cannot defend while crossing a link.
        return base.CanDefend(attackType) && !traversingOffMeshLink;
    }

    /// <inheritdoc />
    public override bool IsInvincible()
    {
        // In phase 2, Horn is invincible until close combat mode is turned on.
        return base.IsInvincible() || traversingOffMeshLink || (currentPhaseNumber == 2 && !UnitySingleton<GameManager>.Instance.closeCombatModeOn);
    }

    #endregion

    #region Horn specific Pattern

    /// <summary>
    /// The Horn special pattern id.
    /// </summary>
    public enum EHornSpecialPattern
    {
        /// <summary>
        /// These values are sent to the animator as ints, so changing any number breaks the
        /// matching transitions. The numbers 5, 6 and 25 are unused.
        /// </summary>
        None = 0,
        Stance1SoundWave = 1,
        BasicIdle = 2,
        ParrySimple = 3,
        GapCloserBasicForward = 4,
        Stance1SimpleDashLeft = 7,
        Stance1SimpleDashRight = 8,
        Stance1SimpleDashBackward = 9,
        GapCloserBasicBackward = 10,
        Stance1QuickDashForward = 11,
        Stance1QuickDashBackward = 12,
        Stance1QuickDashLeft = 13,
        Stance1QuickDashRight = 14,
        BasicCCMIdle = 15,
        Stance1ComboA = 16,
        GapDashCloserForward = 17,
        Stance1ShootSimple = 18,
        Stance1360AngularWave = 19,
        ParryReflectBullet = 20,
        Stance1RunAngularWave = 21,
        Stance1ParryCounterAttack = 22,
        Stance1Shockwave = 23,
        Stance1ComboB = 24,
        Stance1RunShockwave = 26,
        TauntDenial = 27,
        ComboCCM = 28,
        GuardSimple = 29,
        Stance1RunShootCluster = 30,
        Stance1RunChainShot = 31,
        Stance1RunShootMonopole = 32,
        Stance1ShootCircular = 33,
        Stance1Special1 = 34,
        Stance1360Arena1 = 35,
        Stance1360Arena2 = 36,
        TauntWhy = 37,
        TauntStop = 38,
        TauntLeft = 39,
        TauntRight = 40,
        TauntShortLeft = 41,
        TauntShortRight = 42,
        QuickDashLeftCCM = 43,
        QuickDashRightCCM = 44,
        GuardBreakCCM = 45,
        IdleRunningTaunt = 46,
        WelcomeIdle = 47,
        IdleDeathTaunt = 48,
        IdleDeathFinalTaunt = 49,
        IdleGroundTaunt = 50
    }

    /// <summary>
    /// Create the move enum dict.
    /// </summary>
    protected override void CreateMoveEnumsDict()
    {
        _movesEnums = new System.Collections.Generic.Dictionary<string, Enum>();
        // Keys are the enum names, so the pattern strings passed to PlaySpecialPattern must match
        // them exactly, case included.
        foreach (EHornSpecialPattern specialPattern in Enum.GetValues(typeof(EHornSpecialPattern)))
        {
            _movesEnums.Add(specialPattern.ToString(), specialPattern);
        }
    }

    /// <inheritdoc />
    public override bool PlaySpecialPattern(string enumName)
    {
        EHornSpecialPattern tempValue = EHornSpecialPattern.None;

        try
        {
            // An unknown name or a value of another enum type throws here. That is caught, leaves
            // None, and the method returns false.
            tempValue = (EHornSpecialPattern)movesEnums[enumName];
        }
        catch
        {
            Debug.LogWarning("Error while parsing " + enumName);
        }

        if (tempValue != EHornSpecialPattern.None)
        {
            // This runs while the previous pattern is still current, before the new one is stored.
            CheckCurrentSpecialPatternForNextSpecialPattern(enumName);
            PlaySpecialPattern(tempValue);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Plays the specified special attack
    /// </summary>
    /// <param name="patternId">The special attack identifier.</param>
    public void PlaySpecialPattern(EHornSpecialPattern patternId)
    {
        currentSpecialPattern = patternId;
        // The id is set before the trigger, so the transition fired by the trigger reads the new
        // id.
        SetAnimParameter(UnitySingleton<HashManager>.Instance.PSpecialPatternId, (int)currentSpecialPattern);
        SetAnimTrigger(UnitySingleton<HashManager>.Instance.TSpecialPattern);
    }

    /// <inheritdoc />
    public override void StopSpecialPattern()
    {
        base.StopSpecialPattern();
        // None marks that no special pattern is running.
        currentSpecialPattern = EHornSpecialPattern.None;
    }

    #endregion

    #region Gap Closer

    /// <inheritdoc />
    public override bool CanJumpGaps()
    {
        return true;
    }

    /// <inheritdoc />
    public override Vector3 GetGapCloserGlobalDirection()
    {
        if (isOnPlatformsPart)
        {
            // On the platforms part, gap closers always head along the flee direction.
            return platformsFleeDirection.right;
        }

        return base.GetGapCloserGlobalDirection();
    }

    /// <inheritdoc />
    public override float GetSpecificGapCloserDestinationLookupAngleStep()
    {
        if (isOnPlatformsPart)
        {
            // On the platforms part, destinations are searched in 2 degree steps up to 30 degrees,
            // with a margin of 10.
            return 2f;
        }

        return base.GetSpecificGapCloserDestinationLookupAngleStep();
    }

    /// <inheritdoc />
    public override float GetSpecificGapCloserDestinationLookupMaxAngle()
    {
        if (isOnPlatformsPart)
        {
            return 30f;
        }

        return base.GetSpecificGapCloserDestinationLookupMaxAngle();
    }

    /// <inheritdoc />
    public override float GetSpecificGapCloserDestinationMargin()
    {
        if (isOnPlatformsPart)
        {
            return 10f;
        }

        return base.GetSpecificGapCloserDestinationMargin();
    }

    /// <inheritdoc />
    public override bool LookOnlyOnGroundLayersForGapCloser()
    {
        return false;
    }

    #endregion

    #region CanGoOnTempNavmeshLayers

    /// <inheritdoc />
    public override bool CanGoOnTempNavmeshLayers()
    {
        // Temporary NavMesh layers are walkable only on the platforms part, and
        // CheckWalkableNavMeshLayers reapplies this when the part changes.
        return isOnPlatformsPart;
    }

    #endregion
}
