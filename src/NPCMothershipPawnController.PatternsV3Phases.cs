/*
 * Lists the mothership boss phase's pattern ids by type and converts between ids, member names and
 * attack weights. The conversion goes through the same enum-to-array, id-to-name and
 * name-to-weight steps as the other boss phase classes. Beyond that catalogue, it carries two
 * public tuning fields and allows attacks only while the controller's shield holds.
 */
using System;

[Serializable]
public class MothershipPhase : BossPhase
{
    /// <summary>
    /// Attack ids run from 2 to 25, with gaps at 5, 12, 17 and 18. GetPatternsIds returns them in
    /// that ascending order.
    /// </summary>
    public enum EMothershipAttackPattern
    {
        PlaceholderAttack = 2,
        ShootPattern1 = 3,
        TestPattern = 4,
        SpecialPattern1 = 6,
        IdleBreak = 7,
        SpecialPattern2 = 8,
        SpecialPattern3 = 9,
        ShootPattern3 = 10,
        SpecialPattern4 = 11,
        ShootPattern5 = 13,
        ShootPattern2 = 14,
        ShootPattern4 = 15,
        Fury1 = 16,
        FuryOptim1 = 19,
        FuryOptim2 = 20,
        FuryOptim3 = 21,
        FuryOptim4 = 22,
        FuryEasy1 = 23,
        FuryTest = 24,
        ShootPatternEasy1 = 25,
    }

    public enum EMothershipDefensePattern
    {
        PlaceholderDefense = 2,
    }

    /// <summary>
    /// There are no gap-closer patterns, so GetPatternsIds(GapCloser) gives an empty array and any
    /// gap-closer id formats as its digits.
    /// </summary>
    public enum EMothershipGapCloserPattern
    {
    }

    public enum EMothershipIdlePattern
    {
        IdleBasic = 2,
        DroneCircleCLuster = 3,
        DeathTaunt = 4,
    }

    /// <summary>
    /// These are public fields of a serializable class, with defaults false and 30. A phase built
    /// by CreateLinkedBossPhase starts from these defaults, not from this instance's values.
    /// </summary>
    public bool proposeMCToSurrender = false;
    public float noDamageIntervalToSurrender = 30;

    public override BossPhase CreateLinkedBossPhase()
    {
        BossPhase newBossPhase = new MothershipPhase();
        newBossPhase.phaseType = EBossPhaseType.CloseCombatMode;

        return newBossPhase;
    }

    public override int[] GetPatternsIds(EPatternType patternType)
    {
        if (patternType == EPatternType.Attack)
        {
            // The array has one slot per enum member and is filled in ascending numeric order,
            // because Enum.GetValues sorts by value.
            int[] attackPatternsIds = new int[Enum.GetValues(typeof(EMothershipAttackPattern)).Length];
            int index = 0;
            foreach (EMothershipAttackPattern val in Enum.GetValues(typeof(EMothershipAttackPattern)))
            {
                attackPatternsIds[index] = (int)val;
                index++;
            }

            return attackPatternsIds;
        }
        else if (patternType == EPatternType.Defense)
        {
            int[] defensePatternsIds = new int[Enum.GetValues(typeof(EMothershipDefensePattern)).Length];
            int index = 0;
            foreach (EMothershipDefensePattern val in Enum.GetValues(typeof(EMothershipDefensePattern)))
            {
                defensePatternsIds[index] = (int)val;
                index++;
            }

            return defensePatternsIds;
        }
        else if (patternType == EPatternType.GapCloser)
        {
            int[] gapCloserPatternsIds = new int[Enum.GetValues(typeof(EMothershipGapCloserPattern)).Length];
            int index = 0;
            foreach (EMothershipGapCloserPattern val in Enum.GetValues(typeof(EMothershipGapCloserPattern)))
            {
                gapCloserPatternsIds[index] = (int)val;
                index++;
            }

            return gapCloserPatternsIds;
        }
        else if (patternType == EPatternType.Idle)
        {
            int[] idlePatternsIds = new int[Enum.GetValues(typeof(EMothershipIdlePattern)).Length];
            int index = 0;
            foreach (EMothershipIdlePattern val in Enum.GetValues(typeof(EMothershipIdlePattern)))
            {
                idlePatternsIds[index] = (int)val;
                index++;
            }

            return idlePatternsIds;
        }
        else
        {
            // Pattern types outside these four return null instead of an empty array.
            return null;
        }
    }

    protected override string GetPatternNameInternal(EPatternType patternType, int id)
    {
        if (patternType == EPatternType.Attack)
        {
            // An id with no member formats as its digits. For example, 5 gives "5", since 5 is not
            // an attack member.
            return ((EMothershipAttackPattern)id).ToString();
        }
        else if (patternType == EPatternType.Defense)
        {
            return ((EMothershipDefensePattern)id).ToString();
        }
        else if (patternType == EPatternType.GapCloser)
        {
            return ((EMothershipGapCloserPattern)id).ToString();
        }
        else if (patternType == EPatternType.Idle)
        {
            return ((EMothershipIdlePattern)id).ToString();
        }

        return string.Empty;
    }

    public override int GetAttackPatternWeight(string patternName)
    {
        try
        {
            // Throws for null, empty or unknown names, and the catch below turns that into a
            // warning and -1. Numeric text parses even when no member matches.
            EMothershipAttackPattern attackPattern = (EMothershipAttackPattern)Enum.Parse(typeof(EMothershipAttackPattern), patternName);

            return GetWeightForPattern(EPatternType.Attack, (int)attackPattern);
        }
        catch
        {
            UnityEngine.Debug.LogWarning("Error while parsing " + patternName);
            return -1;
        }
    }

    public override string GetPawnName()
    {
        return "Mothership";
    }

    /// <summary>
    /// Attacks are allowed only while the pawn controller's shieldHp is above zero. A shield at 0
    /// or below blocks every attack pattern for this phase.
    /// </summary>
    public override bool CanAttack()
    {
        return pawnController.shieldHp > 0;
    }
}
