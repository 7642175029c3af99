/*
 * Maps the Bernard boss's attack, defense, gap-closer and idle enums to and from integer ids. Each
 * id array is sized by the enum's member count and filled in ascending value order. Names come
 * back through ToString, and attack names are parsed back to look up their weight through the base
 * class. It adds two serialized camouflage tuning values and, like the Avenger phase, builds the
 * arena-edge escape list from a single GetOutOfCorner defense pattern. BossPhaseBernardContainer
 * just exposes a normal and a close-mode BernardPhase.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class BernardPhase : BossPhase
{
    /// <summary>
    /// Public fields of a Serializable class, so their values are stored with the phase. They
    /// default to 0 and 2, and nothing in this class reads them.
    /// </summary>
    public float camoLevel = 0;
    public float camoHitDuration = 2;

    public BernardPhase()
    {
    }

    /// <summary>
    /// Returns a new BernardPhase whose phaseType is set to CloseCombatMode and whose other fields,
    /// including camoLevel and camoHitDuration, keep their defaults rather than being copied from
    /// this instance.
    /// </summary>
    public override BossPhase CreateLinkedBossPhase()
    {
        BossPhase returnValue = new BernardPhase();
        returnValue.phaseType = EBossPhaseType.CloseCombatMode;
        return returnValue;
    }

    /// <summary>
    /// Each branch returns ids in ascending value order; idle gives {6,7,8,9,10}. A pattern type
    /// outside the four handled ones returns null.
    /// </summary>
    override public int[] GetPatternsIds(EPatternType patternType)
    {
        if (patternType == EPatternType.Attack)
        {
            int[] returnValue = new int[Enum.GetValues(typeof(EBernardAttackPattern)).Length];
            int i = 0;
            foreach (EBernardAttackPattern pattern in Enum.GetValues(typeof(EBernardAttackPattern)))
            {
                returnValue[i] = (int)pattern;
                i++;
            }
            return returnValue;
        }
        else if (patternType == EPatternType.Defense)
        {
            int[] returnValue = new int[Enum.GetValues(typeof(EBernardDefensePattern)).Length];
            int i = 0;
            foreach (EBernardDefensePattern pattern in Enum.GetValues(typeof(EBernardDefensePattern)))
            {
                returnValue[i] = (int)pattern;
                i++;
            }
            return returnValue;
        }
        else if (patternType == EPatternType.GapCloser)
        {
            int[] returnValue = new int[Enum.GetValues(typeof(EBernardGapCloserPattern)).Length];
            int i = 0;
            foreach (EBernardGapCloserPattern pattern in Enum.GetValues(typeof(EBernardGapCloserPattern)))
            {
                returnValue[i] = (int)pattern;
                i++;
            }
            return returnValue;
        }
        else if (patternType == EPatternType.Idle)
        {
            int[] returnValue = new int[Enum.GetValues(typeof(EBernardIdlePattern)).Length];
            int i = 0;
            foreach (EBernardIdlePattern pattern in Enum.GetValues(typeof(EBernardIdlePattern)))
            {
                returnValue[i] = (int)pattern;
                i++;
            }
            return returnValue;
        }
        return null;
    }

    /// <summary>
    /// An id without a member returns its digits, so defense id 7 returns "7". An unhandled pattern
    /// type gives an empty string.
    /// </summary>
    override protected string GetPatternNameInternal(EPatternType patternType, int id)
    {
        if (patternType == EPatternType.Attack)
        {
            return ((EBernardAttackPattern)id).ToString();
        }
        else if (patternType == EPatternType.Defense)
        {
            return ((EBernardDefensePattern)id).ToString();
        }
        else if (patternType == EPatternType.GapCloser)
        {
            return ((EBernardGapCloserPattern)id).ToString();
        }
        else if (patternType == EPatternType.Idle)
        {
            return ((EBernardIdlePattern)id).ToString();
        }
        return string.Empty;
    }

    /// <summary>
    /// Parsing is case-sensitive. An unknown or null name is logged and answered with -1 instead of
    /// throwing to the caller.
    /// </summary>
    override public int GetAttackPatternWeight(string patternName)
    {
        try
        {
            EBernardAttackPattern patternType = (EBernardAttackPattern)Enum.Parse(typeof(EBernardAttackPattern), patternName);
            return GetWeightForPattern(EPatternType.Attack, (int)patternType, EAttackType.Max);
        }
        catch
        {
            Debug.LogWarning("Error while parsing " + patternName);
            return -1;
        }
    }

    /// <summary>
    /// Reuses and clears the shared outOfCornerPatternsList, then adds the GetOutOfCorner pattern
    /// (id 6) looked up by name. The dictionary lookup throws if that name is missing.
    /// </summary>
    override public List<AIBehaviorPattern> GetAnOrderForDefensePatternsToGoAwayFromArenaEdge()
    {
        outOfCornerPatternsList.Clear();
        List<AIBehaviorPattern> returnValue = outOfCornerPatternsList;
        returnValue.Add(pawnController.behaviorPatternsDict[GetPatternName(EPatternType.Defense, (int)EBernardDefensePattern.GetOutOfCorner)]);
        return returnValue;
    }

    override public string GetPawnName()
    {
        return "Bernard";
    }

    /// <summary>
    /// Attack values run contiguously from 2 to 46, but the digits in the names do not follow the
    /// values. Stance1ArenaUltraPattern4 is 31, after Ultra5 at 28, and ids order by value.
    /// </summary>
    public enum EBernardAttackPattern
    {
        ComboArenaPattern1 = 2,
        ShootArenaPattern1 = 3,
        Stance1ArenaSpecialPattern1 = 4,
        ComboCCMPattern1 = 5,
        Stance1CCMSpecialPattern1 = 6,
        ComboArenaPattern2 = 7,
        ShootArenaPattern2 = 8,
        Stance1ArenaSpecialPattern2 = 9,
        Stance1ArenaUltraPattern1 = 10,
        Stance1ArenaUltraPattern2 = 11,
        ComboCCMPattern2 = 12,
        Stance1CCMSpecialPattern2 = 13,
        ComboArenaPattern3 = 14,
        ShootArenaPattern3 = 15,
        Stance1ArenaSpecialPattern3 = 16,
        Stance1ArenaUltraPattern3 = 17,
        ComboCCMPattern3 = 18,
        Stance1CCMSpecialPattern3 = 19,
        ShootArenaPattern4 = 20,
        ComboArenaPattern4 = 21,
        Stance1ArenaSpecialPattern4 = 22,
        Stance1CCMSpecialPattern4 = 23,
        ComboCCMPattern4 = 24,
        ShootArenaPattern5 = 25,
        Stance1ArenaSpecialPattern5 = 26,
        ComboArenaPattern5 = 27,
        Stance1ArenaUltraPattern5 = 28,
        Stance1CCMSpecialPattern5 = 29,
        ComboCCMPattern5 = 30,
        Stance1ArenaUltraPattern4 = 31,
        ShootArenaPattern6 = 32,
        Stance1ArenaUltraPattern6 = 33,
        Stance1ArenaSpecialPattern6 = 34,
        ComboArenaPattern6 = 35,
        ComboCCMPattern6 = 36,
        ShootArenaPattern7 = 37,
        ComboArenaPattern7 = 38,
        Stance1ArenaSpecialPattern7 = 39,
        ComboCCMPattern7 = 40,
        Stance1ArenaSpecialPattern8 = 41,
        ShootArenaPattern8 = 42,
        ComboCCMPattern8 = 43,
        Stance1Fury1 = 44,
        Stance1FuryEnd = 45,
        Stance1Fury2 = 46
    }

    /// <summary>
    /// Defense ids run 2 to 33 with 7 skipped. GetOutOfCorner = 6 is the one the edge-escape method
    /// uses.
    /// </summary>
    public enum EBernardDefensePattern
    {
        DefenseSlash1 = 2,
        DefenseChargedSlash1 = 3,
        DefenseChargedShoot1 = 4,
        DefenseBullet1 = 5,
        GetOutOfCorner = 6,
        DefenseChargedSlash2 = 8,
        DefenseSlash2 = 9,
        DefenseChargedShoot2 = 10,
        DefenseBullet2 = 11,
        DefenseBullet3 = 12,
        DefenseChargedShoot3 = 13,
        DefenseChargedSlash3 = 14,
        DefenseSlash3 = 15,
        DefenseBullet4 = 16,
        DefenseChargedShoot4 = 17,
        DefenseChargedSlash4 = 18,
        DefenseSlash4 = 19,
        DefenseBullet5 = 20,
        DefenseChargedShoot5 = 21,
        DefenseChargedSlash5 = 22,
        DefenseSlash5 = 23,
        DefenseBullet6 = 24,
        DefenseChargedShoot6 = 25,
        DefenseSlash6 = 26,
        DefenseChargedSlash6 = 27,
        DefenseBullet7 = 28,
        DefenseChargedShoot7 = 29,
        DefenseSlash7 = 30,
        DefenseChargedSlash7 = 31,
        DefenseChargedSlash8 = 32,
        DefenseSlash8 = 33

    }

    public enum EBernardGapCloserPattern
    {
        RunGapCloser = 2,
        JumpGapCloser = 3,
        DashGapCloserForward = 4,
        DashGapCloserBackward = 5,
        TeleportGapCloser = 6
    }

    /// <summary>
    /// Idle ids start at 6, not 1, so ids 1 to 5 stringify as plain numbers.
    /// </summary>
    public enum EBernardIdlePattern
    {
        BasicIdle = 6,
        Stance1TauntWelcome = 7,
        Stance1TauntDeath = 8,
        Stance1TauntBasic = 9,
        CCMIdle = 10
    }
}

public class BossPhaseBernardContainer : BossPhaseContainer
{
    [SerializeField]
    public BernardPhase _normalBossPhase;
    [SerializeField]
    public BernardPhase _closeModeBossPhase;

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
