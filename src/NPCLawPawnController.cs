/*
 * Drives the Law boss on top of the shared AI pawn controller. It maps Law's stance to the
 * sequences used for phase change, game over and melee, and tracks slash and parry state for the
 * counter-attack tutorial. It plays special patterns through animator integer IDs and steers the
 * left arm's look-at target. It also switches the stick's visuals and the dissolve effect during
 * teleports and non-destructible projectiles. Start subscribes to hit and fury-end events and
 * OnDestroy removes the same two handlers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Controller for the Law boss enemy
/// </summary>
public class NPCLawPawnController : AIPawnController
{
    /// <summary>
    /// Special patterns enum, do not change (since it's stored by integer value in .anim files)
    /// </summary>
    public enum ELawSpecialPattern
    {
        /// <summary>
        /// None is 0 and means no pattern. PlaySpecialPattern rejects it.
        /// </summary>
        None,
        /// <summary>
        /// Unassigned members take the previous value plus one. For example, Stance1GunShotBasic is
        /// 4 and Stance1QuickDashRight is 27. Inserting a member without an explicit value would
        /// shift every implicit value after it.
        /// </summary>
        BasicIdle = 2,                //2
        Stance1BasicGapCloserForward = 3,    //3
        Stance1GunShotBasic,
        Stance1AngularWave = 6,
        Stance1ComboB = 15,
        Stance1ComboF = 19,
        Stance1BasicGapCloserBackward = 23,
        Stance1QuickDashLeft = 26,        // 26
        Stance1QuickDashRight,        // 27
        Stance3WideSlashFront = 43,
        Stance2SwipeSlashComboA = 46,        //46
        Stance2SwipeSlashComboB,
        Stance2SwipeSlashComboC,
        Stance2SwipeSlashComboD,
        Stance1ParrySimple = 59,
        Stance2GunShotSwipeBackForth = 62,
        GuardDefense = 66,
        Stance2Yoyo,
        TeleportIn,
        TeleportOut,
        Stance3WideSlashRL = 74,
        IdleCCM,
        Stance2Boomerang,
        GuardEnd,
        Stance1ShootDashLeft,
        Stance1ShootDashRight,
        TeleportCenter = 81,
        TeleportNear = 84,
        ParryCounterAttack,
        dashContact = 87,
        Stance1DashGapCloserForward,
        Stance1DashAttackHit = 92,
        Stance2ChargedSlash,
        TauntUp1,
        Fury = 98,
        TeleportOOC,
        TauntStart,
        Stance2AngularWave,
        Stance3AngularWave,
        Stance1GunShotStrafe,
        TauntfuryCCM = 108,
        Stance3WideHugeSlashFront = 111,
        TeleportNorth,
        IdleKeepDistance = 113,

        /// <summary>
        /// The tutorial block continues from 113 with no explicit values, so it runs from 114 to
        /// 128.
        /// </summary>
        TutorialGunShotBasic,       //114
        TutorialIdle,               //115
        TutorialReadyToParry,       //116
        IdleShort,                  //117
        TutorialEndGunShotBasic,    //118
        TutorialGuard,              //119
        TutorialEndGuard,           //120
        TutorialAngularWave,        //121
        TutorialSwipeSlash1,        //122
        TutorialSwipeSlash2,        //123
        TutorialGunCharge,          //124
        TutorialEndReadyToParry,    //125
        TutorialDashRightShoot,     //126
        TutorialDashLeftShoot,      //127
        TutorialLimitWave,          //128

        /// <summary>
        /// These three take 129, 130 and 131. The next explicit value is 134.
        /// </summary>
        Stance1DashGapCloserBackward,
        GapCloserTeleport,
        ReflectBullet,

        TutorialDashAttack = 134,   //134
        Stance1ComboA,              //135
        TutorialParryCounterAtk,    //136

        TeleportCCMNear = 137,      //137
        Stance2SwipeSlash2ComboA,   //138
        Stance2SwipeSlash2ComboB,   //139
        Stance2SwipeSlash2ComboC,   //140
        Stance2SwipeSlash2ComboD,   //141
        TutorialComboB,             //142
        Stance1DashAttackGrab,      //143

        /// <summary>
        /// This block runs from 144 to Stance1QuickDashBack at 152.
        /// </summary>
        TauntUp2 = 144,
        TauntUp3,
        TauntDown1,
        TauntKo1,
        TauntDown2,
        TauntDown3,
        TauntKo2,
        TauntKo3,
        Stance1QuickDashBack,
    }

    private ELawSpecialPattern currentSpecialPattern = ELawSpecialPattern.None;

    /// <summary>
    /// This getter compares the stance of the current phase with the stance of the previous phase.
    /// A negative phase number counts as stance 1. Phase 0 has no previous phase, so its previous
    /// stance counts as 1. For example, if phase 0 is stance 2, the result is Law1To2. Any stance
    /// other than 1, 2 or 3 gives None.
    /// </summary>
    public override PhaseChangeSequenceId phaseChangeSequenceId {
        get {
            int thisStance = (currentPhaseNumber < 0) ? 1 : bossFightPhases.phases[currentPhaseNumber].bossPhaseContainer.stance;
            int prevStance = (currentPhaseNumber <= 0) ? 1 : bossFightPhases.phases[currentPhaseNumber - 1].bossPhaseContainer.stance;

            switch (thisStance) {
                case 1:
                    return PhaseChangeSequenceId.Law1To1;
                case 2:
                    return prevStance == 1 ? PhaseChangeSequenceId.Law1To2 : PhaseChangeSequenceId.Law3To2;
                case 3:
                    return prevStance == 2 ? PhaseChangeSequenceId.Law2To3 : PhaseChangeSequenceId.Law1To3;
                default:
                    return PhaseChangeSequenceId.None;
            }
        }
    }

    /// <summary>
    /// This getter uses the live stance. An unknown stance falls back to the generic sequence.
    /// </summary>
    public override GameOverSequenceId gameOverSequenceId {
        get {
            switch (_currentStance) {
                case 1:
                    return GameOverSequenceId.LawStance1;
                case 2:
                    return GameOverSequenceId.LawStance2;
                case 3:
                    return GameOverSequenceId.LawStance3;
                default:
                    return GameOverSequenceId.Generic;
            }
        }
    }

    public override MeleeSequenceId meleeSequenceId {
        get {
            switch (_currentStance) {
                case 1:
                    return MeleeSequenceId.LawStance1;
                case 2:
                    return MeleeSequenceId.LawStance2;
                case 3:
                    return MeleeSequenceId.LawStance3;
                default:
                    return MeleeSequenceId.Generic;
            }
        }
    }

    public HeadLookController leftArmLookController { get; set; }

    public VFXWeaponCharge gunChargeVFX { get; set; }

    public VFXWeaponCharge stickChargeVFX { get; set; }

    public VFXLawStick stickVFX { get; set; }

    public bool parryCounterAttackTuto { get; set; }

    public bool resetParryCounterAttackTutoAtNextPattern { get; set; }

    public int remainingSlashesAmountInCurrentMove { get; set; }

    public bool didParryLastSlashInCurrentMove { get; set; }

    public bool tutoDefendIfMCHitInPattern { get; set; }

    public bool tutoDefendIfMCHitInPatternMCWasHit { get; set; }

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
            if (value != null)
            {
                if (parryCounterAttackTuto)
                {
                    // The value -1 tells SetSwordHitProperties to read the slash count from the
                    // pawn state at the next hit.
                    remainingSlashesAmountInCurrentMove =  -1; // Will be set at next hit frame, or we're in a tuto (Counter)
                    didParryLastSlashInCurrentMove = false;

                    // A reset request is used only once. The pattern that consumes it still gets
                    // the counters reset above.
                    if (resetParryCounterAttackTutoAtNextPattern)
                    {
                        parryCounterAttackTuto = false;
                        resetParryCounterAttackTutoAtNextPattern = false;
                    }
                }
            }
            // This runs before the base setter, so _currentPlayedPattern is still the outgoing
            // pattern. The tutorial defend flag ends with that pattern.
            if (_currentPlayedPattern != null)
            {
                if (tutoDefendIfMCHitInPattern)
                {
                    tutoDefendIfMCHitInPattern = false;
                }
            }
            base.currentPlayedPattern = value;
        }
    }

    public override void Awake()
    {
        base.Awake();
        // Each of these child transforms is found by name, so the prefab must contain them.
        leftArmLookController = Helper.FindTransform(transform, "LeftHandLookController").GetComponent<HeadLookController>();
        gunChargeVFX = Helper.FindTransform(transform, "VFX_Law_WeaponCharge_Gun").GetComponent<VFXWeaponCharge>();
        stickChargeVFX = Helper.FindTransform(transform, "VFX_Law_WeaponCharge_Stick").GetComponent<VFXWeaponCharge>();
        stickVFX = Helper.FindTransform(transform, "VFX_Law_Stick").GetComponent<VFXLawStick>();

        // Both weapon charge effects start switched off.
        gunChargeVFX.SetCharge(false);
        stickChargeVFX.SetCharge(false);
    }

    public override void Start()
    {
        base.Start();

        aiPawn.guardianRenderer.SetManualDissolve(true);

        // These handlers are removed in OnDestroy, so events are not delivered to a destroyed
        // controller.
        GameEventManager.OnReceiveHit += OnReceiveHitForDodgeStrongside;
        GameEventManager.OnBossFuryEnds += HandleOnBossFuryEnds;
    }

    public override void OnDestroy()
    {
        GameEventManager.OnBossFuryEnds -= HandleOnBossFuryEnds;
        GameEventManager.OnReceiveHit -= OnReceiveHitForDodgeStrongside;
        
        base.OnDestroy();
    }

    public override void OnGameReset()
    {
        base.OnGameReset();
    }

    public override void Update()
    {
        base.Update();
    }

    void HandleOnBossFuryEnds()
    {
        GameEventManager.StartVFX(VFXTrigger.VFXTriggerEvent.Law_FlyingCircle_FuryEnd, gameObject);
    }

    /// <summary>
    /// Returns wether or not the pawn controller is ready to defend
    /// </summary>
    /// <param name="attackType">The attack type</param>
    /// <returns>True if it's ready to take the hits back</returns>
    public override bool CanDefend(BossPhase.EAttackType attackType)
    {
        // The checks run in priority order. The tutorial parry rule applies first, but not while a
        // hit animation plays. Next, Law defends if the player was hit during a pattern flagged
        // for that. Otherwise the base rule decides.
        if (parryCounterAttackTuto && !pawnStateController.currentState.IsPlayingHitAnimation())
        {
            return CanDefendRelatedToTuto();
        }
        if (tutoDefendIfMCHitInPattern && tutoDefendIfMCHitInPatternMCWasHit)
        {
            return true;
        }
        return base.CanDefend(attackType);
    }

    /// <summary>
    /// Specificity of Law for the tutorials
    /// </summary>
    /// <returns>True if it's ready to take a hit back for the tutorial</returns>
    public bool CanDefendRelatedToTuto()
    {
        if (pawnStateController.currentState is AutoGeneratedPawnState)
        {
            // Can only parry once per Gun - SwipeSlash - Gun
            return !didParryLastSlashInCurrentMove;
        }
        return true;
    }

    public override void SetSwordHitProperties(HitProperties newHitProperties)
    {
        if (remainingSlashesAmountInCurrentMove < 0)
        {
            remainingSlashesAmountInCurrentMove = ((AutoGeneratedPawnState)pawnStateController.currentState).GetSlashesAmount();
        }
        remainingSlashesAmountInCurrentMove--;
        base.SetSwordHitProperties(newHitProperties);
    }

    public override void PhaseDidChange()
    {
        base.PhaseDidChange();
    }

    public override void EnableHeadLookController(bool enable)
    {
        // The left arm tracks a target only while a pattern is playing and that pattern has the
        // left-arm look-at flag set.
        leftArmLookController.enabled = enable && currentPlayedPattern != null && currentPlayedPattern.GetCharacterSpecificBool(AIBehaviorPattern.SPEC_SETTINGS_LOOK_AT_LEFT_ARM);
        // If the look controller was not updated during the last frame, the target is placed 5
        // units along the arm's downward axis. The arm then starts from its current pose instead
        // of an old target.
        if (leftArmLookController.enabled && (Time.time - lastHeadLookControllerUpdate) > Time.deltaTime && leftArmLookController.enabled)
        {
            leftArmLookController.target = -leftArmLookController.segments[0].lastTransform.up * 5f + leftArmLookController.segments[0].lastTransform.position;
        }
        base.EnableHeadLookController(enable);
    }

    Vector3 lastLeftArmRelativeTarget;
    public override bool ExecuteLookAtUpdate(Vector3 lookTarget, float specificHeadSpeed = -1f, float specificBodySpeed = -1f)
    {
        // The arm target is stored relative to the pawn. ExecuteSpecificLookAtUpdate adds it back
        // to the pawn's position, so the target moves with the pawn.
        lastLeftArmRelativeTarget = leftArmLookController.target - transform.position;
        return base.ExecuteLookAtUpdate(lookTarget, specificHeadSpeed, specificBodySpeed);
    }

    protected override void ExecuteSpecificLookAtUpdate(Vector3 lookTarget, float effectiveHeadRotationSpeed)
    {
        if (leftArmLookController.enabled)
        {
            leftArmLookController.target = transform.position + lastLeftArmRelativeTarget;
            Vector3 leftArmLookTarget = lookTarget;
            // The arm turns toward the look target at most at the head rotation speed. For
            // example, a 90° gap at 180°/s takes 0.5 s. With a 0.02 s frame, the arm moves 4% of
            // the way in that frame. A zero speed or a zero angle makes the target jump straight
            // to the look target.
            if (effectiveHeadRotationSpeed > 0f)
            {
                float angleDiff = Vector3.Angle(leftArmLookController.target - transform.position, lookTarget - transform.position);
                float timeToNewTarget = angleDiff / effectiveHeadRotationSpeed;
                if (timeToNewTarget > 0f)
                {
                    float progressionMaxSpeed = Mathf.Min(1f, (Time.deltaTime) / (timeToNewTarget));
                    leftArmLookTarget = transform.position + Helper.Vector3HorizontalCircularVerticalNormalSlerp(leftArmLookController.target - transform.position, lookTarget - transform.position, progressionMaxSpeed);
                }
            }
            leftArmLookController.target = leftArmLookTarget;
        }
    }

    public void PlaySpecialPattern(ELawSpecialPattern patternId)
    {
        currentSpecialPattern = patternId;
        // The Animator receives the enum as an integer, which is why the enum values must stay
        // fixed.
        SetAnimParameter(UnitySingleton<HashManager>.Instance.PSpecialPatternId, (int)currentSpecialPattern);
        SetAnimTrigger(UnitySingleton<HashManager>.Instance.TSpecialPattern);
    }

    /// <summary>
    /// Takes the enumeration for special patterns and creates a dictionary
    /// </summary>
	protected override void CreateMoveEnumsDict()
    {
        _movesEnums = new Dictionary<string, Enum>();
        // Each name becomes a key. If two members shared a value, both would give the same
        // ToString result and Add would throw.
        foreach (ELawSpecialPattern value in Enum.GetValues(typeof(ELawSpecialPattern)))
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
        ELawSpecialPattern patternId = ELawSpecialPattern.None;
        try
        {
            // An unknown name makes the dictionary indexer throw. The exception is logged, the
            // pattern stays None, and the method returns false. Passing "None" also returns false.
            patternId = (ELawSpecialPattern)movesEnums[enumName];
        }
        catch
        {
            Debug.LogWarning("Error while parsing " + enumName);
        }
        if (patternId != ELawSpecialPattern.None)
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
        // Clearing the pattern after the base stop leaves no stale ID for the next call.
        currentSpecialPattern = ELawSpecialPattern.None;
    }

    protected override void OnNonDestructibleProjectile(bool start)
    {
        // The stick's area effect follows the start and end of a non-destructible projectile.
        stickVFX.EnableAoe(start);
    }

    public bool IsStickVisible()
    {
        // Stick is only visible during a special teleport during a swipe slash from Stance2SwipeSlash1
        return !isTeleporting || GetNonDestructibleProjectileRemainingTime() > 0f;
    }


    public override void SetTeleportGlobalDissolve(float dissolve)
    {
        // While a non-destructible projectile is active, only the body and circle parts dissolve,
        // so the stick stays visible. Otherwise the stick's glow and maces are switched off and
        // the whole model dissolves.
        if (GetNonDestructibleProjectileRemainingTime() > 0f)
        {
            aiPawn.guardianRenderer.SetDissolve("Body", dissolve);
            aiPawn.guardianRenderer.SetDissolve("CircleMetal", dissolve);
            aiPawn.guardianRenderer.SetDissolve("CircleEnergy", dissolve);
        }
        else
        {
            stickVFX.EnableGlow(false);
            stickVFX.EnableMaces(false);
            
            aiPawn.guardianRenderer.SetGlobalDissolve(dissolve);
        }
    }

    protected override float GetStuckAgainstEdgeSecurityDistance()
    {
        // In the last phase he is closer to the arena limits
        return (bossFightPhases != null && currentPhaseNumber == bossFightPhases.phases.Count - 1) ? 3.5f : base.GetStuckAgainstEdgeSecurityDistance();
    }

    void OnReceiveHitForDodgeStrongside(GameObject go)
    {
        // Only hits on the player count, and only while the tutorial flag is set. The flag set
        // here makes CanDefend return true.
        if (go == PawnManager.Instance.GetPlayerGameObject(GameState.Arena) && tutoDefendIfMCHitInPattern)
        {
            tutoDefendIfMCHitInPatternMCWasHit = true;
        }
    }
}
