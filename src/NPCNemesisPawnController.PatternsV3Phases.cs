/*
 * Defines the Nemesis boss phase: enums of attack, defense, gap-closer and idle pattern ids, and
 * converters between ids, names and attack weights. It also builds the defense orders used to
 * leave a breakable layer or an arena edge. The escape methods read the pawn controller's
 * currentStance, turn enum ids into names with GetPatternName, and look those names up in the
 * controller's behaviorPatternsDict. Every pattern they ask for must therefore be registered under
 * exactly that name. Both escape methods clear and refill a list owned by the base class and
 * return it, so each call replaces what the previous call returned.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class NemesisPhase : BossPhase
{
    /// <summary>
    /// Ids are sparse, from 4 to 169, and act as keys rather than positions. GetPatternsIds returns
    /// them in ascending numeric order whatever order they are declared in.
    /// </summary>
    public enum ENemesisAttackPattern
    {
        Stance1FlagstoneAttack = 4,
        Stance1CyberBaitAttack = 25,
        Stance3GrabJumpPattern5 = 53,
        Stance3GrabRush = 54,
        Stance2FlagstoneAttack = 74,
        Stance2CyberBaitAttack = 75,
        Stance3CyberBaitAttack = 76,
        Stance3FlagstoneAttack = 77,
        LaserPattern1 = 117,
        ComboCCMPattern1 = 119,
        LaserCCMPattern1 = 120,
        ShootSpecialPattern2 = 121,
        ShootPattern2 = 122,
        ComboCCMPattern2 = 123,
        LaserCCMPattern2 = 124,
        LaserPattern2 = 125,
        LaserPattern3 = 126,
        ComboPattern3 = 127,
        ShootSpecialPattern3 = 128,
        ShootPattern3 = 129,
        ComboCCMPattern3 = 130,
        ComboPattern4 = 132,
        LaserPattern4 = 133,
        ShootPattern4 = 134,
        ShootSpecialPattern4 = 135,
        SpecialPatern4 = 136,
        LaserCCMPattern3 = 137,
        ComboCCMPattern4 = 138,
        LaserCCMPattern4 = 139,
        SwipeSlashPattern4 = 140,
        ComboPattern5 = 141,
        LaserPattern5 = 142,
        ShootPattern5 = 143,
        ShootSpecialPattern5 = 144,
        ComboCCMPattern5 = 145,
        LaserCCMPattern5 = 146,
        Fury1 = 147,
        Fury2 = 148,
        ComboPattern6 = 150,
        LaserPattern6 = 151,
        LaserCCMPattern6 = 152,
        ComboCCMPattern6 = 153,
        SpecialPatern5 = 155,
        IdleBreak1 = 156,
        SwipeSlashPattern3 = 157,
        IdleBreak2 = 158,
        SwipeSlashPattern2 = 159,
        IdleBreak3 = 160,
        SpecialPatern3 = 161,
        IdleBreak4 = 162,
        IdleBreak5 = 163,
        FuryCCM = 164,
        IdleBreak6 = 165,
        BackDashBeginPhase = 166,
        Stance3IdleDash = 167,
        FuryEasy = 168,
        FuryeasyCCM = 169,
    }

    /// <summary>
    /// Defense ids run from 5 to 68. Values 53 and 54 also appear in the attack enum, so an id only
    /// means something together with its pattern type. The six quick-dash members (60 to 65) and
    /// GetOutOfCorner (35) are the ones the escape methods below pick.
    /// </summary>
    public enum ENemesisDefensePattern
    {
        Stance2BasicRepelDefense = 5,
        Stance3BasicRepelDefense = 6,
        GuardDefense = 17,
        Stance1BasicRepelDefense = 31,
        GetOutOfCorner = 35,
        DefenseSlash1 = 36,
        DefenseChargedSlash1 = 37,
        DefenseBullet1 = 38,
        DefenseChargedBullet1 = 39,
        DefenseBullet2 = 40,
        DefenseSlash2 = 41,
        DefenseChargedSlash2 = 42,
        DefenseChargedBullet2 = 43,
        DefenseBullet3 = 44,
        DefenseChargedBullet3 = 45,
        DefenseChargedSlash3 = 46,
        DefenseSlash3 = 47,
        DefenseBullet4 = 48,
        DefenseChargedBullet4 = 49,
        DefenseChargedSlash4 = 50,
        DefenseSlash4 = 51,
        DefenseBullet5 = 52,
        DefenseChargedBullet5 = 53,
        DefenseChargedSlash5 = 54,
        DefenseSlash5 = 55,
        DefenseBullet6 = 56,
        DefenseChargedBullet6 = 57,
        DefenseChargedSlash6 = 58,
        DefenseSlash6 = 59,
        Stance1DashQuickBack = 60,
        Stance2DashQuickBack = 61,
        Stance3DashQuickBack = 62,
        Stance1DashQuickRorL = 63,
        Stance2DashQuickLorR = 64,
        Stance3DashQuickRorL = 65,
        DefenseWakeUp1 = 66,
        DefenseWakeUp2 = 67,
        DefenseWakeUp3 = 68,
    }

    /// <summary>
    /// Gap-closer ids run from 2 to 13 without gaps.
    /// </summary>
    public enum ENemesisGapCloserPattern
    {
        GapCloserStance1BasicRoll = 2,
        GapCloserStance1HideAndSeekFlee = 3,
        GapCloserStance1HideAndSeekShow = 4,
        GapCloserStance2BasicRoll = 5,
        GapCloserStance3BasicRoll = 6,
        GapCloserStance1BackwardRoll = 7,
        GapCloserStance2BackwardRoll = 8,
        GapCloserStance3BackwardRoll = 9,
        GapCloserStance2HideAndSeekFlee = 10,
        GapCloserStance2HideAndSeekShow = 11,
        GapCloserStance3HideAndSeekFlee = 12,
        GapCloserStance3HideAndSeekShow = 13,
    }

    /// <summary>
    /// Idle ids also run from 2 to 13, the same range as the gap-closer ids. This is why every
    /// lookup takes the pattern type as well as the id.
    /// </summary>
    public enum ENemesisIdlePattern
    {
        Stance1IdleAltIdle = 2,
        Stance1IdleBasicIdle = 3,
        TauntGround1 = 4,
        Stance3IdleBasicIdle = 5,
        Stance2IdleBasicIdle = 6,
        Stance2IdleMock = 7,
        Stance3IdleMock = 8,
        TauntRandom1 = 9,
        TauntDeath = 10,
        Stance1IdleCCMIdle = 11,
        Stance2IdleCCMIdle = 12,
        Stance3IdleCCMIdle = 13,
    }

    /// <summary>
    /// These are public fields of a serializable class, with defaults false, 7 and 40.
    /// </summary>
    public bool hideAndSeek = false;
    public float damagesBeforeFleeing = 7;
    public float distanceBeforeFleeing = 40f;

    /// <summary>
    /// Builds a fresh NemesisPhase tagged CloseCombatMode. Nothing is copied from this phase, so
    /// hideAndSeek and both fleeing thresholds go back to their defaults.
    /// </summary>
    public override BossPhase CreateLinkedBossPhase()
    {
        BossPhase newBossPhase = new NemesisPhase();
        newBossPhase.phaseType = EBossPhaseType.CloseCombatMode;

        return newBossPhase;
    }

    public override int[] GetPatternsIds(EPatternType patternType)
    {
        if (patternType == EPatternType.Attack)
        {
            // Sizes the array from the member count first, then fills it in Enum.GetValues order,
            // which is ascending by value. For example, the gap-closer branch yields 2 through 13.
            int[] attackPatternsIds = new int[Enum.GetValues(typeof(ENemesisAttackPattern)).Length];
            int index = 0;
            foreach (ENemesisAttackPattern val in Enum.GetValues(typeof(ENemesisAttackPattern)))
            {
                attackPatternsIds[index] = (int)val;
                index++;
            }

            return attackPatternsIds;
        }
        else if (patternType == EPatternType.Defense)
        {
            int[] defensePatternsIds = new int[Enum.GetValues(typeof(ENemesisDefensePattern)).Length];
            int index = 0;
            foreach (ENemesisDefensePattern val in Enum.GetValues(typeof(ENemesisDefensePattern)))
            {
                defensePatternsIds[index] = (int)val;
                index++;
            }

            return defensePatternsIds;
        }
        else if (patternType == EPatternType.GapCloser)
        {
            int[] gapCloserPatternsIds = new int[Enum.GetValues(typeof(ENemesisGapCloserPattern)).Length];
            int index = 0;
            foreach (ENemesisGapCloserPattern val in Enum.GetValues(typeof(ENemesisGapCloserPattern)))
            {
                gapCloserPatternsIds[index] = (int)val;
                index++;
            }

            return gapCloserPatternsIds;
        }
        else if (patternType == EPatternType.Idle)
        {
            int[] idlePatternsIds = new int[Enum.GetValues(typeof(ENemesisIdlePattern)).Length];
            int index = 0;
            foreach (ENemesisIdlePattern val in Enum.GetValues(typeof(ENemesisIdlePattern)))
            {
                idlePatternsIds[index] = (int)val;
                index++;
            }

            return idlePatternsIds;
        }
        else
        {
            // Any other pattern type gives null instead of an empty array.
            return null;
        }
    }

    protected override string GetPatternNameInternal(EPatternType patternType, int id)
    {
        if (patternType == EPatternType.Attack)
        {
            // An id with no member here does not throw. For example, 5 taken as an attack id
            // becomes the text "5", which will match no pattern name.
            return ((ENemesisAttackPattern)id).ToString();
        }
        else if (patternType == EPatternType.Defense)
        {
            return ((ENemesisDefensePattern)id).ToString();
        }
        else if (patternType == EPatternType.GapCloser)
        {
            return ((ENemesisGapCloserPattern)id).ToString();
        }
        else if (patternType == EPatternType.Idle)
        {
            return ((ENemesisIdlePattern)id).ToString();
        }

        // Pattern types outside the four listed give an empty string.
        return string.Empty;
    }

    public override int GetAttackPatternWeight(string patternName)
    {
        try
        {
            // Enum.Parse matches member names exactly and throws on anything else. The exception
            // is numeric text such as "5", which parses to that value even without a member.
            ENemesisAttackPattern attackPattern = (ENemesisAttackPattern)Enum.Parse(typeof(ENemesisAttackPattern), patternName);

            return GetWeightForPattern(EPatternType.Attack, (int)attackPattern);
        }
        catch
        {
            UnityEngine.Debug.LogWarning("Error while parsing " + patternName);
            return -1;
        }
    }

    public override List<AIBehaviorPattern> GetAnOrderForDefensePatternsToGoOutOfBreakableLayer()
    {
        // Clears and refills the base class's outOfBreakablePatternsList. The returned reference
        // is the same list each time, and its contents change on the next call.
        outOfBreakablePatternsList.Clear();
        List<AIBehaviorPattern> listToReturn = outOfBreakablePatternsList;

        // Each known stance queues its backward quick dash first and its sideways quick dash
        // second. A stance other than 1, 2 or 3 falls through and returns an empty list.
        switch (pawnController.currentStance)
        {
            case 1:
                // The dictionary indexer throws KeyNotFoundException if nothing is registered
                // under the name GetPatternName returns. Both dash patterns of every stance in use
                // must therefore be loaded.
                listToReturn.Add(pawnController.behaviorPatternsDict[GetPatternName(EPatternType.Defense, (int)ENemesisDefensePattern.Stance1DashQuickBack)]);
                listToReturn.Add(pawnController.behaviorPatternsDict[GetPatternName(EPatternType.Defense, (int)ENemesisDefensePattern.Stance1DashQuickRorL)]);
                break;
            case 2:
                listToReturn.Add(pawnController.behaviorPatternsDict[GetPatternName(EPatternType.Defense, (int)ENemesisDefensePattern.Stance2DashQuickBack)]);
                listToReturn.Add(pawnController.behaviorPatternsDict[GetPatternName(EPatternType.Defense, (int)ENemesisDefensePattern.Stance2DashQuickLorR)]);
                break;
            case 3:
                listToReturn.Add(pawnController.behaviorPatternsDict[GetPatternName(EPatternType.Defense, (int)ENemesisDefensePattern.Stance3DashQuickBack)]);
                listToReturn.Add(pawnController.behaviorPatternsDict[GetPatternName(EPatternType.Defense, (int)ENemesisDefensePattern.Stance3DashQuickRorL)]);
                break;
        }

        return listToReturn;
    }

    public override List<AIBehaviorPattern> GetAnOrderForDefensePatternsToGoAwayFromArenaEdge()
    {
        // Follows the same shared-list rule as above, this time with outOfCornerPatternsList.
        outOfCornerPatternsList.Clear();
        List<AIBehaviorPattern> listToReturn = outOfCornerPatternsList;
        // Stances 1, 2 and 3 all queue the single GetOutOfCorner pattern (id 35). Any other stance
        // value returns the list empty.
        switch (pawnController.currentStance)
        {
            case 1:
                listToReturn.Add(pawnController.behaviorPatternsDict[GetPatternName(EPatternType.Defense, (int)ENemesisDefensePattern.GetOutOfCorner)]);
                break;
            case 2:
                listToReturn.Add(pawnController.behaviorPatternsDict[GetPatternName(EPatternType.Defense, (int)ENemesisDefensePattern.GetOutOfCorner)]);
                break;
            case 3:
                listToReturn.Add(pawnController.behaviorPatternsDict[GetPatternName(EPatternType.Defense, (int)ENemesisDefensePattern.GetOutOfCorner)]);
                break;
        }

        return listToReturn;
    }

    public override string GetPawnName()
    {
        return "Nemesis";
    }
}
