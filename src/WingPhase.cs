/*
 * Describes the Wing boss to the shared BossPhase machinery through four nested enums whose
 * integer values are pattern ids. Ids are converted to names and back, so the pawn controller's
 * pattern dictionary can be indexed by the names these enums produce. When poles are enabled, the
 * attack order is taken from polePatterns and indexed by how many poles the NPCWingPawnController
 * reports as alive. OnNewPolesAmount lets the controller learn when a change in pole count
 * switches the attack chosen. Both pole methods cast pawnController to NPCWingPawnController, so
 * that cast throws InvalidCastException if the pawn is of another type.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

[System.Serializable]
public class WingPhase : BossPhase
{
    #region enums

    /// <summary>
    /// Ids are not in declaration order and leave gaps, e.g. ShootPattern1 is 7 while the rest lie
    /// between 73 and 113. Entries in polePatterns hold these numeric values, so renumbering a
    /// member changes which attack a pole count selects.
    /// </summary>
    public enum EWingAttackPattern
    {
        SpecialPatern1 = 73,
        SpecialPatern2 = 74,
        Pylon1 = 76,
        Pylon2 = 77,
        Pylon3 = 78,
        Pylon4 = 79,
        SpecialPattern4 = 81,
        ComboCCMPattern4 = 82,
        SwipeSlashPattern4 = 84,
        SpecialPattern5 = 85,
        SpecialPattern3 = 86,
        DivePattern1 = 87,
        Stance2Rainfall = 90,
        Stance2CCMRainfall = 91,
        SpecialPattern6 = 92,


        ShootPattern1 = 7,
        ShootPatternEasy1 = 113,
        ShootPattern6 = 94,
        ShootPattern4 = 97,
        IdleBreakPattern1 = 98,
        IdleBreakPattern2 = 99,
        ShootPattern2 = 100,
        DivePattern2 = 101,
        IdleBreakPattern3 = 102,
        ShootPattern3 = 103,
        DivePattern3 = 104,
        IdleBreakPattern4 = 105,
        ComboPattern4 = 106,
        ShootPattern5 = 107,


        IdleBreakPattern5 = 109,
        ComboCCMPattern5 = 110,
        SwipeSlashPattern5 = 111,
        ComboPattern5 = 112,
    }

    /// <summary>
    /// GetOutOfCorner is the id that GetAnOrderForDefensePatternsToGoAwayFromArenaEdge always looks
    /// up.
    /// </summary>
    public enum EWingDefensePattern
    {
        GuardDefense = 17,
        ParrySimple = 18,
        SimpleDashRL = 19,
        SimpleDashForward = 20,
        QuickDashRL = 21,
        QuickDashForward = 22,
        Stance1WingShield = 26,
        ParryCounterAtk = 27,
        GetOutOfCorner = 28,
        Stance2Defensedodge = 29,
        Stance1QuickDashChargedATK_VL = 30,
        DefenseSlash1 = 33,
        DefenseChargedSlash1 = 34,
        Stance2CCMDefenseSlash = 36,
        Void = 37,
        DefenseChargedBullet1 = 38,
        DefenseBullet4 = 39,
        DefenseChargedBullet4 = 40,
        DefenseChargedSlash4 = 41,
        DefenseSlash4 = 42,
        DefenseBullet5 = 51,
        DefenseChargedBullet5 = 52,
        DefenseChargedSlash5 = 53,
        DefenseSlash5 = 54,
        DefenseBullet1 = 55,
        DefenseBullet2 = 56,
        DefenseChargedBullet2 = 57,
        DefenseSlash2 = 58,
        DefenseChargedSlash2 = 59,
        DefenseBullet3 = 60,
        DefenseChargedBullet3 = 61,
        DefenseChargedSlash3 = 62,
        DefenseSlash3 = 63,
        DefenseWakeUp1 = 64,
        DefenseWakeUp2 = 65,
    }

    public enum EWingGapCloserPattern
    {
        //Stance 1
        Stance1GapCloserBasicForward = 2,
        Stance1GapCloserBackward = 3,

        //Stance 2
        Stance2GapForward = 4,
        Stance2GapBackward = 5,
        Stance2GapDash = 6,
    }

    public enum EWingIdlePattern
    {
        //Stance 1
        Stance1IdleBasic = 2,

        //Stance 2
        Stance2BasicIdle = 3,
        Stance3BasicIdle = 4,
        TauntDeath = 5,
        TauntGround = 6,
        Stance2CCMIdle = 7,
        Stance1TauntWelcome = 8,
    }

    #endregion

    #region serialized fields

    public bool usesPoles;
    /// <summary>
    /// Attack pattern ids indexed by live pole count, read by GetAnOrderForAttackPatterns and
    /// OnNewPolesAmount.
    /// </summary>
    public int[] polePatterns;

    #endregion

    /// <summary>
    /// Builds a separate WingPhase in close combat mode; usesPoles and polePatterns are not copied,
    /// so the new phase starts with poles off and a null polePatterns.
    /// </summary>
    public override BossPhase CreateLinkedBossPhase()
    {
        var newPhase = new WingPhase();
        newPhase.phaseType = EBossPhaseType.CloseCombatMode;
        return newPhase;
    }

    public override int[] GetPatternsIds(EPatternType patternType)
    {
        switch (patternType)
        {
            case EPatternType.Attack:
                // Enum.GetValues sorts by numeric value, so the attack array begins with 7
                // (ShootPattern1) even though that member is declared later.
                int[] attackArray = new int[System.Enum.GetValues(typeof(EWingAttackPattern)).Length];
                int i = 0;
                foreach (EWingAttackPattern pattern in System.Enum.GetValues(typeof(EWingAttackPattern)))
                {
                    attackArray[i] = (int)pattern;
                    i++;
                }

                return attackArray;
            case EPatternType.Defense:
                int[] defenseArray = new int[System.Enum.GetValues(typeof(EWingDefensePattern)).Length];
                int j = 0;
                foreach (EWingDefensePattern defensePattern in System.Enum.GetValues(typeof(EWingDefensePattern)))
                {
                    defenseArray[j] = (int)defensePattern;
                    j++;
                }

                return defenseArray;
            case EPatternType.GapCloser:
                int[] gapCloserArray = new int[System.Enum.GetValues(typeof(EWingGapCloserPattern)).Length];
                int k = 0;
                foreach (EWingGapCloserPattern gapCloserPattern in System.Enum.GetValues(typeof(EWingGapCloserPattern)))
                {
                    gapCloserArray[k] = (int)gapCloserPattern;
                    k++;
                }

                return gapCloserArray;
            case EPatternType.Idle:
                int[] idleArray = new int[System.Enum.GetValues(typeof(EWingIdlePattern)).Length];
                int l = 0;
                foreach (EWingIdlePattern idlePattern in System.Enum.GetValues(typeof(EWingIdlePattern)))
                {
                    idleArray[l] = (int)idlePattern;
                    l++;
                }

                return idleArray;
        }

        // Any category none of the cases handles yields null rather than an empty array.
        return null;
    }

    protected override string GetPatternNameInternal(EPatternType patternType, int id)
    {
        switch (patternType)
        {
            case EPatternType.Attack:
                // An id no member defines casts without error and ToString returns its digits,
                // which then match no dictionary key.
                return ((EWingAttackPattern)id).ToString();
            case EPatternType.Defense:
                return ((EWingDefensePattern)id).ToString();
            case EPatternType.GapCloser:
                return ((EWingGapCloserPattern)id).ToString();
            case EPatternType.Idle:
                return ((EWingIdlePattern)id).ToString();
        }

        return string.Empty;
    }

    public override int GetAttackPatternWeight(string patternName)
    {
        try
        {
            // Enum.Parse is case-sensitive; a null or unknown name throws and lands in the catch,
            // so -1 signals a failed lookup.
            var attackPattern = (EWingAttackPattern)System.Enum.Parse(typeof(EWingAttackPattern), patternName);
            return GetWeightForPattern(EPatternType.Attack, (int)attackPattern, EAttackType.Max);
        }
        catch
        {
            Debug.LogWarning("Error while parsing " + patternName);
            return -1;
        }
    }

    public override string GetPawnName()
    {
        return "Wing";
    }

    /// <summary>
    /// With poles enabled and at least one alive, the order holds one pattern: the entry of
    /// polePatterns at the live count, clamped to its last index. For example, with three entries
    /// and five live poles, index 2 is used. Otherwise the base class order is returned.
    /// </summary>
    public override List<AIBehaviorPattern> GetAnOrderForAttackPatterns()
    {
        // Queried before usesPoles is checked, so the cast to NPCWingPawnController happens on
        // every call.
        int livePoles = ((NPCWingPawnController)pawnController).GetLivePolesAmount();
        if (usesPoles && livePoles > 0)
        {
            // The shared attackPatternsList field is reused and returned, so a later call replaces
            // the contents of a list a caller may still hold.
            attackPatternsList.Clear();
            List<AIBehaviorPattern> ret = attackPatternsList;

            if (livePoles >= polePatterns.Length)
            {
                livePoles = polePatterns.Length - 1;
            }

            var patternToShow = GetPatternName(EPatternType.Attack, polePatterns[livePoles]);
            if (!pawnController.behaviorPatternsDict.ContainsKey(patternToShow))
            {
                // The returned list stays empty in this case, and nothing is added for the pole
                // count.
                Debug.LogError("Error: Wing's pattern for " + livePoles +
                               " live poles seems to be invalid, please check it in the phase.");
            }
            else
            {
                ret.Add(pawnController.behaviorPatternsDict[patternToShow]);
            }

            return ret;
        }

        return base.GetAnOrderForAttackPatterns();
    }

    public override List<AIBehaviorPattern> GetAnOrderForDefensePatternsToGoAwayFromArenaEdge()
    {
        // Like the attack order, this reuses and returns a shared list, here always holding just
        // the GetOutOfCorner pattern. The dictionary indexer throws KeyNotFoundException if no
        // pattern with that name is registered.
        outOfCornerPatternsList.Clear();
        List<AIBehaviorPattern> ret = outOfCornerPatternsList;

        ret.Add(pawnController.behaviorPatternsDict[GetPatternName(EPatternType.Defense,
            (int)EWingDefensePattern.GetOutOfCorner)]);

        return ret;
    }

    /// <summary>
    /// Notifies the controller only when the pattern for the new pole count differs from the one
    /// for a single extra pole, or when the count reaches zero. For example, with polePatterns {76,
    /// 77, 77, 78}, a count of 2 compares 77 with 78 and notifies, a count of 1 compares 77 with 77
    /// and does not, and a count of 3 fails the bound check.
    /// </summary>
    public void OnNewPolesAmount(int newPolesAmount)
    {
        // The upper bound keeps newPolesAmount + 1 inside the array for the comparison below.
        if (usesPoles && polePatterns != null && newPolesAmount < polePatterns.Length - 1)
        {
            if (polePatterns[newPolesAmount] != polePatterns[newPolesAmount + 1] || newPolesAmount==0)
            {
                ((NPCWingPawnController)pawnController).OnNewPolesAmount();
            }
        }
    }
}
