/*
 * Maps the Avenger boss's pattern categories to and from integer ids through nested enums, in the
 * same way as the other boss phase types. It also supplies a fixed defense sequence for leaving
 * the arena edge: the list holds only the GetOutOfCorner pattern, fetched from the pawn
 * controller's pattern dictionary by name. BossPhaseAvengerContainer holds the normal and
 * close-mode AvengerPhase objects and caps the stance at 3.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class AvengerPhase : BossPhase
{
    public AvengerPhase()
    {
    }

    /// <summary>
    /// Creates a fresh AvengerPhase with default fields and phaseType set to CloseCombatMode.
    /// </summary>
    public override BossPhase CreateLinkedBossPhase()
    {
        BossPhase returnValue = new AvengerPhase();
        returnValue.phaseType = EBossPhaseType.CloseCombatMode;
        return returnValue;
    }

    /// <summary>
    /// Arrays come out in ascending enum value order; gap closer gives {2,3,4} and idle gives
    /// {2,3,4,5,6}. An unhandled pattern type returns null.
    /// </summary>
    override public int[] GetPatternsIds(EPatternType patternType)
    {
        if (patternType == EPatternType.Attack)
        {
            int[] returnValue = new int[Enum.GetValues(typeof(EAvengerAttackPattern)).Length];
            int i = 0;
            foreach (EAvengerAttackPattern pattern in Enum.GetValues(typeof(EAvengerAttackPattern)))
            {
                returnValue[i] = (int)pattern;
                i++;
            }
            return returnValue;
        }
        else if (patternType == EPatternType.Defense)
        {
            int[] returnValue = new int[Enum.GetValues(typeof(EAvengerDefensePattern)).Length];
            int i = 0;
            foreach (EAvengerDefensePattern pattern in Enum.GetValues(typeof(EAvengerDefensePattern)))
            {
                returnValue[i] = (int)pattern;
                i++;
            }
            return returnValue;
        }
        else if (patternType == EPatternType.GapCloser)
        {
            int[] returnValue = new int[Enum.GetValues(typeof(EAvengerGapCloserPattern)).Length];
            int i = 0;
            foreach (EAvengerGapCloserPattern pattern in Enum.GetValues(typeof(EAvengerGapCloserPattern)))
            {
                returnValue[i] = (int)pattern;
                i++;
            }
            return returnValue;
        }
        else if (patternType == EPatternType.Idle)
        {
            int[] returnValue = new int[Enum.GetValues(typeof(EAvengerIdlePattern)).Length];
            int i = 0;
            foreach (EAvengerIdlePattern pattern in Enum.GetValues(typeof(EAvengerIdlePattern)))
            {
                returnValue[i] = (int)pattern;
                i++;
            }
            return returnValue;
        }
        return null;
    }

    /// <summary>
    /// Ids with no member stringify as their number, so attack id 4 (skipped in the enum) returns
    /// "4". An unknown pattern type returns an empty string.
    /// </summary>
    override protected string GetPatternNameInternal(EPatternType patternType, int id)
    {
        if (patternType == EPatternType.Attack)
        {
            return ((EAvengerAttackPattern)id).ToString();
        }
        else if (patternType == EPatternType.Defense)
        {
            return ((EAvengerDefensePattern)id).ToString();
        }
        else if (patternType == EPatternType.GapCloser)
        {
            return ((EAvengerGapCloserPattern)id).ToString();
        }
        else if (patternType == EPatternType.Idle)
        {
            return ((EAvengerIdlePattern)id).ToString();
        }
        return string.Empty;
    }

    /// <summary>
    /// An unparseable or null name is caught, logged as a warning, and returns -1. Numeric strings
    /// parse even when no member holds that value.
    /// </summary>
    override public int GetAttackPatternWeight(string patternName)
    {
        try
        {
            EAvengerAttackPattern patternType = (EAvengerAttackPattern)Enum.Parse(typeof(EAvengerAttackPattern), patternName);
            return GetWeightForPattern(EPatternType.Attack, (int)patternType, EAttackType.Max);
        }
        catch
        {
            Debug.LogWarning("Error while parsing " + patternName);
            return -1;
        }
    }

    /// <summary>
    /// Clears and refills the shared outOfCornerPatternsList instead of allocating a new list, so
    /// the caller receives that same instance. A later call empties it again, and a caller that
    /// keeps the list will see it change. The indexer throws if the name GetPatternName produces
    /// for GetOutOfCorner (id 8) is not a key in behaviorPatternsDict.
    /// </summary>
    override public List<AIBehaviorPattern> GetAnOrderForDefensePatternsToGoAwayFromArenaEdge()
    {
        outOfCornerPatternsList.Clear();
        List<AIBehaviorPattern> returnValue = outOfCornerPatternsList;
        returnValue.Add(pawnController.behaviorPatternsDict[GetPatternName(EPatternType.Defense, (int)EAvengerDefensePattern.GetOutOfCorner)]);
        return returnValue;
    }

    override public string GetPawnName()
    {
        return "Avenger";
    }

    /// <summary>
    /// Attack ids start at 2 and skip 4, so neither 1 nor 4 is a valid attack id.
    /// </summary>
    public enum EAvengerAttackPattern
    {
        PlaceholderAttack = 2,
        ComboArenaPattern1 = 3,
        IdleBreak1 = 5,
        ShootPattern1 = 6,
        SpecialArenaPattern1 = 7,
        ComboCCMPattern1 = 8,
        SwipeSlashPattern1 = 9,
        SpecialCCMPattern1 = 10,
        ComboArenaPattern2 = 11,
        ShootPattern2 = 12,
        IdleBreak2 = 13,
        SpecialArenaPattern2 = 14,
        ComboCCMPattern2 = 15,
        SwipeSlashPattern2 = 16,
        SpecialCCMPattern2 = 17,
        IdleBreak3 = 18,
        SpecialArenaPattern3 = 19,
        ComboArenaPattern3 = 20,
        ShootPattern3 = 21,
        SwipeSlashPattern3 = 22,
        ComboCCMPattern3 = 23,
        SpecialCCMPattern3 = 24,
        ComboArenaPattern4 = 25,
        ShootPattern4 = 26,
        SpecialArenaPattern4 = 27,
        IdleBreak4 = 28,
        ComboCCMPattern4 = 29,
        SpecialCCMPattern4 = 30,
        ComboArenaPattern5 = 31,
        ShootPattern5 = 32,
        ComboCCMPattern5 = 33,
        SpecialCCMPattern5 = 34,
        SpecialArenaPattern5 = 35,
        IdleBreak5 = 36,
        TeleportCenter = 37,
        SpecialArenaPattern6 = 38,
        SpecialCCMPattern6 = 39,
        GrabPattern1 = 40
    }

    /// <summary>
    /// Defense ids run 3 to 31 and skip 11, 20 and 21. GetOutOfCorner = 8 is the value the
    /// edge-escape method depends on.
    /// </summary>
    public enum EAvengerDefensePattern
    {
        DefenseSlash1 = 3,
        DefenseBullet1 = 4,
        DefenseChargedBullet1 = 5,
        DefenseChargedSlash1 = 6,
        DefenseWakeUp1 = 7,
        GetOutOfCorner = 8,
        DefenseBullet2 = 9,
        DefenseChargedBullet2 = 10,
        DefenseWakeUp2 = 12,
        DefenseChargedSlash2 = 13,
        DefenseBullet3 = 14,
        DefenseChargedBullet3 = 15,
        DefenseChargedSlash3 = 16,
        DefenseWakeUp3 = 17,
        DefenseSlash2 = 18,
        DefenseSlash3 = 19,
        DefenseChargedSlash4 = 22,
        DefenseSlash4 = 23,
        DefenseWakeUp4 = 24,
        DefenseBullet4 = 25,
        DefenseChargedBullet4 = 26,
        DefenseSlash5 = 27,
        DefenseChargedSlash5 = 28,
        DefenseBullet5 = 29,
        DefenseChargedBullet5 = 30,
        DefenseWakeUp5 = 31

    }

    public enum EAvengerGapCloserPattern
    {
        GapCloserBasicForward = 2,
        GapCloserDashForward = 3,
        GapCloserDashBackward = 4
    }

    public enum EAvengerIdlePattern
    {
        BasicIdle = 2,
        TauntGround = 3,
        TauntDeath = 4,
        TauntWelcome = 5,
        IdleCCM = 6
    }
}

public class BossPhaseAvengerContainer : BossPhaseContainer
{
    [SerializeField]
    public AvengerPhase _normalBossPhase;
    [SerializeField]
    public AvengerPhase _closeModeBossPhase;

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

    /// <summary>
    /// Caps the stance at 3, above the base class default of 1.
    /// </summary>
    override public int GetMaxAllowedStance()
    {
        return 3;
    }
}
