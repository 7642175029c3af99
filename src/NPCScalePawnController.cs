/*
 * Drives the scale boss. Named special patterns are mapped to enum ids that go to the animator.
 * Each frame in the Arena it works out whether the head stays near the water line long enough to
 * count as lurking. It starts and stops the minion clones through NPCMinionsManager on phase
 * changes, close-combat mode changes, arena regen, game resets, death and leaving the Arena. Each
 * pattern change passes the synchronized-pattern flag on to every clone. A sword hit in the last
 * phase, either with the shield used up or while weakened, ends the fight with a melee sequence.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class NPCScalePawnController : AIPawnController
{
    /// <summary>
    /// The int value of each entry goes to the animator through PSpecialPatternId. Changing an
    /// existing number changes what the animator receives. The numbering has gaps, so values are
    /// not contiguous indices. None (0) means "no pattern", and the string overload refuses to play
    /// it.
    /// </summary>
    public enum EScaleSpecialPattern
    {
        None                = 0,

        BasicIdle           = 1,
        GapCloserForwardBasic = 2,
        SimpleParry         = 3,

        Stance1DashForward  = 6,
        Stance1DashLeft     = 7,
        Stance1DashRight    = 8,
        Stance1DashBackward = 9,
        Stance1DashAtk      = 10,

        Stance1DiveTeleportFar = 11,
        GapCloserLeftBasic  = 12,

        GapCloserRightBasic = 13,
        GapCloserBackwardBasic = 14,

        Stance1Guard        = 15,
        Stance1ParryCounterAtk = 16,

        Stance1QuickDashLeft = 17,
        Stance1QuickDashRight = 18,
        Stance1QuickDashBackward = 19,

        Stance1TauntUp = 20,

        Stance1ComboA = 22,
        Stance1ComboB = 23,
        Stance1ComboC = 24,

        Stance1DiveComboA = 25,
        Stance1DiveComboB = 26,

        Stance1EndHideUnderWater = 27,

        IdleGround          = 28,
        IdleDeathFromGround = 29,

        Stance1SwipeSlashA = 32,
        Stance1SwipeSlashB = 33,

        Stance1ComboSwipeA = 34,
        Stance1ComboSwipeB = 35,

        Stance1TrailShotFan = 36,

        Stance1DiveTeleportCenter   = 37,
        Stance1DiveTeleportOOC      = 41,
        Stance1DiveTeleportClose    = 42,

        Stance1360TrailBoomerangIdle = 43,

        Stance1SwipeSlashD  = 44,
        Stance1SwipeSlashC  = 45,

        Stance1DiveTeleportGrab = 46,

        Stance1EndGuard         = 47,

        Stance1DiveTeleportEndGrab = 48,

        Stance1BreakIn1            = 49,

        Stance1DiveTeleportBreakOut = 50,

        DashContact                 = 51,

        Stance1BreakIn2             = 52,
        Stance1BreakIn3             = 53,

        Stance1DiveBack1            = 54,
        Stance1BreakInChase         = 55,
        Stance1BreakInCamp          = 56,
        Stance1BreakIn4             = 57,

        Stance1DiveShockWave3       = 58,
        Stance1DiveShockWave4       = 59,

        Stance1NoTpDiveComboB       = 60,
        Stance1NoTpDiveComboA       = 61,

        Stance1CloneSimpleShot1     = 62,
        Stance1SummonClone1         = 63,

        Stance1AimTrailShot         = 64,

        DiveGapCloser               = 65,


        Stance1SuperClonePatternCircular    = 66,
        Stance1SuperClonePatternStraight    = 67,
        SuperClonePatternShockwave          = 68,

        Stance1CloneSwimNorth               = 69,

        Stance1SimpleShotCCM1               = 70,

        Stance1DiveShockwaveCCM1            = 71,
        Stance1DiveShockwaveClone1          = 72,

        Stance1SuperClonePatternBoomerang   = 73,

        Stance1CloneEndHideUnderWater       = 74,
        Stance1CloneSwimSouth               = 75,

        Stance1FuryTrailShot1               = 76,
        Stance1FuryFanShot                  = 77,

        FuryStart1EnteringWater             = 78,

        FuryClonePattern1TrailShotS         = 79,
        FuryClonePattern2SwimeNorth1        = 80,
        FuryClonePattern3TrailShotW         = 81,
        FuryClonePattern4DiveShockWave1     = 82,

        FuryEnd3OutOfWater                  = 83,

        Stance1360ShotFury1                 = 84,

        FuryClonePattern5DashAttack1        = 85,

        Stance1CloneDashAtkFury             = 86,

        DashCloneContact                    = 87,

        Stance1ComboD                       = 88,

        CloneIdle                           = 89,

        Stance1FuryAngularWave              = 90,

        DiveFuryGapCloser                   = 91,

        FuryClonePattern6DashAttack2        = 92,
        FuryClonePattern7DashAttack3        = 93,

        Stance1WeakenedFury                 = 94,
        ArenaIdle                           = 95,

        TauntFury                           = 96,

        Stance1360TrailShotsIdle            = 97,

        Stance1WaveDashLeft                 = 100,
        Stance1WaveDashRight                = 101,

        Stance1360TrailShotsStart           = 102,

        Stance1360TrailShotsEnd             = 103,

        Stance1ClusterTrailShotR            = 104,
        Stance1ClusterTrailShotL            = 105,

        Stance1360TrailBoomerangStart       = 106,
        Stance1360TrailBoomerangEnd         = 107,

        Stance1Mock                         = 108,

        Stance1DiveTeleportDefense          = 109,

        Stance1CloneCircularTrailShotL      = 110,

        Stance1CircularShotFan              = 111,

        Stance1ClusterSpreadShot            = 112,

        Stance1CloneTrailStraightShot       = 113,

        Stance1CloneTrailBoomerangShotR     = 114,
        Stance1CloneTrailBoomerangShotL     = 115,

        CCMIdle                             = 116,

        Stance1TauntGround                  = 117,
        Stance1TauntDeath                   = 118,
        Stance1TauntPoisoned                = 119,
        Stance1TauntWelcome                 = 120,

        Stance1CloneFuryShockWave           = 121,
        FuryEndHideUnderWater               = 122,
        CloneFuryTrailShot                  = 123,
        FuryCloneDiveDisappear              = 124,
    }

    /// <summary>
    /// Largest vertical distance, in world units, between the head and the water level that still
    /// counts as being at the surface.
    /// </summary>
    private const float waterLevelMargin = 0.3f;
    /// <summary>
    /// Seconds the at-surface condition must hold, unbroken, before lurkingInTheWater turns on.
    /// </summary>
    private const float lurkingInTheWaterMinDuration = 0.5f; 

    private NPCScalePawnController.EScaleSpecialPattern currentSpecialPattern;

    public override PhaseChangeSequenceId phaseChangeSequenceId { get { return PhaseChangeSequenceId.Scale1To1; } }
    public override GameOverSequenceId gameOverSequenceId { get { return GameOverSequenceId.ScaleStance1; } }
    public override MeleeSequenceId meleeSequenceId { get { return MeleeSequenceId.ScaleStance1; } }

    public override AIBehaviorPattern currentPlayedPattern
    {
        get
         {
             return base.currentPlayedPattern;
         }
         set
        {
            // Animator and synchronization updates run only on a real change, so setting the same
            // pattern again does nothing here.
            if (value != _currentPlayedPattern)
            {
                if (animator.enabled && animator.isInitialized)
                {
                    if (value != null && value.GetCharacterSpecificBool(AIBehaviorPattern.SPEC_SETTINGS_ALTERNATIVE_FREE_MOVEMENT))
                    {
                        SetAnimParameter(UnitySingleton<HashManager>.Instance.PAlternativFreeMovement, true);
                    }
                    else
                    {
                        SetAnimParameter(UnitySingleton<HashManager>.Instance.PAlternativFreeMovement, false);
                    }
                }

                // Synchronization turns on whenever the new pattern is flagged. It turns off only
                // when the old pattern was flagged and the new one is not. So going from
                // synchronized to synchronized sends true again, and going from unflagged to
                // unflagged sends nothing.
                if (value != null && value.GetCharacterSpecificBool(AIBehaviorPattern.SPEC_SETTINGS_SYNCHRONIZED_PATTERN))
                {
                    SetSynchronizedPatternState(true);
                }
                else if (_currentPlayedPattern != null && _currentPlayedPattern.GetCharacterSpecificBool(AIBehaviorPattern.SPEC_SETTINGS_SYNCHRONIZED_PATTERN))
                {
                    SetSynchronizedPatternState(false);
                }

            }

            base.currentPlayedPattern = value;
         }
     }

    public VFXWeaponCharge leftChargeVFX { get; set; }
    public VFXWeaponCharge rightChargeVFX { get; set; }
    public VFXWeaponCharge helmetChargeVFX { get; set; }
    public NPCMinionsManager minionsManager { get { return _minionsManager; } }
    public Transform waterLevelTransform;

    private Transform headTransform;

    private NPCMinionsManager _minionsManager;

    private bool _lurkingInTheWater;
    public bool lurkingInTheWater { get { return _lurkingInTheWater; }
        set { if (value != _lurkingInTheWater)
            {
                _lurkingInTheWater = value;
            }
        }
    }

    [HideInInspector]
    public bool spawningClonesWithPattern;

    /// <summary>
    /// A negative value means the lurking delay is not counting down.
    /// </summary>
    private float lurkingInTheWaterTimer = -1f;

    public override void Awake()
    {
        base.Awake();

        _minionsManager = GetComponent<NPCMinionsManager>();

        // These child names must exist under this transform. Otherwise GetComponent is called on a
        // missing result during Awake.
        leftChargeVFX   = Helper.FindTransform(transform, "VFX_Scale_WeaponCharge_Left").GetComponent<VFXWeaponCharge>();
        rightChargeVFX  = Helper.FindTransform(transform, "VFX_Scale_WeaponCharge_Right").GetComponent<VFXWeaponCharge>();
        helmetChargeVFX = Helper.FindTransform(transform, "VFX_Scale_WeaponCharge_Helmet").GetComponent<VFXWeaponCharge>();

        headTransform = Helper.FindTransform(transform, "bn_Head");

        lurkingInTheWater = false;

        spawningClonesWithPattern = false;

        // IsMainEnemy is virtual, so subclasses that return false, such as the clone, never
        // subscribe. OnDestroy checks the same condition to unsubscribe.
        if (IsMainEnemy())
        {
            GameEventManager.OnHit += OnHit;
        }
    }

    public override void OnDestroy()
    {
        if (IsMainEnemy())
        {
            GameEventManager.OnHit -= OnHit;
        }

        base.OnDestroy();
    }

    public override void OnGameReset()
    {
        if (_minionsManager != null)
        {
            // Minions are killed before the base reset, and the lurking state is cleared after it.
            _minionsManager.StopAndKillMinions();
        }

        spawningClonesWithPattern = false;

        base.OnGameReset();

        lurkingInTheWater = false;
        lurkingInTheWaterTimer = -1f;
    }

    protected override void OnChangeGameState(GameState previousState, GameState newState)
    {
        base.OnChangeGameState(previousState, newState);

        // Leaving the Arena kills any minions still alive.
        if (previousState == GameState.Arena)
        {
            if (_minionsManager != null)
            {
                _minionsManager.StopAndKillMinions();
            }
        }
    }

    public override void Update()
    {
        base.Update();

        if (UnitySingleton<GameManager>.Instance.gameState == GameState.Arena)
        {
            float distToWater = Mathf.Abs(headTransform.position.y - waterLevelTransform.position.y);
            // The head must be within 0.3 of the water level, and the pawn must not be in an
            // on-ground state. A missing state also counts.
            bool newLurkingInTheWaterValue =    distToWater < waterLevelMargin && 
                                                (pawnStateController.currentState == null || !pawnStateController.currentState.IsOnGround()) ;

            // Turning on is delayed and turning off is immediate. On the first qualifying frame
            // the timer is armed at 0.5. Each later frame subtracts deltaTime, and the flag flips
            // once the timer drops below zero. At 60 fps that is about 30 frames after arming. Any
            // frame that fails the condition before the flip resets the timer to -1 in the last
            // branch.
            if (newLurkingInTheWaterValue && !lurkingInTheWater)
            {
                if (lurkingInTheWaterTimer >= 0f)
                {
                    lurkingInTheWaterTimer -= Time.deltaTime;
                    if (lurkingInTheWaterTimer < 0f)
                    {
                        lurkingInTheWater = newLurkingInTheWaterValue;
                    }
                }
                else
                {
                    lurkingInTheWaterTimer = lurkingInTheWaterMinDuration;
                }
            }
            else if (!newLurkingInTheWaterValue && lurkingInTheWater)
            {
                lurkingInTheWater = false;
            }
            else if (lurkingInTheWaterTimer >= 0f)
            {
                lurkingInTheWaterTimer = -1f;
            }
        }
    }

    private bool IsAccessible()
    {
        // True when the pawn is not invincible and its collider object is active.
        return !IsInvincible() && aiPawn.aiPawnCollider.activeSelf;
    }

	protected override void HandleOnCloseCombatModeChange (bool boolValue)
    {
        // Minions are re-evaluated before the base handler runs.
        CheckMinionsForPhaseOrModeChange();

        base.HandleOnCloseCombatModeChange(boolValue);
    }

    public override void PhaseDidChange()
    {
        base.PhaseDidChange();

        // Runs after the base phase change, so it reads the phase as the base left it.
        CheckMinionsForPhaseOrModeChange();
    }

    public override void OnPlayerArenaRegen()
    {
        base.OnPlayerArenaRegen();

        // Clears all minions first, then restarts the ambient ones listed by the current phase,
        // passing the current close-combat mode.
        minionsManager.StopAndKillMinions(false);

        List<int> minionsToSpawn = currentPhase.minionsToSpawn;
        if (minionsToSpawn != null && minionsToSpawn.Count > 0)
        {
            _minionsManager.StartAmbiantMinions(minionsToSpawn, UnitySingleton<GameManager>.Instance.closeCombatModeOn);
        }
    }

    /// <summary>
    /// If the phase lists minions, ambient spawning starts with that list. Otherwise the existing
    /// minions are stopped and killed.
    /// </summary>
    private void CheckMinionsForPhaseOrModeChange()
    {
        List<int> minionsToSpawn = currentPhase.minionsToSpawn;
        if (minionsToSpawn != null && minionsToSpawn.Count > 0)
        {
            _minionsManager.StartAmbiantMinions(minionsToSpawn, UnitySingleton<GameManager>.Instance.closeCombatModeOn);
        }
        else if (_minionsManager != null)
        {
            _minionsManager.StopAndKillMinions(false);
        }
    }

    public void SpawnMinionsSwarm(List<int> minionsToSpawn)
    {
        if (_minionsManager != null)
        {
            _minionsManager.StartSwarm(minionsToSpawn);
        }
    }

    public void AdjustMinionsAmount(List<int> minionsToSpawn, List<string> teleportDestinations)
    {
        if (_minionsManager != null)
        {
            _minionsManager.StartCoroutine(_minionsManager.AdjustMinionsAmount(minionsToSpawn, teleportDestinations));
        }
    }

    public void SpawnMinionsWithPattern(List<int> minionsToSpawn, List<string> teleportDestinations, string patternToPlay)
    {
        if (_minionsManager != null)
        {
            // The flag is set only around this call, so it is visible only to code run
            // synchronously inside it.
            spawningClonesWithPattern = true;
            _minionsManager.SpawnMinionsWithPattern(minionsToSpawn, teleportDestinations, patternToPlay);
            spawningClonesWithPattern = false;
        }
    }

    public override void Die()
    {
        if (_minionsManager != null)
        {
            // Minions are removed before the base death handling.
            _minionsManager.StopAndKillMinions(false);
        }

        base.Die();
    }

    public override void ReceiveDamages(float damage, HitResolution hitResolution)
    {
        base.ReceiveDamages(damage, hitResolution);

        // The last phase is index Count - 1. For example, with three phases that is phase number
        // 2. The end-fight melee plays only when this damage has used up the shield and the hit
        // came from a sword.
        if (currentPhaseNumber == bossFightPhases.phases.Count - 1 &&
            shieldHp <= 0f &&
            hitResolution.hitProperties.type == HitProperties.EHitType.Sword)
        {
            PlayEndFightMelee();
        }
    }

    private void OnHit(HitResolution hitResolution)
    {
        // The hit event is global, so hits on other objects are filtered out first. This path ends
        // the fight on any sword hit in the last phase while weakened, whatever the shield holds.
        if (hitResolution.targetGo == gameObject &&
            currentPhaseNumber == bossFightPhases.phases.Count - 1 &&
            IsWeakened() &&
            hitResolution.hitProperties.type == HitProperties.EHitType.Sword)
        {
            PlayEndFightMelee();
        }
    }

    private void PlayEndFightMelee()
    {
        // HP is set to zero before the melee sequence and the last-hit event fire.
        aiPawn.damageable.hp = 0f;

        GameEventManager.TriggerMeleeSequence(meleeSequenceId);

        GameEventManager.BossLastHit();
    }

    public override bool HasCCM()
    {
        // Without phase data this falls back to the base answer. In the last phase, close-combat
        // mode is always reported as unavailable.
        if (bossFightPhases == null)
            return base.HasCCM();

        if (currentPhaseNumber == bossFightPhases.phases.Count - 1)
            return false;
        
        return base.HasCCM();
    }


    public override bool HasWeakanedState()
    {
        return true;
    }

    private void SetSynchronizedPatternState(bool synchronized)
    {
        if (_minionsManager != null)
        {
            // Assumes every current minion is a ScaleClone. Each clone is updated first, then the
            // manager itself.
            for (int i = 0; i < _minionsManager.currentMinions.Count; i++)
            {
                (_minionsManager.currentMinions[i] as ScaleClone).SetSynchronizedPatternState(synchronized);
            }

            _minionsManager.ChangeSynchronizedPatternState(synchronized);
        }
    }

    public void SmoothKillAllClones()
    {
        if (_minionsManager != null)
        {
            for (int i = 0; i < _minionsManager.currentMinions.Count; i++)
            {
                ScaleClone clone = (_minionsManager.currentMinions[i] as ScaleClone);

                // Clones already dying are skipped, so SmoothKill is not started twice on the same
                // clone.
                if (!clone.IsDying())
                {
                    clone.SmoothKill();
                }
            }
        }
    }

    public void PlaySpecialPattern(EScaleSpecialPattern patternId)
    {
        currentSpecialPattern = patternId;

        // The id parameter is set before the trigger, so the animator has the new id when the
        // trigger fires.
        SetAnimParameter(UnitySingleton<HashManager>.Instance.PSpecialPatternId, (int)currentSpecialPattern);
        SetAnimTrigger(UnitySingleton<HashManager>.Instance.TSpecialPattern);
    }

    protected override void CreateMoveEnumsDict()
    {
        _movesEnums = new Dictionary<string, Enum>();
        // Keys are the enum member names, which lets pattern data refer to moves by string.
        foreach (EScaleSpecialPattern e in Enum.GetValues(typeof(EScaleSpecialPattern)))
        {
            _movesEnums.Add(e.ToString(), e);
        }
    }

    public override bool PlaySpecialPattern(string enumName)
    {
        EScaleSpecialPattern moveId = EScaleSpecialPattern.None;
        try
        {
            // A missing name or a wrong type throws, and that is caught here, so moveId stays None
            // and the method returns false after the warning. Passing "None" also returns false.
            moveId = (EScaleSpecialPattern)movesEnums[enumName];
        }
        catch
        {
            Debug.LogWarning("Error while parsing " + enumName);
        }

        if (moveId != EScaleSpecialPattern.None)
        {
            // Called with the name before the new id is stored, so it still sees the previous
            // currentSpecialPattern.
            CheckCurrentSpecialPatternForNextSpecialPattern(enumName);

            PlaySpecialPattern(moveId);
            return true;
        }

        return false;
    }

    public override void StopSpecialPattern()
    {
        base.StopSpecialPattern();

        // Cleared after the base stop, so the next PlaySpecialPattern starts from None.
        currentSpecialPattern = EScaleSpecialPattern.None;
    }


}
