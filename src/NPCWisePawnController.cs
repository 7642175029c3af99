/*
 * Runs a boss AI that fights in stance 1 or 2. It sends named special patterns to the animator as
 * integer ids, and it tracks a Wise state that decides whether the boss can be hit, damaged,
 * defend or be stopped. Pillar open and close events from GameEventManager keep currentPillars in
 * step. When the last pillar closes during the Pillar state, the state moves to TeleportCombo. A
 * parried special hit during TeleportCombo returns it to Normal, and in the last phase it also
 * opens a timed weak window. Update counts that window down and moves the short escape dash
 * started by SpecialEscape.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class NPCWisePawnController : AIPawnController
{
    // Special Pattern Needs to stay synced with animator
    public enum EWiseSpecialPattern
    {
        /// <summary>
        /// PlaySpecialPattern(string) treats None as a failed lookup. A name that is missing from
        /// movesEnums resolves here, and nothing is sent to the animator. Every other number below
        /// is written as-is into the animator's special pattern id parameter.
        /// </summary>
        None = 0,


        // Stance 2
        // Basic
        Stance2BasicIdle = 4,
        Stance2GapCloserForwardBasic = 5,
        Stance2GapCloserBackwardBasic = 24,
        Stance2GapCloserDashTeleportForward = 10,
        Stance2GapCloserDashTeleportBackward = 11,

        // Dash
        Stance2DashContact = 14,
        Stance2DashLeft = 15,
        Stance2DashRight = 16,
        Stance2DashBackward = 17,

        Stance2QuickDashForward = 20,
        Stance2QuickDashBackward = 21,
        Stance2QuickDashRight = 22,
        Stance2QuickDashLeft = 23,

        // Guard
        Stance2ParrySimple = 25,
        Stance2GuardIdle = 26,
        Stance2GuardEnd = 27,

        // Stance 2 Combat
        Stance2ComboA = 30,
        Stance2ComboShockWave = 31,
        Stance2ComboC = 32,
        Stance2SwipeSlashComboA = 36,
        Stance2SwipeSlashComboB = 37,
        Stance2SwipeSlashComboC = 38,
        Stance2TelekinesisShotA = 39,
        Stance2TelekinesisShotB = 40,
        Stance2ComboTeleportChain = 41,
        Stance2ComboTeleportFinal = 42,
        Stance2TeleportTK = 44,
        Stance2TeleportCenter = 47,
        Stance2ComboWaveA = 48,
        Stance2TelekinesisShotC = 50,
        Stance2TelekinesisShotE = 56,
        Stance2WideSlashCombo = 59,
        Stance2ParryCounterAttack = 62,
        Stance2DashAttackA = 63,
        Stance2TelekinesisShotL = 66,
        Stance2TelekinesisShotK = 67,
        Stance2TelekinesisShotN = 73,
        Stance2TelekinesisShotO = 74,
        Stance2WeakenedFinal = 75,
        Stance2TeleportOOC = 77,
        Stance2CCMIdle = 78,
        Stance2ComboTeleportCCM = 88,

        // Stance 2 Pillar
        Stance2PillarIdle = 64,
        Stance2PillarTaunt = 65,


        GetOutOfCornerLeft = 52,
        GetOutOfCornerRight = 53,

        // Stance 1
        Stance1BasicIdle = 9,

        Stance1AntiStaling1 = 46,

        Stance1AntiStaling2 = 85,

        Stance1dle_Hard = 86,

        Stance1TauntUp = 19,

        Stance1TauntGround = 79,

        Stance1AltTaunt = 76,

        // Stance Level 2
        Stance2TauntUp = 18,

        Stance2TauntGround = 81,

        Stance2TauntDeath = 82,

        MCDeadJumpOff = 83,

        Stance1TauntDeath = 84,

        Stance2FuryPart1 = 61,
        Stance2FuryPart2 = 69,
        Stance2FuryPart3 = 70,
        Stance2DestroyPillarTaunt = 71,

        // Generics
        JumpOnPillar = 7,
        JumpOffPillar = 8,
        JumpOnPilllar2 = 72,

        GapTeleport = 87,

        JumpOnPilarNerfed = 89,
        JumpOnpilllar2Nerfed = 90
    }

    /// <summary>
    /// Pillar, Teleport and TeleportCombo each block hits, damage and defence in CanBeHit,
    /// ProcessDamageResolution and CanDefend. Only Pillar and TeleportCombo also make IsUnstoppable
    /// true.
    /// </summary>
    public enum EWiseState
    {
        None,
        Normal,
        Teleport,
        Pillar,
        TeleportCombo,
        TeleportClose
    }

    //===============================================
    public override PhaseChangeSequenceId phaseChangeSequenceId
    {
        get
        {
            // Before any phase starts (index below 0) the target stance counts as 1. Phase 0 has
            // no previous phase, so it counts as coming from stance 1. Example: phase stances [1,
            // 2, 2] give Wise1To2 at index 1 and Wise2To2 at index 2.
            int toPhaseStanceId = (this.currentPhaseNumber < 0 ? 1 : this.bossFightPhases.phases[this.currentPhaseNumber].bossPhaseContainer.stance);
            int fromPhaseStanceId = (this.currentPhaseNumber <= 0 ? 1 : this.bossFightPhases.phases[this.currentPhaseNumber - 1].bossPhaseContainer.stance);
            switch (toPhaseStanceId)
            {
                case 1:
                    return PhaseChangeSequenceId.Wise1To1;
                case 2:
                    return (fromPhaseStanceId == 1) ? PhaseChangeSequenceId.Wise1To2 : PhaseChangeSequenceId.Wise2To2;
                default:
                    return PhaseChangeSequenceId.None;
            }
        }
    }

    public override GameOverSequenceId gameOverSequenceId
    {
        get
        {
            // Any stance other than 1 or 2 falls back to the generic sequence.
            switch (this._currentStance)
            {
                case 1:
                    return GameOverSequenceId.WiseStance1;
                case 2:
                    return GameOverSequenceId.WiseStance2;
                default:
                    return GameOverSequenceId.Generic;
            }
        }
    }

    //===============================================
    public override MeleeSequenceId meleeSequenceId
    {
        get
        {
            return MeleeSequenceId.WiseStance2;
        }
    }
    /// <summary>
    /// Holds the last id sent to the animator. StopSpecialPattern sets it back to None.
    /// </summary>
    private EWiseSpecialPattern currentSpecialPattern;

    //===============================================
    private EWiseState _currentWiseState;

    public EWiseState currentWiseState
    {
        get
        {
            return _currentWiseState;
        }
    }

    //===============================================
    public GameObject pillarPrefab;
    /// <summary>
    /// OpenPillars uses this entry when the given index is in range, and pillarPrefab otherwise.
    /// </summary>
    public GameObject[] pillarPrefabs;

    //===============================================
    private List<PillarGPE> currentPillars;
    /// <summary>
    /// True only when a pillar was raised at the boss's own position. Entering Pillar then lifts
    /// the model by pillarHeight and turns off the pawn collider, and leaving Pillar undoes both.
    /// </summary>
    private bool havePillarOnMe;

    /// <summary>
    /// Set when the last pillar closes while the boss stands on it. While it is set, SpecialEscape
    /// does nothing, and OnGameReset clears it.
    /// </summary>
    public bool shouldJumpOffPillar { get; set; }

    private bool isSpecialWeak;
    /// <summary>
    /// The escape lasts 0.2 s. Its speed ramps up over the first 10 % of that time and down over
    /// the last 45 %, peaking at 70 (see Update).
    /// </summary>
    private const float specialEscapeDuration = 0.2f;
    private const float specialEscapeMaxSpeed = 70f;
    private const float specialEscapeStartAccelerationPart = 0.1f;
    private const float specialEscapeEndDecelerationPart = 0.45f;
    private Vector3 specialEscapeDirection;

    public VFXWeaponCharge rightHandChargeVFX { get; set; }
    public VFXWeaponCharge headChargeVFX { get; set; }
    private int replaceAtInitialPosition;
    /// <summary>
    /// Starts in the past, so pattern changes can switch the state at once. OnGameReset sets it to
    /// the current frame + 1, which blocks those switches for the reset frame and the next one.
    /// </summary>
    private int ignoreWiseStateChangesThroughPatternsUntilFrame = -99;
    public float teleportComboGoToContactMaxDistance = 12f;
    public float pillarHeight = 2.1f;
    /// <summary>
    /// Negative means no weak window is running. HandleOnHit starts the window at
    /// specialWeakMaxDuration.
    /// </summary>
    private float specialWeakTimer = -1f;
    private float specialWeakMaxDuration = 5f;
    /// <summary>
    /// Negative means no escape is running. SpecialEscape sets it to specialEscapeDuration and
    /// Update counts it down.
    /// </summary>
    private float specialEscapeTimer = -1f;

    //===============================================
    public override AIBehaviorPattern currentPlayedPattern
    {
        get
        {
            return base.currentPlayedPattern;
        }
        set
        {
            // The checks read the outgoing pattern, before base stores the new value. Finishing a
            // land-on-pillar pattern enters Pillar. Finishing a teleport-combo pattern goes back
            // to Teleport, but only while the state is still TeleportCombo.
            if (value != this._currentPlayedPattern && this._currentPlayedPattern != null && UnityEngine.Time.frameCount > this.ignoreWiseStateChangesThroughPatternsUntilFrame)
            {
                if (this._currentPlayedPattern.GetCharacterSpecificBool(AIBehaviorPattern.SPEC_SETTINGS_LAND_ON_PILLAR))
                {
                    this.SwitchToWiseState(EWiseState.Pillar);
                }
                else if (this._currentPlayedPattern.GetCharacterSpecificBool(AIBehaviorPattern.SPEC_SETTINGS_TELEPORT_COMBO) && this.currentWiseState == EWiseState.TeleportCombo)
                {
                    this.SwitchToWiseState(EWiseState.Teleport);
                }
            }
            base.currentPlayedPattern = value;
        }
    }

    //===============================================
    public override void Awake()
    {
        base.Awake();
        currentPillars = new List<PillarGPE>();
        // Update snaps the pawn back to initialPosition on the first two arena frames where time
        // is running.
        replaceAtInitialPosition = 2;
    }
    public override void Start()
    {
        base.Start();
        aiPawn.guardianRenderer.SetManualDissolve(true);
        // Both child transforms must exist under this object, since their components are fetched
        // without a null check.
        rightHandChargeVFX = Helper.FindTransform(this.transform, "VFX_Wise_WeaponCharge_RightHand").GetComponent<VFXWeaponCharge>();
        headChargeVFX = Helper.FindTransform(this.transform, "VFX_Wise_WeaponCharge_Head").GetComponent<VFXWeaponCharge>();

        // These are static events, so OnDestroy must remove the same handlers. Otherwise a
        // destroyed controller would keep receiving calls.
        GameEventManager.OnOpenPillar += HandleOnOpenPillar;
        GameEventManager.OnClosePillar += HandleOnClosePillar;
        GameEventManager.OnHit += HandleOnHit;
    }
    public override void OnDestroy()
    {
        base.OnDestroy();

        GameEventManager.OnOpenPillar -= HandleOnOpenPillar;
        GameEventManager.OnClosePillar -= HandleOnClosePillar;
        GameEventManager.OnHit -= HandleOnHit;
    }

    public override void OnGameReset()
    {
        base.OnGameReset();

        // Pillars that are not ready to use are closed at once. The list is then emptied directly,
        // and every pillar is also told to close through GameEventManager.
        if (currentPillars != null && currentPillars.Count > 0)
        {
            foreach (var pillar in currentPillars)
            {
                if (!pillar.readyToUse)
                {
                    pillar.InstantClose();
                }
            }
            currentPillars.Clear();
        }
        
        havePillarOnMe = false;
        GameEventManager.CloseAllPillars();

        // Moving from Pillar to None restores the model position and collider and closes the
        // remaining pillars.
        SwitchToWiseState(EWiseState.None);
        ignoreWiseStateChangesThroughPatternsUntilFrame = Time.frameCount + 1;
        shouldJumpOffPillar = false;


        if (isSpecialWeak)
        {
            isSpecialWeak = false;
            GameEventManager.EndVFX(VFXTrigger.VFXTriggerEvent.Weak, gameObject);
            specialWeakTimer = -1f;
        }

        specialEscapeTimer = -1f;
    }

    public override void Update()
    {
        // Runs only while the game is in the Arena state and not paused, so the two snaps are not
        // used up during a pause.
        if (replaceAtInitialPosition > 0 && UnitySingleton<GameManager>.Instance.gameState == GameState.Arena && Time.timeScale > 0f)
        {
            --replaceAtInitialPosition;
            transform.position = this.initialPosition;
        }
        base.Update();

        // When the weak window expires without damage, the boss goes back to Teleport. It then
        // unfreezes projectiles, drops its current pattern and destroys every active projectile.
        // Damage taken first ends the window in ReceiveDamages instead.
        if (this.isSpecialWeak)
        {
            this.specialWeakTimer -= Time.deltaTime;
            if (this.specialWeakTimer < 0f)
            {
                this.isSpecialWeak = false;
                GameEventManager.EndVFX(VFXTrigger.VFXTriggerEvent.Weak, gameObject);
                this.specialWeakTimer = -1f;
                SwitchToWiseState(EWiseState.Teleport);
                UnitySingleton<GameManager>.Instance.frozenProjectiles = false;
                InterruptCurrentPattern();
                UnitySingleton<ActiveProjectilesManager>.Instance.DestroyAllActiveProjectiles();
            }
        }

        if (specialEscapeTimer > 0f)
        {
            specialEscapeTimer -= Time.deltaTime;
            // The timer is decremented before use and the block is entered only while it is
            // positive, so the last frame can see a negative value. The Min clamp turns that into
            // t = 1 and speed 0. Example: after 0.01 s, t = 0.05, coef = 0.5 and speed = 70 × 0.25
            // = 17.5. At t = 0.5, speed = 70. At t = 0.8, coef = 0.2 / 0.45 ≈ 0.444 and speed ≈
            // 13.8.
            float normalizedTime = Mathf.Min(1f, 1f - specialEscapeTimer / specialEscapeDuration);
            float coef = (normalizedTime < specialEscapeStartAccelerationPart ? normalizedTime / specialEscapeStartAccelerationPart : (normalizedTime > 1f - specialEscapeEndDecelerationPart ? (1f - normalizedTime) / specialEscapeEndDecelerationPart : 1f));
            // Squaring coef makes both the ramp up and the ramp down ease in rather than change
            // linearly.
            float speed = specialEscapeMaxSpeed * coef * coef;
            ExecuteMove(specialEscapeDirection, speed);
        }
    }

    //===============================================
    protected override void HandleOnRegenFullHP(float duration)
    {
        base.HandleOnRegenFullHP(duration);
        UnitySingleton<GameManager>.Instance.frozenProjectiles = false;
        // The phase's normalBossPhase must be a WisePhase, or this cast throws.
        if (((WisePhase)this.bossFightPhases.phases[this.currentPhaseNumber].bossPhaseContainer.normalBossPhase).includeTeleportAndPillarPhases)
        {
            this.SwitchToWiseState(EWiseState.Teleport);
        }
    }

    public override void PhaseDidChange()
    {
        UnitySingleton<GameManager>.Instance.frozenProjectiles = false;
        // The state is chosen before base.PhaseDidChange runs. Phases without teleport and pillar
        // parts start in Normal.
        if (((WisePhase)this.bossFightPhases.phases[this.currentPhaseNumber].bossPhaseContainer.normalBossPhase).includeTeleportAndPillarPhases)
        {
            this.SwitchToWiseState(EWiseState.Teleport);
        }
        else
        {
            this.SwitchToWiseState(EWiseState.Normal);
        }
        base.PhaseDidChange();

    }

    public void PlaySpecialPattern(EWiseSpecialPattern patternId)
    {
        currentSpecialPattern = patternId;
        // The id parameter is written before the trigger is set, so it is already in place when
        // the trigger fires.
        SetAnimParameter(UnitySingleton<HashManager>.Instance.PSpecialPatternId, (int)currentSpecialPattern);
        SetAnimTrigger(UnitySingleton<HashManager>.Instance.TSpecialPattern);
    }


    protected override void CreateMoveEnumsDict()
    {
        _movesEnums = new Dictionary<string, Enum>();
        // Keys are the enum member names, which are unique, so Add cannot meet a duplicate here.
        foreach (var value in Enum.GetValues(typeof(EWiseSpecialPattern)))
        {
            _movesEnums.Add(value.ToString(), (Enum)value);
        }
    }

    public override bool PlaySpecialPattern(string enumName)
    {
        EWiseSpecialPattern enumId = EWiseSpecialPattern.None;
        // An unknown or null name throws on lookup. The exception is logged as a warning, enumId
        // stays None and the method returns false. Passing "None" also returns false.
        try
		{
			enumId = (EWiseSpecialPattern)movesEnums[enumName];
		}
        catch
        {
            Debug.LogWarning("Error while parsing " + enumName);
        }
		if (enumId != EWiseSpecialPattern.None)
		{
            CheckCurrentSpecialPatternForNextSpecialPattern(enumName);
            PlaySpecialPattern(enumId);
			return true;
		}
        return false;
    }

    public override void StopSpecialPattern()
    {
        base.StopSpecialPattern();
        currentSpecialPattern = EWiseSpecialPattern.None;
    }

    public void SwitchToWiseState(EWiseState newState)
    {
        // Returning early keeps the exit and entry actions below from running twice for the same
        // state.
        if (newState == _currentWiseState)
        {
            return;
        }

        // The exit actions of the old state run first, then the entry actions of the new one.
        switch (_currentWiseState)
        {
            case EWiseState.Pillar:
                // Leaving Pillar always resets the model offset and turns the collider back on,
                // whether or not the boss stood on a pillar.
                this.pawn.model.transform.localPosition = new Vector3(0F, 0F, 0F);
                SetAIPawnColliderActive(true);
                CloseAllPillars();
                break;
            case EWiseState.TeleportCombo:
                // Only the move from TeleportCombo to Normal drops the running pattern.
                // TeleportCombo to Teleport keeps it.
                if(newState == EWiseState.Normal)
                {
                    InterruptCurrentPattern();
                }
                break;

            default:
                break;
        }

        _currentWiseState = newState;

        switch (_currentWiseState)
        {
            case EWiseState.Pillar:
                // The model is lifted only when the pillar stands under the boss. The running
                // pattern is dropped either way.
                if (havePillarOnMe)
                {
                    this.pawn.model.transform.localPosition = new Vector3(0F, pillarHeight, 0F);
                    SetAIPawnColliderActive(false);
                }
                InterruptCurrentPattern();
                GameEventManager.RequestAdditionalBehaviorTreeTick();
                break;

            case EWiseState.Normal:
                // Normal inside a teleport and pillar phase freezes projectiles. currentPhase must
                // be a WisePhase for this cast.
                if (((WisePhase)currentPhase).includeTeleportAndPillarPhases)
                {
                    UnitySingleton<GameManager>.Instance.frozenProjectiles = true;
                    InterruptCurrentPattern();
                }
                break;

            default:
                break;
        }
        // Runs after every real state change.
        ResetPatternDelays(false);
    }

    //===============================================
    protected override void HandleChangePhaseStart()
    {
        base.HandleChangePhaseStart();

        if (currentPhaseNumber == 1)
        {
            GameEventManager.BreakAllRockShieldBlocks();
        }
    }

    //===============================================
    public void OpenPillars(List<string> pillarsPositions, int pillarIndex = -1)
    {
        // Example: the default pillarIndex of -1, or an index past the end of pillarPrefabs, picks
        // pillarPrefab.
        GameObject prefab = (pillarPrefabs != null && pillarIndex >= 0 && pillarIndex < pillarPrefabs.Length) ? pillarPrefabs[pillarIndex] : pillarPrefab;

        // A null list, an empty list, or a single empty string each mean one pillar at the boss's
        // own position.
        if (pillarsPositions == null || pillarsPositions.Count == 0 || (pillarsPositions.Count == 1 && string.IsNullOrEmpty(pillarsPositions[0])))
        {
            havePillarOnMe = true;
            
            PillarGPE.OpenPillar(prefab,base.transform.position);
        }
        else
        {
            havePillarOnMe = false;
            for (int i = 0; i < pillarsPositions.Count; ++i)
            {
                string pillarPosition = pillarsPositions[i];
                // Empty entries and unknown waypoint names are logged and skipped, and the other
                // pillars still open.
                if (!string.IsNullOrEmpty(pillarPosition))
                {
                    var waypoint = UnitySingleton<WaypointsManager>.Instance.GetWaypoint(pillarPosition);
                    if (waypoint != null)
                    {
                        PillarGPE.OpenPillar(prefab, waypoint.transform.position);
                    }
                    else
                    {
                        Debug.LogError("Asking to open pillar on game object " + pillarPosition + " but it was not found in scene.");
                    }
                }
                else
                {
                    Debug.LogError("Raise pillar event has an empty position along with others, which is not possible.");
                }
            }

        }
    }

    public void CloseAllPillars()
    {
        if (currentPillars != null && currentPillars.Count > 0)
        {
            
            // The loop moves on only because each Close() leads to HandleOnClosePillar removing
            // that pillar from the list. Index 0 is closed each time for that reason.
            while(currentPillars.Count > 0)
            {
                currentPillars[0].Close();
            }
        }
    }

    private void HandleOnOpenPillar(PillarGPE pillar)
    {
        currentPillars.Add(pillar);
    }
    private void HandleOnClosePillar(PillarGPE obj)
    {
        currentPillars.Remove(obj);

        // When the last pillar closes during the Pillar state, the boss moves to TeleportCombo.
        // The jump-off flag is set only if it stood on a pillar. Leaving Pillar then calls
        // CloseAllPillars, which finds the list already empty.
        if (this._currentWiseState == EWiseState.Pillar && currentPillars.Count == 0)
        {
            if (havePillarOnMe)
            {
                shouldJumpOffPillar = true;
                havePillarOnMe = false;
            }
            
            SwitchToWiseState(EWiseState.TeleportCombo);
        }
    }
    public bool HasRemainingPillar()
    {
        return (currentPillars != null && currentPillars.Count > 0);
    }

    //===============================================
    public void SpecialEscape(BossPhase.EAttackType attackType)
    {
        // An escape starts only when all of these hold: no teleport is in progress, no escape is
        // running, an Attack pattern is playing, the pawn state is doing a special pattern and can
        // defend against this attack, and no jump-off is pending.
        if (!this.isTeleporting && this.specialEscapeTimer < 0f && this.currentPlayedPattern != null && this.currentPlayedPattern.patternType == BossPhase.EPatternType.Attack && this.pawnStateController.currentState.IsDoingSpecialpattern() && this.pawnStateController.currentState.CanDefend(attackType) && !this.shouldJumpOffPillar)
        {
            this.specialEscapeTimer = specialEscapeDuration;
            this.specialEscapeDirection = Vector3.zero;
            Transform playerTransform = UnitySingleton<PawnManager>.Instance.GetCurrentPlayerGameObject().transform;
            Vector3 fromPlayerToMeNormalized = (this.transform.position - playerTransform.position).normalized;
            // Slash attacks first try straight away from the player. The path must be clear for 10
            // units, or the direction stays zero.
            if (BossPhase.IsSlash(attackType) && !Helper.IsPathBlocked(this.transform.position, this.transform.position + fromPlayerToMeNormalized * 10f, true, false))
            {
                this.specialEscapeDirection = fromPlayerToMeNormalized;
            }
            if (Helper.IsZero(this.specialEscapeDirection))
            {
                // Otherwise the direction is rotated 90° about up, falling back to -90° if that
                // path is blocked. The -90° path is not checked. Example: with the player at the
                // origin and the boss at (0,0,5), away is (0,0,1), +90° gives (1,0,0) and -90°
                // gives (-1,0,0).
                this.specialEscapeDirection = Quaternion.AngleAxis(90f, Vector3.up) * fromPlayerToMeNormalized;
                if (Helper.IsPathBlocked(this.transform.position, this.transform.position + this.specialEscapeDirection * 10f, true, false))
                {
                    this.specialEscapeDirection = Quaternion.AngleAxis(-90f, Vector3.up) * fromPlayerToMeNormalized;
                }
            }
        }
    }
    //===============================================
    private void HandleOnHit(HitResolution hitResolution)
    {
        // The handler acts only on this boss's own hits, and only when the hit was parried during
        // TeleportCombo and carries the SpecialHitToParry flag.
        if (hitResolution.instigatorPawnOwner == pawn && currentWiseState == EWiseState.TeleportCombo && hitResolution.parried && (hitResolution.hitProperties.specialProperty & HitProperties.ESpecialProperty.SpecialHitToParry) != 0)
        {
            SwitchToWiseState(EWiseState.Normal);
            // The weak window opens only in the final phase. Example: with 3 phases, that is index
            // 2.
            if (this.currentPhaseNumber == bossFightPhases.phases.Count - 1)
            {
                InterruptCurrentPattern();
                isSpecialWeak = true;
                specialWeakTimer = specialWeakMaxDuration;
                GameEventManager.StartVFX(VFXTrigger.VFXTriggerEvent.Weak, gameObject);
            }
        }
    }

    //===============================================
    public override void ReceiveDamages(float damage, HitResolution hitResolution)
    {
        base.ReceiveDamages(damage, hitResolution);

        // Damage during the weak window ends it, clears projectiles, and starts the melee sequence
        // and the boss's last hit.
        if (isSpecialWeak)
        {
            isSpecialWeak = false;
            specialWeakTimer = -1f;
            GameEventManager.EndVFX(VFXTrigger.VFXTriggerEvent.Weak, gameObject);

            UnitySingleton<ActiveProjectilesManager>.Instance.DestroyAllActiveProjectiles();
            GameEventManager.TriggerMeleeSequence(meleeSequenceId);
            GameEventManager.BossLastHit();
        }
    }

    //===============================================
    public override bool CanDefend(BossPhase.EAttackType attackType)
    {
        // The boss cannot defend while weak or while in Pillar, Teleport or TeleportCombo.
        // Otherwise base decides.
        return !isSpecialWeak && currentWiseState != EWiseState.Pillar && currentWiseState != EWiseState.Teleport && currentWiseState != EWiseState.TeleportCombo && base.CanDefend(attackType);
    }

    public override bool CanBeHit(HitResolution hitResolution)
    {
        if (currentWiseState == EWiseState.Pillar || currentWiseState == EWiseState.Teleport || currentWiseState == EWiseState.TeleportCombo)
        {
            return false;
        }
        return base.CanBeHit(hitResolution);
    }

    //===============================================
    public override bool HasCCM()
    {
        // Returns false in stance 1 and in the final phase. Example: with 3 phases, index 2
        // returns false.
        return !(currentStance == 1 || currentPhaseNumber == bossFightPhases.phases.Count - 1);
    }

    //===============================================
    public override EDamage ProcessDamageResolution(ref HitResolution hitResolution)
    {
        // While weak, hits of any type other than Sword are reported as a parry success and deal
        // no damage.
        if (isSpecialWeak && hitResolution.hitProperties.type != HitProperties.EHitType.Sword)
        {
            GameEventManager.ParrySuccess(pawn.gameObject, hitResolution);
            return EDamage.None;
        }

        return (currentWiseState == EWiseState.Pillar || currentWiseState == EWiseState.Teleport || currentWiseState == EWiseState.TeleportCombo) ? EDamage.None : base.ProcessDamageResolution(ref hitResolution);
    }

    //===============================================
    public override bool IsUnstoppable()
    {
        // On Medium difficulty the first phase is always unstoppable.
        return currentWiseState == EWiseState.TeleportCombo || currentWiseState == EWiseState.Pillar || (UnitySingleton<GameManager>.IsAvailable() && UnitySingleton<GameManager>.Instance.CurrentDifficulty == GameDifficulty.Medium && currentPhaseNumber == 0) || base.IsUnstoppable();
    }

    //===============================================
    public override bool WaitForPawnOnGroundToStartPhaseChange (int comingPhase)
	{
		// Going into phase 1 of a multi-phase fight does not wait for the pawn to be on the
		// ground. Every other change asks base.
		return (comingPhase == 1 && this.bossFightPhases.phases.Count > 1) ? false : base.WaitForPawnOnGroundToStartPhaseChange (comingPhase);
	}

    //===============================================
    public override int GetMaxChainedHitsDefensePatternId(BossPhase.EAttackType at)
    {
        // The three untouchable states return the fixed id -4 without asking base.
        return (currentWiseState == EWiseState.Pillar || currentWiseState == EWiseState.Teleport || currentWiseState == EWiseState.TeleportCombo) ? -4 : base.GetMaxChainedHitsDefensePatternId(at);
    }
    public override bool ShouldBeAutoAimedByBullets()
    {
        // Auto-aim is turned off only during Pillar when the boss is not on a pillar. Every other
        // case allows it.
        bool canAim = !(_currentWiseState == EWiseState.Pillar && !havePillarOnMe);
        return canAim;
    }
    public override float GetSpecificGoToContactGlobalMaxDistance()
    {
        // TeleportCombo uses teleportComboGoToContactMaxDistance, 12 by default. Every other state
        // returns -1.
        return currentWiseState == EWiseState.TeleportCombo ? teleportComboGoToContactMaxDistance : -1F;
    }
    public override bool HasSpecialWeakForFightEnd()
    {
        return true;
    }
}
