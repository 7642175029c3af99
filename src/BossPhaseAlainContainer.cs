/*
 * Turns the Alain boss's four pattern categories (attack, defense, gap closer, idle) into integer
 * ids and back, using one nested enum per category. GetPatternsIds lists an enum's numeric values,
 * GetPatternNameInternal turns an id back into the member name, and GetAttackPatternWeight parses
 * an attack name back into an id before asking the base class for its weight. Renumbering or
 * renaming an enum member therefore changes both directions at once. BossPhaseAlainContainer only
 * stores two serialized AlainPhase objects and exposes them through the base properties.
 */
using System;
using UnityEngine;

[Serializable]
public class AlainPhase : BossPhase
{
    public AlainPhase()
    {
    }

    /// <summary>
    /// Builds a new AlainPhase whose only change from the constructor's defaults is phaseType set
    /// to CloseCombatMode.
    /// </summary>
    public override BossPhase CreateLinkedBossPhase()
    {
        BossPhase returnValue = new AlainPhase();
        returnValue.phaseType = EBossPhaseType.CloseCombatMode;
        return returnValue;
    }

    /// <summary>
    /// Each branch sizes the array from the enum's member count and fills it in the order
    /// Enum.GetValues returns, which is ascending by value. Defense, for example, gives
    /// {1,2,3,4,5,6,7}. Any other pattern type falls through to null, so callers must handle a null
    /// array.
    /// </summary>
    override public int[] GetPatternsIds(EPatternType patternType)
    {
        if (patternType == EPatternType.Attack)
        {
            int[] returnValue = new int[Enum.GetValues(typeof(EAlainAttackPattern)).Length];
            int i = 0;
            foreach (EAlainAttackPattern pattern in Enum.GetValues(typeof(EAlainAttackPattern)))
            {
                returnValue[i] = (int)pattern;
                i++;
            }
            return returnValue;
        }
        else if (patternType == EPatternType.Defense)
        {
            int[] returnValue = new int[Enum.GetValues(typeof(EAlainDefensePattern)).Length];
            int i = 0;
            foreach (EAlainDefensePattern pattern in Enum.GetValues(typeof(EAlainDefensePattern)))
            {
                returnValue[i] = (int)pattern;
                i++;
            }
            return returnValue;
        }
        else if (patternType == EPatternType.GapCloser)
        {
            int[] returnValue = new int[Enum.GetValues(typeof(EAlainGapCloserPattern)).Length];
            int i = 0;
            foreach (EAlainGapCloserPattern pattern in Enum.GetValues(typeof(EAlainGapCloserPattern)))
            {
                returnValue[i] = (int)pattern;
                i++;
            }
            return returnValue;
        }
        else if (patternType == EPatternType.Idle)
        {
            int[] returnValue = new int[Enum.GetValues(typeof(EAlainIdlePattern)).Length];
            int i = 0;
            foreach (EAlainIdlePattern pattern in Enum.GetValues(typeof(EAlainIdlePattern)))
            {
                returnValue[i] = (int)pattern;
                i++;
            }
            return returnValue;
        }
        return null;
    }

    /// <summary>
    /// Casting an id that no member holds does not fail; ToString then yields the number itself, so
    /// attack id 10 returns "10". An unmatched pattern type returns an empty string rather than
    /// null.
    /// </summary>
    override protected string GetPatternNameInternal(EPatternType patternType, int id)
    {
        if (patternType == EPatternType.Attack)
        {
            return ((EAlainAttackPattern)id).ToString();
        }
        else if (patternType == EPatternType.Defense)
        {
            return ((EAlainDefensePattern)id).ToString();
        }
        else if (patternType == EPatternType.GapCloser)
        {
            return ((EAlainGapCloserPattern)id).ToString();
        }
        else if (patternType == EPatternType.Idle)
        {
            return ((EAlainIdlePattern)id).ToString();
        }
        return string.Empty;
    }

    /// <summary>
    /// Enum.Parse is case-sensitive and also accepts numeric strings, so "10" parses to attack id
    /// 10 even though no member has that value. A null or unknown name throws, the catch logs a
    /// warning, and the method returns -1.
    /// </summary>
    override public int GetAttackPatternWeight(string patternName)
    {
        try
        {
            EAlainAttackPattern patternType = (EAlainAttackPattern)Enum.Parse(typeof(EAlainAttackPattern), patternName);
            return GetWeightForPattern(EPatternType.Attack, (int)patternType, EAttackType.Max);
        }
        catch
        {
            Debug.LogWarning("Error while parsing " + patternName);
            return -1;
        }
    }

    override public string GetPawnName()
    {
        return "Alain";
    }

    /// <summary>
    /// Members without an explicit value take the previous value plus one, so Gun2ChargeShot is 8
    /// and SweepL120 is 9. The values 10, 11, 16, 17 and 35 are skipped, so attack ids are not
    /// contiguous.
    /// </summary>
    public enum EAlainAttackPattern
    {
        ThreeSwordHit = 1,
        TeleportAndBackAttack = 2,
        RotatingAttack = 3,
        ThreeArmsR360 = 4,
        SweepInOutwardBoth = 5,
        SweepCrossedOutward = 6,
        SweepCrossedInward = 7,
        Gun2ChargeShot,
        SweepL120, // 9
        Cluster_simple = 12,
        FrontSweep = 13,
        Sweep_Wave_1 = 14,
        Path_Slow = 15,
        Ful_Wave = 18,
        DirShot_2_simple = 19,
        Speed_Shots = 20,
        Mix_1 = 21,
        Cluster_Line_simple = 22,
        Wave_Cluster = 23,
        Cluster_Line_Front = 24,
        Waves_Half_Circle = 25,
        Little_Wave_simple = 26,
        Wave_Half_Circle = 27,
        Wave_Hole_simple = 28,
        Multi_Small_Waves = 29,
        Little_Sweep = 30,
        Multi_DirShot_2 = 31,
        Little_Wave_Hole = 32,
        DirShot_1_simple = 33,
        Multi_DirShot_1 = 34,
        SwordComboA = 36,
        SwordComboB = 37,
        SwordComboC = 38,
        SwordComboD = 39,
        SwordComboE = 40,
        SwordComboF = 41,
        SwordComboG = 42,
        SwordComboI = 43,
        SwordComboJ = 44,
        SwordComboK = 45,
        BasicCluster_1_Bullet = 46,
        Basic_1_Bullet = 47,
        BasicSpeed_1_Bullet = 48,
        BasicWaveClusterL_90 = 49,
        BasicShockWaveL_90 = 50,
        BasicSlowWaveL_90 = 51,
        BasicWaveL_90 = 52,
        BasicWaveClusterR_90 = 53,
        BasicShockWaveR_90 = 54,
        BasicSlowWaveR_90 = 55,
        BasicWaveR_90 = 56,
        BasicWaveClusterIn_180 = 57,
        BasicShockWaveIn_180 = 58,
        BasicSlowWaveIn_180 = 59,
        BasicWaveIn_180 = 60,
        BasicWaveClusterOut_180 = 61,
        BasicShockWaveOut_180 = 62,
        BasicSlowWaveOut_180 = 63,
        BasicWaveOut_180 = 64,
        BasicWaveClusterInL_90 = 65,
        BasicShockWaveInL_90 = 66,
        BasicSlowWaveInL_90 = 67,
        BasicWaveInL_90 = 68,
        BasicWaveClusterInR_90 = 69,
        BasicShockWaveInR_90 = 70,
        BasicSlowWaveInR_90 = 71,
        BasicWaveInR_90 = 72,
        BasicWaveClusterOutL_90 = 73,
        BasicShockWaveOutL_90 = 74,
        BasicSlowWaveOutL_90 = 75,
        BasicWaveOutL_90 = 76,
        BasicWaveClusterOutR_90 = 77,
        BasicShockWaveOutR_90 = 78,
        BasicSlowWaveOutR_90 = 79,
        BasicWaveOutR_90 = 80,
        Basic_1_Aim = 81,
        BasicWaveAim_180 = 82,
        BasicLaserIn_180 = 83,
        BasicLaserTrailIn_180 = 84,
        ShootCombo_SlowLaser = 85,
        ShootCombo_SlowAim = 86,
        SwordChargeAttack = 87,
        SwL_Aiming = 88,
        SwLAimCluster = 89,
        SwOuDense = 90,
        Gun1BigShock = 91,
        SwInBasic = 92,
        MoveStrBasic = 93,
        gun2Charge9m2StrafeLeft = 94,
        GrabSequence01 = 95,
        ParryCounterAttack = 96,
        SimpleSwordJumpAttack = 97,
        Basic_1_Destructible = 98,
        Basic_1_ShockWave = 99,
        EvolvedWaveDir_180 = 100,
        EvolvedShockWaveDir_180 = 101
    }

    /// <summary>
    /// Only Strafe is given a value, so the members run 1 through 7 in declaration order, ending
    /// with ChargedAttack = 7.
    /// </summary>
    public enum EAlainDefensePattern
    {
        Strafe = 1,
        Guard,
        Repel,
        Teleport,
        Jump,
        Parry,
        ChargedAttack
    }

    /// <summary>
    /// Runs 1 through 4: Teleport = 1, Run = 2, Jump = 3, Dash = 4.
    /// </summary>
    public enum EAlainGapCloserPattern
    {
        Teleport = 1,
        Run,
        Jump,
        Dash
    }

    /// <summary>
    /// Runs 1 through 4, from IdleBasicIdle = 1 to IdleTauntComeOn = 4.
    /// </summary>
    public enum EAlainIdlePattern
    {
        IdleBasicIdle = 1,
        IdleBasicStrafe,
        IdleBasicSideDash,
        IdleTauntComeOn
    }
}

/// <summary>
/// The base class's phase property chooses between these two fields using
/// GameManager.closeCombatModeOn, so both fields must be assigned before phases are read, started
/// or disposed.
/// </summary>
public class BossPhaseAlainContainer : BossPhaseContainer
{
    [SerializeField]
    public AlainPhase _normalBossPhase;
    [SerializeField]
    public AlainPhase _closeModeBossPhase;

    public BossPhaseAlainContainer()
    {
    }

    override public BossPhase normalBossPhase
    {
        get
        {
            return _normalBossPhase;
        }
    }

    override public BossPhase closeModeBossPhase
    {
        get
        {
            return _closeModeBossPhase;
        }
    }
}
