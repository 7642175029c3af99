/*
 * Describes the Wise boss for the generic boss phase system. Four enums list its attack, defense,
 * gap-closer and idle patterns; their int values serve as pattern ids and their member names as
 * pattern names. GetPatternsIds and GetPatternNameInternal convert between the two for each
 * pattern type, and GetAttackPatternWeight parses a name back to an id. The remaining overrides
 * supply a linked close-combat phase, a corner-escape pattern list and an escape reaction during
 * teleport phases.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class WisePhase : BossPhase
{
    public bool includeTeleportAndPillarPhases;

    /// <summary>
    /// Renaming or renumbering a member changes the ids and names these methods return, so any
    /// lookups keyed by them must change with it.
    /// </summary>
    public enum EWiseAttackPattern
    {
        JumpOnPillarPattern1 = 3,
        JumpOffPillar = 4,
        ComboPattern2 = 9,
        SwipeSlashPattern2 = 15,
        ComboTeleportChainPattern1 = 20,
        PillarTelekinesisPattern1 = 22,
        TeleportTelekinesisPattern1 = 23,
        Stance1AntiStalingPattern1 = 24,
        SpecialPattern2 = 25,
        TeleportTelekinesisPattern2 = 26,
        PillarTelekinesisPattern2 = 27,
        Stance2ComboShockWave = 29,
        Stance2FuryPart1 = 30,
        Stance2FuryPart2 = 32,
        Stance2FuryPart3 = 33,
        JumpOnPillarPattern2 = 34,
        Stance2TeleportCenterFury = 35,
        ComboTeleportChainPattern3 = 36,
        ComboTeleportChainPattern2 = 37,
        Stance2WeakenedFinal = 38,
        ComboCCMPattern2 = 39,
        ComboPattern3 = 40,
        SpecialPattern3 = 41,
        ComboCCMPattern3 = 42,
        WideSlashPattern2 = 43,
        WideSlashPattern3 = 44,
        SwipeSlashPattern3 = 45,
        ShockwavePattern3 = 46,
        IdleBreak1 = 47,
        IdleBreak2 = 48,
        Stance1AntiStalingPattern_Hard = 49,
        PillarTelekinesisPatternHard2 = 50,
        ComboCCMPattern_Hard3 = 51,
        Stance2FuryEasyPart1 = 52,
        Stance2FuryEasyPart2 = 53,
        Stance2FuryEasyPart3 = 54,
        JumpOnPillarPattern3 = 55,
        JumpOnPillarPattern4 = 56,
    }

    public enum EWiseDefensePattern
    {
        DefenseGuard = 2,
        SimpleDashRL = 3,
        DefenseChargedSlash2 = 6,
        DefenseSlash2 = 7,
        BackuptOutOfCorner = 11,
        DefenseChargedSlash3 = 12,
        DefenseSlash3 = 13,
        GetOutOfCorner = 14,
    }

    public enum EWiseGapCloserPattern
    {
        Stance2GapCloserForwardBasic = 2,
        GapCloserDashTeleportForward = 3,
        GapCloserDashTeleportBackward = 4,
        Stance2GapCloserBackwardBasic = 5,
        Stance2GapTeleport = 6,
    }

    public enum EWiseIdlePattern
    {
        Stance2BasicIdle = 2,
        Stance1BasicIdle = 3,
        Stance2DestroyPillarDeath = 7,
        TauntGround = 8,
        Stance2CCMIdle = 10,
        TauntDeath = 11,
        Stance1Idle_Hard = 12,
        Stance1Taunt = 13,
    }

    public WisePhase() : base()
    {

    }

    public override BossPhase CreateLinkedBossPhase()
    {
        // Only phaseType is set on the new phase; other fields such as
        // includeTeleportAndPillarPhases keep their defaults.
        BossPhase cmPhase = new WisePhase();
        cmPhase.phaseType = EBossPhaseType.CloseCombatMode;
        return cmPhase;
    }

    public override int[] GetPatternsIds(BossPhase.EPatternType patternType)
    {
        switch (patternType)
        {
            case EPatternType.Attack:
                // Enum.GetValues returns the members in ascending order of their values, so the
                // ids come out sorted; for gap closers the result is {2, 3, 4, 5, 6}.
                int[] attackPatterns = new int[Enum.GetValues(typeof(EWiseAttackPattern)).Length];
                int i = 0;
                foreach (EWiseAttackPattern attackPattern in Enum.GetValues(typeof(EWiseAttackPattern)))
                {
                    attackPatterns[i] = (int)attackPattern;
                    ++i;
                }
                return attackPatterns;

            case EPatternType.Defense:
                int[] defensePatterns = new int[Enum.GetValues(typeof(EWiseDefensePattern)).Length];
                int j = 0;
                foreach (EWiseDefensePattern defensePattern in Enum.GetValues(typeof(EWiseDefensePattern)))
                {
                    defensePatterns[j] = (int)defensePattern;
                    ++j;
                }
                return defensePatterns;

            case EPatternType.GapCloser:
                int[] gapClosingPatterns = new int[Enum.GetValues(typeof(EWiseGapCloserPattern)).Length];
                int k = 0;
                foreach (EWiseGapCloserPattern attackPattern in Enum.GetValues(typeof(EWiseGapCloserPattern)))
                {
                    gapClosingPatterns[k] = (int)attackPattern;
                    ++k;
                }
                return gapClosingPatterns;

            case EPatternType.Idle:
                int[] idlePatterns = new int[Enum.GetValues(typeof(EWiseIdlePattern)).Length];
                int l = 0;
                foreach (EWiseIdlePattern idlePattern in Enum.GetValues(typeof(EWiseIdlePattern)))
                {
                    idlePatterns[l] = (int)idlePattern;
                    ++l;
                }
                return idlePatterns;
        }
        // Pattern types not listed above yield null rather than an empty array.
        return null;
    }

    protected override string GetPatternNameInternal(BossPhase.EPatternType patternType, int id)
    {
        switch (patternType)
        {
            case BossPhase.EPatternType.Attack:
                // An id that matches no member still converts and gives its digits, so 1 yields
                // the name "1".
                return ((EWiseAttackPattern)id).ToString();

            case BossPhase.EPatternType.Defense:
                return ((EWiseDefensePattern)id).ToString();

            case BossPhase.EPatternType.GapCloser:
                return ((EWiseGapCloserPattern)id).ToString();

            case BossPhase.EPatternType.Idle:
                return ((EWiseIdlePattern)id).ToString();
        }
        return string.Empty;
    }

    public override int GetAttackPatternWeight(string patternName)
    {
        try
        {
            // This Enum.Parse call is case-sensitive and also accepts numeric strings, so "3"
            // parses as JumpOnPillarPattern1. A null or unknown name throws and ends up in the
            // catch.
            EWiseAttackPattern pattern = (EWiseAttackPattern)Enum.Parse(typeof(EWiseAttackPattern), patternName);
            return GetWeightForPattern(EPatternType.Attack, (int)pattern, EAttackType.Max);
        }
        catch
        {
            Debug.LogWarning("Error while parsing " + patternName);
            // -1 is returned for any exception, whether from the parse or from the weight lookup.
            return -1;
        }
    }

    public override List<AIBehaviorPattern> GetAnOrderForDefensePatternsToGoAwayFromArenaEdge()
    {
        // The list is a reused field that is cleared on each call, so a list returned earlier
        // changes too; afterwards it holds the single GetOutOfCorner pattern.
        outOfCornerPatternsList.Clear();
        List<AIBehaviorPattern> patternList = outOfCornerPatternsList;
        patternList.Add(pawnController.behaviorPatternsDict[GetPatternName(EPatternType.Defense, (int)EWiseDefensePattern.GetOutOfCorner)]);
        return patternList;
    }

    public override string GetPawnName()
    {
        return "Wise";
    }

    public override bool ShouldDefend(EAttackType attackType)
    {
        // In teleport phases, six attack types trigger SpecialEscape as a side effect; the
        // returned decision always comes from the base class.
        if (phaseType == EBossPhaseType.Teleport || phaseType == EBossPhaseType.TeleportCombo)
        {
            switch (attackType)
            {
                case EAttackType.BackSlash:
                case EAttackType.ChargedBullet:
                case EAttackType.ChargedSlash:
                case EAttackType.FrontSlash:
                case EAttackType.SideSlash:
                case EAttackType.SimpleBullet:
                    ((NPCWisePawnController)pawnController).SpecialEscape(attackType);
                    break;
            }
        }
        return base.ShouldDefend(attackType);
    }
}
