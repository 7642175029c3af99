/*
 * Runs a boss pawn on top of AIPawnController: it maps the phase number to sequence ids, plays
 * special patterns by writing an enum id to the animator, manages a weak state tied to fury
 * patterns, and drives an optical camouflage each frame. The currentPlayedPattern setter arms the
 * weak state when a fury pattern starts and enters it when that pattern is replaced. While weak,
 * only sword hits land, and the next damage zeroes hp and starts the melee and last-hit sequences.
 * Update calls UpdateCamo, which picks a camo level from stun, MPE events, the hit reveal or the
 * phase, then eases Transition and Opacity toward it. ReceiveDamages resets the camo to fully
 * visible.
 */
using System.Collections.Generic;
using UnityEngine;

public class NPCBernardPawnController : AIPawnController
{
    /// <summary>
    /// The numbers are sent to the animator as ints, so they must stay fixed. Explicit values
    /// restart the counting: None is 0 and RunGapCloser is 2, so no member has 1. Counting on from
    /// 2 gives Stance1ShootPattern1A 13 and DashGapCloserBackward 15, leaving 14 empty. Likewise 30
    /// and 55 have no member, and no two members share a value.
    /// </summary>
    public enum EBernardSpecialPattern
    {
        None = 0,

        RunGapCloser = 2,
        JumpGapCloser,
        IdleTaunt2,
        IdleTaunt1,
        IdleSwordReady,
        IdleBasicIdle,

        DashGapCloserForward,

        Stance1ParrySimple,
        Stance1ComboE1,
        Stance1QuickDashLeft,
        Stance1QuickDashRight,
        Stance1ShootPattern1A,

        DashGapCloserBackward = 15,

        Stance1ShootPattern6B,
        Stance1SpecialArenaPattern1A,
        Stance1DashAttack1,
        Stance1SpecialArenaPattern1B,
        Stance1TauntComeOn1,
        Stance1TauntDeath1,
        Stance1TeleportAround,
        Stance1ChargedShootEnd1,
        Stance1ShootPattern1B,
        Stance1ParryReflect1,
        Stance1ParryCounterAttack1,
        Stance1ComboG1,
        Stance1QuickDashBackward,
        Stance1TeleportOutOfCorner,

        Stance1TeleportClose = 31,

        Stance1UltraArenaPattern1A,
        Stance1TeleportCenter,
        Stance1DashShootLeft1,
        Stance1DashShootRight1,
        Stance1SpecialCCMPattern1B,
        Stance1ShootPattern2A,
        Stance1ShootPattern2B,
        Stance1SpecialArenaPattern2A1,
        Stance1SpecialArenaPattern2A2,
        Stance1UltraArenaPattern2A,
        Stance1SpecialArenaPattern2B,
        Stance1DashShootLeft2,
        Stance1DashShootRight2,
        Stance1ParryCounterAttack2A,
        Stance1CCMSwipeSlash2,
        Stance1ParryCounterAttack2B,
        Stance1SpecialCCMPattern2,
        Stance1DashAttack3,
        Stance1ComboE3,
        Stance1ShootPattern3A,
        Stance1ShootPattern3B,
        Stance1SpecialArenaPattern3A,
        Stance1TeleportFar,

        Stance1UltraArenaPattern3A = 56,

        TeleportGapCloser,

        Stance1SpecialArenaPattern3B,
        Stance1ShootPattern3RecoverA,
        Stance1ParryCounterAttack3,
        Stance1SpecialCCMPattern3B,
        Stance1ComboK1,
        Stance1ComboK2,
        Stance1ShootPattern4A,
        Stance1ShootPattern4B,
        Stance1DashShootRight4,
        Stance1DashShootLeft4,
        Stance1SpecialArenaPattern4A,
        Stance1SpecialArenaPattern4B,
        Stance1SpecialCCMPattern4A,
        Stance1CCMSwipeSlash4,
        Stance1ComboPattern4,
        Stance1ShootPattern5A,
        Stance1ShootPattern5B,
        Stance1SpecialArenaPattern5B,
        Stance1SpecialArenaPattern5A,
        Stance1UltraArenaPattern5A,
        Stance1ParryReflect2,
        Stance1ParryReflect3,
        Stance1ParryCounterAttack5,
        Stance1CCMPattern5A,
        Stance1SpecialCCMPattern5A,

        Stance1UltraArenaPattern4A = 83,

        Stance1CCMPattern5B,
        Stance1DefenseBullet6A,
        Stance1DefenseBullet6B,
        Stance1ShootPattern6A,
        Stance1UltraArenaPattern6A,
        Stance1SpecialArenaPattern6A,
        Stance1SpecialArenaPattern6B1,
        Stance1SpecialArenaPattern6B2,
        Stance1CCMPattern6A,
        Stance1CCMPattern6B,
        Stance1CCMPattern6C,
        Stance1DefenseBullet7A,
        Stance1DefenseBullet7B,
        Stance1ShootPattern7B,
        Stance1ShootPattern7A,

        ComboArenaPattern7A = 99,

        Stance1CamoClose,
        Stance1SpecialArenaPattern7A,
        Stance1CamoCenter,
        Stance1SpecialArenaPattern7B,
        Stance1UltraArenaPattern7A,
        Stance1ShootPattern8A1Start,
        Stance1ShootPattern8A2IdleA,
        Stance1ShootPattern8A2IdleB,
        Stance1DashAttack8,
        Stance1DashAttackFeint8,
        Stance1ComboB8,
        Stance1CCMPattern8A1,
        Stance1ParryCounterAttack8A,
        Stance1ParryCounterAttack8B,
        Stance1ParryCounterAttack8C,
        Stance1ComboBFeint8,
        Stance1ComboA,
        Stance1FuryStart,
        Stance1FuryEnd,
        Stance1TeleportNear,
        Stance1TeleportSouth,
        Stance1SpecialCCMPattern1A,
        stance1ShootPattern1C,
        Stance1CamoAround,
        Stance1CCMPattern8A3,
        Stance1CCMPattern8A2,

        Stance1ShootPattern2C = 126,
        Stance1CCMPattern7A,
        Stance1ParryCounterAttack7
    }

    /// <summary>
    /// This caps how far opacity moves per frame at deltaTime / 0.2, so a full change between 0 and
    /// 1 takes at least 0.2 seconds.
    /// </summary>
    private const float camo0To1MinDuration = 0.2f;

    private EBernardSpecialPattern currentSpecialPattern;
    /// <summary>
    /// Transition moves by deltaTime / camoTransitionDuration each frame, so with 0.5 a full 0 to 1
    /// change takes half a second.
    /// </summary>
    public float camoTransitionDuration = 0.5f;
    /// <summary>
    /// Set by ReceiveDamages to keep the camo off. It is cleared when a new pattern is assigned
    /// after the hit timer has run out, and also on stun or when an MPE value arrives.
    /// </summary>
    public bool camoWaitingForPatternEnd;

    /// <summary>
    /// Odd phase numbers use Bernard1 and even ones use Bernard2. The same id is used when a
    /// weak-state hit ends the fight.
    /// </summary>
    public override MeleeSequenceId meleeSequenceId
    {
        get { return currentPhaseNumber % 2 == 1 ? MeleeSequenceId.Bernard1 : MeleeSequenceId.Bernard2; }
    }

    public override PhaseChangeSequenceId phaseChangeSequenceId
    {
        get
        {
            // C# keeps the sign in %, so the default case is reached only for a negative phase
            // number. For example, phase 4 gives 1 and returns Bernard2.
            switch (currentPhaseNumber % 3)
            {
                case 0:
                    return PhaseChangeSequenceId.Bernard1;
                case 1:
                    return PhaseChangeSequenceId.Bernard2;
                case 2:
                    return PhaseChangeSequenceId.Bernard3;
                default:
                    return PhaseChangeSequenceId.Bernard3;
            }
        }
    }

    public override GameOverSequenceId gameOverSequenceId
    {
        // Even phases give Bernard1 and odd phases give Bernard2.
        get { return currentPhaseNumber % 2 == 0 ? GameOverSequenceId.Bernard1 : GameOverSequenceId.Bernard2; }
    }

    MazeOpticCamo mazeOpticCamo;
    MazeOpticCamoBone mazeOpticCamoBone;
    /// <summary>
    /// This is the level last applied by UpdateCamo. ShouldBeAutoAimedByBullets and
    /// ShouldBeOutlined read it.
    /// </summary>
    float currentCamoLevel;
    /// <summary>
    /// A negative value means no hit reveal. Zero or above keeps the camo off, and it counts down
    /// only while the pawn is not on the ground.
    /// </summary>
    float camoHitTimer = -1f;
    bool forceCamoUpdateAfterIgs;

    /// <summary>
    /// Armed while a fury pattern is playing. isSpecialWeak becomes true when that pattern is
    /// replaced while still armed.
    /// </summary>
    bool readyForSpeacialWeak;
    bool isSpecialWeak;


    public override AIBehaviorPattern currentPlayedPattern
    {
        get
        {
            return base.currentPlayedPattern;
        }
        set
        {
            // This reads the outgoing pattern before the base setter runs. Leaving an armed fury
            // pattern starts the weak state and its VFX.
            if (_currentPlayedPattern != null &&
                _currentPlayedPattern.isFury &&
                readyForSpeacialWeak)
            {
                readyForSpeacialWeak = false;
                isSpecialWeak = true;
                GameEventManager.StartVFX(VFXTrigger.VFXTriggerEvent.Weak, gameObject);
            }

            // A new fury pattern arms only while hp and shield are both above zero. If one fury
            // pattern follows another, the first block makes the pawn weak and this block clears
            // it again, so no weak state is left behind.
            if (value != null &&
                value.isFury &&
                pawn.damageable.hp > 0 &&
                shieldHp > 0)
            {
                readyForSpeacialWeak = true;
                if (isSpecialWeak)
                {
                    isSpecialWeak = false;
                    GameEventManager.EndVFX(VFXTrigger.VFXTriggerEvent.Weak, gameObject);
                }
            }

            base.currentPlayedPattern = value;

            // Assigning null does not clear the wait. A timer of -1 counts as run out.
            if (value != null && camoWaitingForPatternEnd && camoHitTimer <= 0f)
            {
                camoWaitingForPatternEnd = false;
            }
        }
    }

    public VFXWeaponCharge gunChargeVFX { get; set; }

    public VFXWeaponCharge gunLeftChargeVFX { get; set; }

    public VFXWeaponCharge swordChargeVFX { get; set; }

    public override void Awake()
    {
        base.Awake();
        gunChargeVFX = Helper.FindTransform(transform, "VFX_Bernard_WeaponCharge_gun").GetComponent<VFXWeaponCharge>();
        gunLeftChargeVFX = Helper.FindTransform(transform, "VFX_Bernard_WeaponCharge_gunLeft").GetComponent<VFXWeaponCharge>();
        swordChargeVFX = Helper.FindTransform(transform, "VFX_Bernard_WeaponCharge_sword").GetComponent<VFXWeaponCharge>();

        // All three charge effects start switched off.
        gunChargeVFX.SetCharge(false);
        gunLeftChargeVFX.SetCharge(false);
        swordChargeVFX.SetCharge(false);
    }

    public override void Start()
    {
        base.Start();
        aiPawn.guardianRenderer.SetManualDissolve(true);

        mazeOpticCamo = GetComponentInChildren<MazeOpticCamo>();
        mazeOpticCamoBone = GetComponentInChildren<MazeOpticCamoBone>();

        // Transition 0 and Opacity 1 mean fully visible with no camo, matching currentCamoLevel 0.
        mazeOpticCamo.Transition = 0f;
        mazeOpticCamo.Opacity = 1f;
        currentCamoLevel = 0;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void OnGameReset()
    {
        // Sword charging is turned off before the base reset runs.
        SetAnimParameter(HashManager.Instance.PSwordCharging, false);
        base.OnGameReset();
        camoHitTimer = -1;
        camoWaitingForPatternEnd = false;
        forceCamoUpdateAfterIgs = false;

        mazeOpticCamo.Transition = 0f;
        mazeOpticCamo.Opacity = 1f;
        currentCamoLevel = 0;

        readyForSpeacialWeak = false;
        // EndVFX is sent only if the weak VFX was started, so start and end stay paired.
        if (isSpecialWeak)
        {
            isSpecialWeak = false;
            GameEventManager.EndVFX(VFXTrigger.VFXTriggerEvent.Weak, gameObject);
        }
    }

    public override void Update()
    {
        base.Update();
        UpdateCamo();
    }

    /// <summary>
    /// A player regen drops both the armed and the active weak state before the base handler runs.
    /// </summary>
    public override void OnPlayerArenaRegen()
    {
        readyForSpeacialWeak = false;
        if (isSpecialWeak)
        {
            isSpecialWeak = false;
            GameEventManager.EndVFX(VFXTrigger.VFXTriggerEvent.Weak, gameObject);
        }
        base.OnPlayerArenaRegen();
    }

    protected override void HandleOnInGameSequenceEnd(GameSequenceType sequenceType)
    {
        base.HandleOnInGameSequenceEnd(sequenceType);
        // The next UpdateCamo call then writes the camo values even if nothing else changed.
        forceCamoUpdateAfterIgs = true;
    }

    public override int GetSwordImpulseForSlash(int ordinal)
    {
        // The ordinal is ignored, so every slash uses the same impulse.
        return pawn.swordSlashImpulse;
    }

    #region special patterns

    public void PlaySpecialPattern(EBernardSpecialPattern patternId)
    {
        currentSpecialPattern = patternId;
        // The id is written before the trigger fires, so both are set when the animator next
        // evaluates.
        SetAnimParameter(HashManager.Instance.PSpecialPatternId, (int)currentSpecialPattern);
        SetAnimTrigger(HashManager.Instance.TSpecialPattern);
    }

    protected override void CreateMoveEnumsDict()
    {
        _movesEnums = new Dictionary<string, System.Enum>();

        foreach (EBernardSpecialPattern value in System.Enum.GetValues(typeof(EBernardSpecialPattern)))
        {
            _movesEnums.Add(value.ToString(), value);
        }
    }

    /// <summary>
    /// An unknown name is caught and logged, and it leaves pattern as None, as does the name "None"
    /// itself. Both cases return false without touching the animator.
    /// </summary>
    public override bool PlaySpecialPattern(string enumName)
    {
        EBernardSpecialPattern pattern = EBernardSpecialPattern.None;
        try
        {
            pattern = (EBernardSpecialPattern)movesEnums[enumName];
        }
        catch
        {
            Debug.LogWarning("Error while parsing " + enumName);
        }
        if (pattern != EBernardSpecialPattern.None)
        {
            // This runs before the new id is stored, while currentSpecialPattern still holds the
            // previous pattern.
            CheckCurrentSpecialPatternForNextSpecialPattern(enumName);
            PlaySpecialPattern(pattern);
            return true;
        }

        return false;
    }


    public override void StopSpecialPattern()
    {
        base.StopSpecialPattern();
        // Writing None sends id 0 to the animator.
        currentSpecialPattern = EBernardSpecialPattern.None;
        SetAnimParameter(HashManager.Instance.PSpecialPatternId, (int)currentSpecialPattern);
    }

    #endregion

    #region ccm patterns

    public override bool HasCCM()
    {
        if (bossFightPhases == null)
        {
            return base.HasCCM();
        }

        // The last phase has no CCM. With four phases, phase number 3 returns false.
        if (currentPhaseNumber == bossFightPhases.phases.Count - 1)
        {
            return false;
        }

        return base.HasCCM();
    }

    #endregion

    #region invincibility / defense    

    public override bool IsInvincible()
    {
        // && binds tighter than ||, so any fury pattern makes the pawn invincible whatever the
        // base result.
        return currentPlayedPattern != null && currentPlayedPattern.isFury || base.IsInvincible();
    }

    public override bool FeedbackInvincibility()
    {
        return currentPlayedPattern != null && currentPlayedPattern.isFury || base.FeedbackInvincibility();
    }

    public override bool CanDefend(BossPhase.EAttackType attackType)
    {
        // The pawn cannot defend during a fury pattern or while weak.
        return (currentPlayedPattern == null || !currentPlayedPattern.isFury) &&
               !isSpecialWeak && 
               base.CanDefend(attackType);
    }

    #endregion

    public override void ExecuteRootMotionMove(Vector3 translateVector)
    {
        if (isSpecialWeak)
        {
            // While weak, root motion is discarded and the pawn stays in place.
            translateVector = Vector3.zero;
        }
        base.ExecuteRootMotionMove(translateVector);
    }

    public override bool CanBeHit(HitResolution hitResolution)
    {
        // While weak, only sword hits count. Other hits are rejected here, and in
        // ProcessDamageResolution they are reported as a parry and deal no damage.
        if (isSpecialWeak &&
            hitResolution.hitProperties.type != HitProperties.EHitType.Sword)
        {
            return false;
        }

        return base.CanBeHit(hitResolution);
    }

    /// <summary>
    /// The same weak-state rule as in CanBeHit applies here: a non-sword hit is reported as a parry
    /// and deals no damage.
    /// </summary>
    public override EDamage ProcessDamageResolution(ref HitResolution hitResolution)
    {
        if (isSpecialWeak &&
            hitResolution.hitProperties.type != HitProperties.EHitType.Sword)
        {
            GameEventManager.ParrySuccess(pawn.gameObject, hitResolution);
            return EDamage.None;
        }

        return base.ProcessDamageResolution(ref hitResolution);
    }

    void UpdateCamo()
    {
        // The camo logic runs only when the bone controller value is exactly 1. The totallyHidden
        // check below runs either way.
        if (mazeOpticCamoBone.GetControllerValue() == 1f)
        {
            float camoLevel = currentCamoLevel;

            // Sources are checked in order: stun, then MPE events, then the hit reveal, then the
            // phase level. A stun clears the reveal and forces full visibility.
            if (pawnStateController.currentState.IsStun())
            {
                mazeOpticCamo.Transition = 0f;
                mazeOpticCamo.Opacity = 1f;
                currentCamoLevel = 0f;
                camoLevel = 0f;
                camoHitTimer = -1;
                camoWaitingForPatternEnd = false;
            }
            else if (isUpdatingCamoThroughMPEEvents || mpeCamoResetDate == Time.frameCount)
            {
                camoLevel = mpeCamoValue;
            }
            else if (camoHitTimer >= 0f || camoWaitingForPatternEnd)
            {
                mazeOpticCamo.Transition = 0f;
                mazeOpticCamo.Opacity = 1f;
                currentCamoLevel = 0f;

                if (!pawnStateController.currentState.IsOnGround())
                {
                    camoHitTimer -= Time.deltaTime;
                }
            }
            else if (currentPhase != null)
            {
                // currentPhase must be a BernardPhase for this cast to succeed.
                float camo = ((BernardPhase)currentPhase).camoLevel;

                camoLevel = camo;
            }

            bool camoChanged = forceCamoUpdateAfterIgs;

            // With deltaTime 0.02 and a duration of 0.5, Transition rises by 0.04 per frame and
            // reaches 1 in 25 frames. A negative level matches neither branch.
            if (camoLevel > 0)
            {
                if(mazeOpticCamo.Transition < 1)
                {
                    float newCamoLevel = mazeOpticCamo.Transition + Time.deltaTime / camoTransitionDuration;
                    mazeOpticCamo.Transition = Mathf.Min(newCamoLevel, 1);
                    camoChanged = true;
                }
            }
            else if (camoLevel == 0)
            {
                if (mazeOpticCamo.Transition > 0)
                {
                    float newCamoLevel = mazeOpticCamo.Transition - Time.deltaTime / camoTransitionDuration;
                    mazeOpticCamo.Transition = Mathf.Max(newCamoLevel, 0);
                    camoChanged = true;
                }
            }

            // A level of 0.7 targets an opacity of 0.3. With deltaTime 0.02 each step is capped at
            // 0.1, so opacity goes 0.9, 0.8 and so on. From 0.4 the gap of 0.1 is no longer above
            // the cap, so 0.3 is set directly.
            float opacity = 1f - camoLevel;
            if (opacity != mazeOpticCamo.Opacity || camoChanged)
            {
                if (forceCamoUpdateAfterIgs)
                {
                    // Assigning Transition to itself makes its setter run again with the current
                    // value.
                    mazeOpticCamo.Transition = mazeOpticCamo.Transition;
                }
                // currentCamoLevel changes only inside this block. When nothing changed it keeps
                // its last value.
                currentCamoLevel = camoLevel;

                if(Mathf.Abs(opacity - mazeOpticCamo.Opacity) > (Time.deltaTime / camo0To1MinDuration))
                {
                    var deltaValue = (Time.deltaTime / camo0To1MinDuration);
                    opacity = mazeOpticCamo.Opacity + Mathf.Sign(opacity - mazeOpticCamo.Opacity) * deltaValue;
                }

                mazeOpticCamo.Opacity = opacity;
            }

            forceCamoUpdateAfterIgs = false;
        }

        // PawnsCollisionManager is told only when full invisibility, meaning Opacity exactly 0,
        // starts or stops.
        if (totallyHidden != (mazeOpticCamo.Opacity == 0))
        {
            totallyHidden = mazeOpticCamo.Opacity == 0;
            PawnsCollisionManager.Instance.OnNPCInvisible(totallyHidden);
        }
    }

    #region mpe camo events

    bool isUpdatingCamoThroughMPEEvents = false;
    float mpeCamoValue = 0f;
    int mpeCamoResetDate = -1;

    /// <summary>
    /// A value hands camo control to MPE events and cancels any hit reveal. A reset returns control
    /// to UpdateCamo but stores the frame number, so the last value applies for the rest of that
    /// frame.
    /// </summary>
    public void UpdateMPECamo(float phase, bool reset = false)
    {
        if (reset)
        {
            isUpdatingCamoThroughMPEEvents = false;
            mpeCamoResetDate = Time.frameCount;
        }
        else
        {
            isUpdatingCamoThroughMPEEvents = true;
            mpeCamoValue = phase;
            camoHitTimer = -1;
            camoWaitingForPatternEnd = false;
        }
    }

    #endregion

    bool totallyHidden = false;

    public override void ReceiveDamages(
        float damage,
        HitResolution hitResolution)
    {
        base.ReceiveDamages(damage, hitResolution);

        // Every hit reveals the pawn at once and starts the reveal timer from the phase's
        // camoHitDuration. currentPhase must be a BernardPhase.
        camoHitTimer = ((BernardPhase)currentPhase).camoHitDuration;
        camoWaitingForPatternEnd = true;

        mazeOpticCamo.Transition = 0f;
        mazeOpticCamo.Opacity = 1f;
        currentCamoLevel = 0;

        // A hit that lands while weak ends the fight: hp is set to 0 and the melee and last-hit
        // sequences start.
        if (isSpecialWeak)
        {
            isSpecialWeak = false;
            GameEventManager.EndVFX(VFXTrigger.VFXTriggerEvent.Weak, gameObject);
            aiPawn.damageable.hp = 0;
            GameEventManager.TriggerMeleeSequence(meleeSequenceId);
            GameEventManager.BossLastHit();
        }
    }

    public override bool ShouldBeAutoAimedByBullets()
    {
        // A fully camouflaged pawn, at level 1 or above, is not auto-aimed even when visible.
        return CanIBeSeenByPlayer() && currentCamoLevel < 1f;
    }

    public override bool ShouldBeOutlined()
    {
        // The outline shows only below half camo, so a level of exactly 0.5 is not outlined.
        return currentCamoLevel < .5f;
    }
}
