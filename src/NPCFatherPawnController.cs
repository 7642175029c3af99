/*
 * Drives the Father boss on top of AIPawnController. It maps the current and previous phase
 * stances to sequence ids, starts animator patterns either by enum or by name, and keeps two
 * energy renderers in step with combat. The shield renderer is lit only in stance 1 while guarding
 * or deflecting, and it is refreshed whenever the global guard or deflect events name this object.
 * On damage, the armor and sword renderer is dimmed for a time chosen from the hit's damage class,
 * which Update counts down before restoring it. Awake must find the laser renderer and Start must
 * find both energy renderers, because later code uses them directly.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NPCFatherPawnController : AIPawnController {

    #region Animator Parameters Values
    /// <summary>
    /// PlaySpecialPattern writes these numbers to the animator's special-pattern parameter, so
    /// renumbering one changes which animator branch plays. CreateMoveEnumsDict makes the names the
    /// keys accepted by the string overload.
    /// </summary>
    public enum EFatherSpecialPattern
    {
        None = 0,
        Stance1GapCloserRunForward = 4,
        Stance1BasicIdle = 6,
        Stance1DashForward = 7,
        Stance1DashLeft = 8,
        Stance1DashRight = 9,
        Stance1DashBackward = 10,
        Stance1ParrySimple = 12,
        Stance1WideWave = 13,
        Stance1AMComboA = 16,
        Stance1AMComboB = 17,
        Stance1CCMComboA = 18,
        Stance1SwipeSlashComboA = 20,
        Stance1SwipeSlashComboB = 21,
        Stance1SwipeSlashComboC = 22,
        Stance1SwipeSlashComboD = 23,
        Stance2DashForward = 24,
        Stance2DashBackward = 25,
        Stance2DashLeft = 26,
        Stance2DashRight = 27,
        Stance1RushRunStart = 28,
        Stance1RushRunMissed = 29,
        Stance1RushRunHitSimple = 30,
        Stance1SlashWaveSimple = 32,
        Stance1SlashWaveLoop = 33,
        Stance1ShieldWave = 34,
        Stance1ArenaShockwave = 35,
        Stance1SimpleDeflectStart = 36,
        Stance1GapCloserShield = 38,
        Stance1GapCloserRunBackward = 39,
        Stance1GapCloserWalkForward = 40,
        Stance2GapCloserForward = 41,
        Stance2GapCloserBackward = 42,
        Stance2ParrySimple = 44,
        Stance1QuickDashLeft = 45,
        Stance1QuickDashRight = 46,
        Stance1QuickDashBack = 47,
        Stance2QuickDashLeft = 48,
        Stance2QuickDashRight = 49,
        Stance2QuickDashBack = 50,
        Stance2ParryCounterAtk = 51,
        Stance2SwipeSlashComboA = 53,
        Stance2SwipeSlashComboB = 54,
        Stance2SwipeSlashComboC = 55,
        Stance2BurningGround = 56,
        Stance2AMComboA = 57,
        Stance2AMComboB = 58,
        Stance2ComboSwipeD = 59,
        Stance1GapCloserWalkBackward = 60,
        Stance1CCMRepel = 61,
        Stance2SwordBeam = 64,
        Stance2RushRunHitSimple = 66,
        Stance2RushRunMissed = 67,
        Stance2RushRunStart = 68,
        Stance1TauntUp = 69,
        Stance2TauntUp = 70,
        Stance1EnergySwirl = 72,
        Stance1gapCloserDashFwd = 74,
        Stance1AMRepel = 76,
        Stance1ShieldStayStar = 77,
        Stance1ShootBulletWall = 79,
        Stance1CCMComboB = 81,
        Stance1ParryCounterCombo = 82,
        Stance1ComboSwipeC = 85,
        Stance1ComboAngularE = 86,
        Stance1ParryCounterShieldBash = 87,
        Stance1GapCloserReflect = 88,
        Stance1SuperDeflect = 89,
        GetOutOfCornerRight = 92,
        GetOutOfCornerLeft = 93,
        Stance2BasicIdle = 96,
        Stance2OutOfCornerLeft = 97,
        Stance2OutOfCornerRight = 98,
        Stance2GuardDefense = 99,
        Stane2DashForward = 100,
        Stance2CMBurningGround = 101,
        Stance1CCMEnergySwirl = 102,
        Stance1FuryWarn = 104,
        Stance1CCMShockwave = 105,
        FatherLimit = 106,
        Stance1Guard = 107,
        Stance1SimpleDeflectEnd = 108,
        Stance1ShieldDeflect = 109,
        Stance1QuickDashForward = 110,
        Stance1ParryGrab = 111,
        Stance1CCMIdle = 112,
        Stance2CCMIdle = 113,
        Stance1TauntGround = 114,
        Stance1TauntDeath = 115,
        Stance2TauntGround = 116,
        Stance2TauntDeath = 117,
        Stance1ForwardOOC = 118,
        Stance2ForwardOOC = 119,
        Stance1TauntWelcome = 120,
        Stance1TauntAltUp = 121
    }
    #endregion

    /// <summary>
    /// Holds the last pattern started; StopSpecialPattern resets it to None.
    /// </summary>
    private EFatherSpecialPattern currentSpecialPattern = EFatherSpecialPattern.None;
    public override PhaseChangeSequenceId phaseChangeSequenceId
    {
        get
        {
            // Before any phase (number -1), both stances default to 1, and phase 0 has no previous
            // phase, so its previous stance is also 1. For example, if phase 1 uses stance 2 and
            // phase 0 uses stance 1, the result is Father1To2. Any stance other than 1 or 2 yields
            // None.
            int nextStance = currentPhaseNumber < 0 ? 1 : bossFightPhases.phases[currentPhaseNumber].bossPhaseContainer.stance;
            int previousStance = currentPhaseNumber <= 0 ? 1 : bossFightPhases.phases[currentPhaseNumber - 1].bossPhaseContainer.stance;
            PhaseChangeSequenceId phaseChangeId = PhaseChangeSequenceId.None;

            switch (nextStance)
            {
                case 1:
                    phaseChangeId = PhaseChangeSequenceId.Father1To1;
                    break;
                case 2:
                    phaseChangeId = previousStance == 1 ? PhaseChangeSequenceId.Father1To2 : PhaseChangeSequenceId.Father2To2;
                    break;
            }

            return phaseChangeId;
        }
    }
    public override GameOverSequenceId gameOverSequenceId
    {
        get
        {
            switch(_currentStance)
            {
                case 1:
                    return GameOverSequenceId.FatherStance1;
                case 2:
                    return GameOverSequenceId.FatherStance2;
                default:
                    return GameOverSequenceId.Generic;
            }
        }
    }
    public override MeleeSequenceId meleeSequenceId
    {
        get
        {
            switch(_currentStance)
            {
                case 1:
                    return MeleeSequenceId.FatherStance1;
                case 2:
                    return MeleeSequenceId.FatherStance2;
                default:
                    return MeleeSequenceId.Generic;
            }
        }
    }

    public VFXLaserRenderer laserRenderer { get; set; }
    public Color defaultLaserColor { get; set; }
    public Laser builtInLaser { get; set; }

    private GuardianEnergyRenderer shieldEnergyRenderer, armorSwordEnergyRenderer;
    private float hitFatherFxTimer = -1;

    public override void Awake()
    {
        base.Awake();

        // The laser starts with both the laser and the charge turned off, and its start color is
        // kept as the default color.
        laserRenderer = Helper.FindComponent(this, typeof(VFXLaserRenderer), true) as VFXLaserRenderer;
        laserRenderer.SetLaser(false);
        laserRenderer.SetCharge(false);
        defaultLaserColor = laserRenderer.startColor;

        // The Laser component is searched for under the laser renderer's transform, not the
        // pawn's.
        builtInLaser = Helper.FindComponent(laserRenderer.transform, typeof(Laser), true) as Laser;
    }

    public override void Start()
    {
        base.Start();

        // Children are looked up by exact name. A missing object only logs an error, but the
        // SetAlpha and SetPhase calls below still use both renderers.
        Transform findTransform = Helper.FindTransform(transform, "VFX_Father_EnergyShield");
        if (findTransform != null)
        {
            shieldEnergyRenderer = findTransform.GetComponent<GuardianEnergyRenderer>();
        }
        else
        {
            Debug.LogError("Error: shield energy renderer could not be found since no object named VFX_Father_EnergyShield exists in Father.");
        }
        findTransform = Helper.FindTransform(transform, "VFX_Father_EnergyArmorSword");
        if (findTransform != null)
        {
            armorSwordEnergyRenderer = findTransform.GetComponent<GuardianEnergyRenderer>();
        }
        else
        {
            Debug.LogError("Error: armor and sword energy renderer could not be found since no object named VFX_Father_EnergyArmorSword exists in Father.");
        }

        shieldEnergyRenderer.SetAlpha(1);
        armorSwordEnergyRenderer.SetAlpha(1);

        // At start the shield renderer sits at phase 0 and the armor and sword renderer at phase
        // 1.
        shieldEnergyRenderer.SetPhase(0);
        armorSwordEnergyRenderer.SetPhase(1);

        // These handlers are subscribed here and removed in OnDestroy, so the static events do not
        // keep calling a destroyed controller.
        GameEventManager.OnPawnGuardStateChanged += HandleOnPawnGuardStateChanged;
        GameEventManager.OnPawnDeflectStateChanged += HandleOnPawnDeflectStateChanged;
    }

    public override void OnDestroy()
    {
        GameEventManager.OnPawnGuardStateChanged -= HandleOnPawnGuardStateChanged;
        GameEventManager.OnPawnDeflectStateChanged -= HandleOnPawnDeflectStateChanged;

        base.OnDestroy();
    }

    public override void OnGameReset()
    {
        base.OnGameReset();

        // A value of -1 means no hit effect is running, and Update only counts down while the
        // timer is zero or more.
        hitFatherFxTimer = -1;

        shieldEnergyRenderer.SetPhase(0);
        // The armor and sword renderer is set to 0 first, then the refresh below, with the timer
        // at -1, sets it to phase 1 passing .4.
        armorSwordEnergyRenderer.SetPhase(0);

        UpdateArmorAndSwordEnergyRenderer();
    }

    public override void Update()
    {
        base.Update();

        // The refresh runs only on the frame the timer first drops below zero. After that it stays
        // negative, so no further refreshes happen. For example, a .5 timer restores phase 1 after
        // about half a second of frames.
        if(hitFatherFxTimer >= 0)
        {
            hitFatherFxTimer -= Time.deltaTime;

            if(hitFatherFxTimer < 0)
            {
                UpdateArmorAndSwordEnergyRenderer();
            }
        }
    }

    public override void PhaseDidChange()
    {
        base.PhaseDidChange();
    }

    /// <summary>
    /// The event fires for every pawn, so only changes to this object refresh the shield.
    /// </summary>
    void HandleOnPawnGuardStateChanged(GameObject go)
    {
        if(go == gameObject)
        {
            UpdateShieldEnergyRenderer();
        }
    }

    void HandleOnPawnDeflectStateChanged(GameObject go)
    {
        if(go == gameObject)
        {
            UpdateShieldEnergyRenderer();
        }
    }

    void UpdateShieldEnergyRenderer()
    {
        // The multiplier is 1 only in stance 1 while guarding or deflecting, and 0 in every other
        // case, including any stance 2 state. The call always passes .2 as the second argument.
        int mult = currentStance == 1 && (pawnStateController.currentState.IsGuarding() || pawnStateController.currentState.IsDeflecting()) ? 1 : 0;
        shieldEnergyRenderer.SetPhase(1f * mult, .2f);
    }

    public override void ReceiveDamages(float damage, HitResolution hitResolution)
    {
        base.ReceiveDamages(damage, hitResolution);
        
        // A light hit sets the timer to .5, a medium hit to 1, and any other positive damage to
        // 2.5. Zero or negative damage that is not classed light or medium leaves the timer
        // unchanged. The refresh then shows phase 0 while the timer is above zero.
        var damageEnum = Helper.GetDamageEnum(damage);
        if(damageEnum == EDamage.Light)
        {
            hitFatherFxTimer = .5f;
        }
        else if(damageEnum == EDamage.Medium)
        {
            hitFatherFxTimer = 1;
        }
        else if (damage > 0)
        {
            hitFatherFxTimer = 2.5f;
        }

        UpdateArmorAndSwordEnergyRenderer();
    }

    void UpdateArmorAndSwordEnergyRenderer()
    {
        // A timer of .5 gives phase 0 with .2 as the second argument. A timer of -1, or exactly 0,
        // gives phase 1 with .4.
        var phase = hitFatherFxTimer > 0 ? 0 : 1f;
        armorSwordEnergyRenderer.SetPhase(phase, hitFatherFxTimer > 0 ? .2f : .4f);
    }
    #region Animator hooks
    public void PlaySpecialPattern(EFatherSpecialPattern patternId)
    {
        currentSpecialPattern = patternId;

        // The id is written before the trigger is set, so the transition the trigger fires reads
        // the new id.
        SetAnimParameter(UnitySingleton<HashManager>.Instance.PSpecialPatternId, (int)currentSpecialPattern);
        SetAnimTrigger(UnitySingleton<HashManager>.Instance.TSpecialPattern);
    }
    protected override void CreateMoveEnumsDict()
    {
        // The dictionary is rebuilt from every enum value, so None and FatherLimit are also valid
        // keys.
        _movesEnums = new Dictionary<string, Enum>();

        foreach (EFatherSpecialPattern pattern in Enum.GetValues(typeof(EFatherSpecialPattern)))
        {
            _movesEnums.Add(pattern.ToString(), pattern);
        }
    }

    public override bool PlaySpecialPattern(string enumName)
    {
        EFatherSpecialPattern p = EFatherSpecialPattern.None;
        try
        {
            // Any exception from the lookup or the cast is caught and logged as a warning. In that
            // case p stays None and the method returns false. Passing the name "None" also returns
            // false.
            p = (EFatherSpecialPattern)movesEnums[enumName];
        }
        catch
        {
            Debug.LogWarning("Error while parsing " + enumName);
        }

        if(p != EFatherSpecialPattern.None)
        {
            // This is called before PlaySpecialPattern, so it receives the new name while
            // currentSpecialPattern still holds the previous pattern.
            CheckCurrentSpecialPatternForNextSpecialPattern(enumName);
            PlaySpecialPattern(p);
            return true;
        }

        return false;
    }

    public override void StopSpecialPattern()
    {
        base.StopSpecialPattern();

        // The base stop runs first, and only then is the local pattern cleared.
        currentSpecialPattern = EFatherSpecialPattern.None;
    }

    public override bool IsGuardBrokenBy(HitResolution hitResolution)
    {
        // In stance 1 the guard holds against an attacker within the guard angle in front.
        if(currentStance == 1)
        {
            // Vector3.Angle returns 0 to 180 degrees between the direction to the player and the
            // pawn's facing, and that angle is compared with the whole guardAngle. For example,
            // with guardAngle 60, a player at 45 degrees keeps the guard without consulting the
            // base class, while one at 90 degrees falls through to the base check.
            if(Vector3.Angle(UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position - pawn.transform.position, pawn.transform.forward) <= ((AIPawn)pawn).guardAngle)
                return false;
        }

        return base.IsGuardBrokenBy(hitResolution);
    }
    #endregion
}
