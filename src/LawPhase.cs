/*
 * Defines the Law boss phase as four id enums, one per pattern type (attack, defense, gap closer,
 * idle), and turns them into the id arrays and behavior names that the BossPhase base works with.
 * GetPatternsIds lists every id of one enum. GetPatternNameInternal maps an id back to its enum
 * name. GetAttackPatternWeight goes the other way, parsing a name into an attack id before asking
 * the base for its weight. The phase's linked copy is a fresh LawPhase in close combat mode, and
 * arena-edge escapes always use the GetOutOfCorner defense.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LawPhase : BossPhase
{
    /// <summary>
    /// Values are explicit ids, not positions, and declaration order does not match numeric order:
    /// TauntStart (144) is declared first but sorts after TeleportBeginPhase (143). Ids in the
    /// gaps, such as 108, have no name. Renumbering a member changes which id that name stands for.
    /// </summary>
    public enum ELawAttackPattern
    {
        TauntStart = 144,
        IdleBreak1 = 145,
        IdleBreak2 = 146,
        IdleBreak3 = 147,
        IdleBreak4 = 148,
        IdleBreak5 = 149,
        IdleBreak6 = 150,
        ShootPatternDemoSytalio = 151,
        ComboCCMDemoSytalio = 152,
        SwipeSlashCCMDemoSytalio = 153,
        WideSlashCCMDemoSytalio = 154,
        SpecialPatternEasy1 = 155,
        SwipeSlashCCMPatternEasy1 = 156,

        ComboPatternEasy1 = 106,
        ShootPatternEasy1 = 107,
        ComboCCMPatternEasy1 = 109,
        WideSlashCCMPattern1 = 110,

        //CCM2
        ShootPattern2 = 111,
        ComboPattern2 = 112,
        SpecialPattern2 = 113,
        ComboCCMPattern2 = 114,
        SwipeSlashCCMPattern2 = 115,

        //CCM3
        ComboPattern3 = 116,
        ShootPattern3 = 117,
        WideSlashFrontPattern3 = 118,
        ComboCCMPattern3 = 119,
        WideSlashCCMPattern2 = 120,
        WideSlashCCMPattern3 = 121,
        SwipeSlashCCMPattern3 = 122,

        //CCM4
        ShootPattern4 = 123,
        ComboPattern4 = 124,
        WideSlashFrontPattern4 = 125,
        SpecialPattern4 = 126,
        ComboCCMPattern4 = 127,
        WideSlashCCMPattern5 = 128,
        SwipeSlashCCMPattern4 = 129,

        //CCM5
        ComboPattern5 = 130,
        ShootPattern5 = 131,
        SpecialPattern5 = 132,
        ComboCCMPattern5 = 133,
        SwipeSlashCCMPattern5 = 134,
        WideSlashCCMPattern4 = 135,

        //CCM6
        ComboCCMPattern6 = 136,
        ComboPattern6 = 137,
        ShootPattern6 = 138,
        WideSlashFrontPattern6 = 139,
        SpecialPattern6 = 140,
        SwipeSlashCCMPattern6 = 141,
        WideSlashCCMPattern6 = 142,

        /// <summary>
        /// Sits between the CCM6 block (136 to 142) and TauntStart (144), so all of 136 to 156 is
        /// taken by some name.
        /// </summary>
        TeleportBeginPhase = 143,

        //Final Fury
        FuryArena = 84,
        FuryCCM = 87,

        //Tutorial
        TutorialDefenseApproachA = 97,
        TutorialGunShootA = 98,
        TutorialComboPatternA = 100,
        TutorialReadyToParryB = 101,
        TutorialAngularWaveC = 102,
        TutorialSwipeSlashC = 103,
        TutorialDashShootB = 104,
        TutorialFury = 105,
    }
    /// <summary>
    /// GetOutOfCorner (6) is the only defense that
    /// GetAnOrderForDefensePatternsToGoAwayFromArenaEdge selects by name.
    /// </summary>
    public enum ELawDefensePattern
    {
        GetOutOfCorner = 6,
        DefenseTutorialBulletA = 22,
        DefenseTutorialSlashA = 23,
        DefenseTutorialBulletB = 24,
        DefenseBullet1 = 25,
        DefenseSlash1 = 26,
        DefenseChargedSlash1 = 27,
        DefenseChargedBullet1 = 28,
        DefenseBullet2 = 29,
        DefenseChargedBullet2 = 30,
        DefenseChargedSlash2 = 31,
        DefenseSlash2 = 32,
        DefenseBullet3 = 33,
        DefenseChargedBullet3 = 34,
        DefenseChargedSlash3 = 35,
        DefenseSlash3 = 36,
        DefenseBullet4 = 37,
        DefenseChargedBullet4 = 38,
        DefenseChargedSlash4 = 39,
        DefenseSlash4 = 40,
        DefenseBullet5 = 41,
        DefenseChargedBullet5 = 42,
        DefenseChargedSlash5 = 43,
        DefenseSlash5 = 44,
        DefenseChargingSlash5 = 45,
        DefenseChargedBullet6 = 46,
        DefenseChargedSlash6 = 47,
        DefenseBullet6 = 48,
        DefenseSlash6 = 49,
        DefenseTutorialSlashB = 50,
        ParryCounterAttack = 51,
        DefenseWakeUp1 = 52,
        DefenseWakeUp2 = 53,
        DefenseWakeUp3 = 54,
    }
    public enum ELawGapCloserPattern
    {
        BasicGapCloserForward = 2,
    
        /// <summary>
        /// No member has id 3, so the gap-closer ids run 2, 4, 5, 6.
        /// </summary>
        DashGapCloserForward = 4,
        DashGapCloserBackward = 5,
        GapCloserTeleport = 6,
    }
    public enum ELawIdlePattern
    {
        BasicIdle = 2,
        IdleCCM = 3,
        TauntGround1 = 4,
        IdleKeepDistance = 5,
        TutorialIdle = 6,
        IdleShort = 7,
        TauntTutorial = 8,
        TauntRandom1 = 9,
        TauntDeath = 10,
        IdleTutorialreadyToParryB = 11,
    }

    /// <summary>
    /// Returns a new LawPhase that takes only phaseType from here. None of this instance's other
    /// field values are carried over.
    /// </summary>
    public override BossPhase CreateLinkedBossPhase()
    {
        BossPhase returnValue = new LawPhase();
        returnValue.phaseType = EBossPhaseType.CloseCombatMode;
        return returnValue;
    }
    /// <summary>
    /// Each case builds an array as long as its enum's value count, then fills it in the order
    /// Enum.GetValues returns. That order is ascending by value, not declaration order.
    /// </summary>
    public override int[] GetPatternsIds(EPatternType patternType)
    {
        switch (patternType)
        {
            case EPatternType.Attack:
                int[] attacksIds = new int[Enum.GetValues(typeof(ELawAttackPattern)).Length];
                int nAOffset = 0;
                // With ascending order the attack array begins 84 (FuryArena), 87 (FuryCCM), 97
                // (TutorialDefenseApproachA) and ends with 156 (SwipeSlashCCMPatternEasy1).
                foreach (ELawAttackPattern patternId in Enum.GetValues(typeof(ELawAttackPattern)))
                {
                    attacksIds[nAOffset] = (int)patternId;
					nAOffset ++;
                }
                return attacksIds;
            case EPatternType.Defense:
                int[] defensesIds = new int[Enum.GetValues(typeof(ELawDefensePattern)).Length];
                int nDOffset = 0;
                foreach (ELawDefensePattern patternId in Enum.GetValues(typeof(ELawDefensePattern)))
                {
                    defensesIds[nDOffset] = (int)patternId;
					nDOffset ++;
                }
                return defensesIds;
            case EPatternType.Idle:
                int[] idleIds = new int[Enum.GetValues(typeof(ELawIdlePattern)).Length];
                int nIOffset = 0;
                foreach (ELawIdlePattern patternId in Enum.GetValues(typeof(ELawIdlePattern)))
                {
                    idleIds[nIOffset] = (int)patternId;
					nIOffset ++;
                }
                return idleIds;
            case EPatternType.GapCloser:
                int[] gapIds = new int[Enum.GetValues(typeof(ELawGapCloserPattern)).Length];
                int nGOffset = 0;
				foreach (ELawGapCloserPattern patternId in Enum.GetValues(typeof(ELawGapCloserPattern)))
                {
                    gapIds[nGOffset] = (int)patternId;
					nGOffset ++;
				}
                return gapIds;
        }
        // Any pattern type with no case above gets null, not an empty array.
        return null;
    }
    /// <summary>
    /// Casting an int to an enum accepts any value, and ToString on an undefined value returns its
    /// digits. Attack id 106 gives "ComboPatternEasy1", while attack id 108 gives "108".
    /// </summary>
    protected override string GetPatternNameInternal(EPatternType patternType, int id)
    {
        switch (patternType)
        {
            case EPatternType.Attack:
                return ((ELawAttackPattern)id).ToString();
            case EPatternType.Defense:
                return ((ELawDefensePattern)id).ToString();
            case EPatternType.GapCloser:
                return ((ELawGapCloserPattern)id).ToString();
            case EPatternType.Idle:
                return ((ELawIdlePattern)id).ToString();
        }
        // Reached only for a pattern type with no case above.
        return string.Empty;
    }
    /// <summary>
    /// Turns a behavior name back into its attack id, then asks GetWeightForPattern for the weight.
    /// "ShootPatternEasy1" becomes 107. Enum.Parse is case-sensitive and also takes numeric text,
    /// so "107" parses too.
    /// </summary>
    public override int GetAttackPatternWeight(string patternName)
    {
        try
        {
            ELawAttackPattern patternId = (ELawAttackPattern)Enum.Parse(typeof(ELawAttackPattern), patternName);
            return GetWeightForPattern(EPatternType.Attack, (int)patternId);
        }
        catch
        {
            Debug.LogWarning("Error while parsing " + patternName);
        }
        return -1;
    }
    
    /// <summary>
    /// Clears and refills the inherited outOfCornerPatternsList, so every call returns that same
    /// list instance holding only GetOutOfCorner. The lookup expects that behavior to be registered
    /// in the pawn's behaviorPatternsDict.
    /// </summary>
    public override List<AIBehaviorPattern> GetAnOrderForDefensePatternsToGoAwayFromArenaEdge()
    {
        outOfCornerPatternsList.Clear();
		List<AIBehaviorPattern> outOfCornerPatterns = outOfCornerPatternsList;
		outOfCornerPatterns.Add(pawnController.behaviorPatternsDict[GetPatternName(BossPhase.EPatternType.Defense, (int)ELawDefensePattern.GetOutOfCorner)]);
        return outOfCornerPatterns;
    }
    public override string GetPawnName()
    {
		return "Law";
    }
}
