/*
 * Defines the pattern catalogue for the mothership drone's boss phase. Four enums give the integer
 * ids of its attack, defense, gap-closer and idle patterns, and the overrides expose them to the
 * BossPhase base. GetPatternsIds turns an enum into an id array, and GetPatternNameInternal turns
 * an id back into a member name. GetAttackPatternWeight goes the other way, from a name to an id
 * and then to the weight the base class returns. Renaming or renumbering a member changes the name
 * or id these methods hand out.
 */
using System;

[Serializable]
public class MothershipDronePhase : BossPhase
{
    /// <summary>
    /// Attack ids start at 2 and skip 6. These values are the ids GetPatternsIds hands out, so
    /// changing one changes the id a pattern is known by.
    /// </summary>
    public enum EMothershipDroneAttackPattern
    {
        DroneLaser120LR = 2,
        DroneLaser60RL = 3,
        DroneShootAim = 4,
        DroneShootCluster = 5,
        DroneLaserBackAndForth120LR = 7,
        DroneLaserBackAndForth120RL = 8,
        DroneComboB = 9,
        DroneLaserStraight = 10,
        DroneShoot120LR = 11,
        DroneShoot120RL = 12,
        DroneLaserBackAndForth60LR = 13,
        DroneLaserBackAndForth60RL = 14,
        DroneShootFrenzy = 15,
        DroneShootRifle = 16,
        DroneLaser60LR = 17,
        DroneLaser120RL = 18,
        DroneShootAngularWave = 19,
        DroneShootBoomerang = 20,
        DroneShootSpread = 21,
        DroneShootShockWave = 22,
        DroneShootChain = 23,
        DroneShootCone = 24,
        DroneLaserBackAndForth120SlowLR = 25,
        DroneLaserBackAndForth120SlowRL = 26,
    }

    /// <summary>
    /// This enum is empty, so GetPatternsIds(Defense) returns a zero-length array, not null. Any id
    /// asked of GetPatternNameInternal for Defense comes back as its digits.
    /// </summary>
    public enum EMothershipDroneDefensePattern
    {
    }

    public enum EMothershipDroneGapCloserPattern
    {
        GapCloserForward = 2,
    }

    public enum EMothershipDroneIdlePattern
    {
        BasicIdle = 2,
    }

    /// <summary>
    /// Returns a new drone phase rather than a copy of this one. Only phaseType is set, so every
    /// other field is whatever a fresh instance starts with.
    /// </summary>
    public override BossPhase CreateLinkedBossPhase()
    {
        BossPhase newBossPhase = new MothershipDronePhase();
        newBossPhase.phaseType = EBossPhaseType.CloseCombatMode;

        return newBossPhase;
    }

    public override int[] GetPatternsIds(EPatternType patternType)
    {
        if (patternType == EPatternType.Attack)
        {
            // Enum.GetValues returns members sorted by numeric value, so the array is in ascending
            // id order. For example, attack gives 2, 3, 4, 5, 7, 8 and so on up to 26.
            int[] attackPatternsIds = new int[Enum.GetValues(typeof(EMothershipDroneAttackPattern)).Length];
            int index = 0;
            foreach (EMothershipDroneAttackPattern val in Enum.GetValues(typeof(EMothershipDroneAttackPattern)))
            {
                attackPatternsIds[index] = (int)val;
                index++;
            }

            return attackPatternsIds;
        }
        else if (patternType == EPatternType.Defense)
        {
            int[] defensePatternsIds = new int[Enum.GetValues(typeof(EMothershipDroneDefensePattern)).Length];
            int index = 0;
            foreach (EMothershipDroneDefensePattern val in Enum.GetValues(typeof(EMothershipDroneDefensePattern)))
            {
                defensePatternsIds[index] = (int)val;
                index++;
            }

            return defensePatternsIds;
        }
        else if (patternType == EPatternType.GapCloser)
        {
            int[] gapCloserPatternsIds = new int[Enum.GetValues(typeof(EMothershipDroneGapCloserPattern)).Length];
            int index = 0;
            foreach (EMothershipDroneGapCloserPattern val in Enum.GetValues(typeof(EMothershipDroneGapCloserPattern)))
            {
                gapCloserPatternsIds[index] = (int)val;
                index++;
            }

            return gapCloserPatternsIds;
        }
        else if (patternType == EPatternType.Idle)
        {
            int[] idlePatternsIds = new int[Enum.GetValues(typeof(EMothershipDroneIdlePattern)).Length];
            int index = 0;
            foreach (EMothershipDroneIdlePattern val in Enum.GetValues(typeof(EMothershipDroneIdlePattern)))
            {
                idlePatternsIds[index] = (int)val;
                index++;
            }

            return idlePatternsIds;
        }
        else
        {
            // Any pattern type other than the four above yields null, so a caller indexing the
            // result has to check for it.
            return null;
        }
    }

    protected override string GetPatternNameInternal(EPatternType patternType, int id)
    {
        if (patternType == BossPhase.EPatternType.Attack)
        {
            // Casting an id that no member has does not fail, and ToString then gives the number
            // as text. For example, attack id 6 gives "6".
            return ((EMothershipDroneAttackPattern)id).ToString();
        }
        else if (patternType == BossPhase.EPatternType.Defense)
        {
            return ((EMothershipDroneDefensePattern)id).ToString();
        }
        else if (patternType == BossPhase.EPatternType.GapCloser)
        {
            return ((EMothershipDroneGapCloserPattern)id).ToString();
        }
        else if (patternType == BossPhase.EPatternType.Idle)
        {
            return ((EMothershipDroneIdlePattern)id).ToString();
        }

        // Unknown pattern types give an empty string rather than null.
        return string.Empty;
    }

    public override int GetAttackPatternWeight(string patternName)
    {
        try
        {
            // Enum.Parse is case-sensitive here and throws for null, empty or unknown names. It
            // also accepts a numeric string such as "6", even when no member has that value.
            EMothershipDroneAttackPattern attackPattern = (EMothershipDroneAttackPattern)Enum.Parse(typeof(EMothershipDroneAttackPattern), patternName);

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
        return "MothershipDrone";
    }
}
