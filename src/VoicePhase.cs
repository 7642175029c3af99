/*
 * Describes the Voice boss to the shared BossPhase machinery by mapping each pattern category to a
 * nested enum whose integer values are the pattern ids. GetPatternsIds turns an enum into an id
 * array and GetPatternNameInternal turns an id back into its enum name. GetAttackPatternWeight
 * parses a name back to an id and asks the base class for its weight. The attack and defense enums
 * have no members, so only idle and gap-closer patterns yield any ids.
 */
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

[System.Serializable]
public partial class VoicePhase : BossPhase
{
    #region enums

    /// <summary>
    /// Values start at 2 and are stored and looked up as plain ints, so renumbering a member
    /// changes which pattern an existing id resolves to.
    /// </summary>
    public enum EVoiceIdlePattern
    {
        IdleLevitate = 2,
        IdleTalkMicro = 3,
        IdleBasic = 4,
        IdleSitOnWall = 5,
        EventNemFlyBackToGround = 6,
        IdleSquat = 7,
        EventNemPrison = 8,
        EventNemLookPrison = 9,
        IdleACcrouch = 10,
        IdleBackToWall = 11,
        IdleHanging = 12,
        IdlelegSpread = 13,
        IdleSitOnRock = 14,
        IdleSitOnHighBlock = 15,
        IdleSitOnStairs = 16,
        IdleSitScalePillar = 17,
        IdleElbowToWall = 18,
        IdleHighLevitate_01 = 19,
        IdleHighLevitate_02 = 20,
        IdleHighLevitate_03 = 21,
        IdleLookBehind = 22,
        IdleLookStraightBasic = 23,
        IdleLookStraightBoat = 24,
        IdleOnTreeScale = 25,
        IdleSearch = 26,
        IdleSitNormal = 27,
        IdleSitOnBlockCrossingLegs = 28,
        IdleObservThinking = 29,
        IdleUpsideDownLegSpread = 30,
    }

    public enum EVoiceGapCloserPattern
    {
        GapCloserBasic = 2,
    }

    /// <summary>
    /// Empty, so GetPatternsIds returns a zero-length array for attacks, and GetPatternNameInternal
    /// prints any attack id as its digits, e.g. id 5 gives "5".
    /// </summary>
    public enum EVoiceAttackPattern { }

    public enum EVoiceDefensePattern { }

    #endregion

    #region serialized fields

    public bool hideAndSeek;
    /// <summary>
    /// These initial values also apply to phases built by CreateLinkedBossPhase, since that method
    /// constructs a fresh instance and copies nothing from this one.
    /// </summary>
    public float damagesBeforeFleeing = 7f;
    public float distanceBeforeFleeing = 40f;

    #endregion

    /// <summary>
    /// The new phase is a separate VoicePhase forced into close combat mode; the hideAndSeek and
    /// fleeing settings keep their defaults rather than this phase's values.
    /// </summary>
    public override BossPhase CreateLinkedBossPhase()
    {
        var newPhase = new VoicePhase();
        newPhase.phaseType = EBossPhaseType.CloseCombatMode;
        return newPhase;
    }

    public override int[] GetPatternsIds(EPatternType patternType)
    {
        switch (patternType)
        {
            case EPatternType.Attack:
                // Enum.GetValues returns members sorted by numeric value, not by declaration
                // order, and the array is sized from the same call so every slot is filled.
                int[] attackArray = new int[System.Enum.GetValues(typeof(EVoiceAttackPattern)).Length];
                int i = 0;
                foreach (EVoiceAttackPattern pattern in System.Enum.GetValues(typeof(EVoiceAttackPattern)))
                {
                    attackArray[i] = (int)pattern;
                    i++;
                }

                return attackArray;
            case EPatternType.Defense:
                int[] defenseArray = new int[System.Enum.GetValues(typeof(EVoiceDefensePattern)).Length];
                int j = 0;
                foreach (EVoiceDefensePattern defensePattern in System.Enum.GetValues(typeof(EVoiceDefensePattern)))
                {
                    defenseArray[j] = (int)defensePattern;
                    j++;
                }

                return defenseArray;
            case EPatternType.GapCloser:
                int[] gapCloserArray = new int[System.Enum.GetValues(typeof(EVoiceGapCloserPattern)).Length];
                int k = 0;
                foreach (EVoiceGapCloserPattern gapCloserPattern in System.Enum.GetValues(
                             typeof(EVoiceGapCloserPattern)))
                {
                    gapCloserArray[k] = (int)gapCloserPattern;
                    k++;
                }

                return gapCloserArray;
            case EPatternType.Idle:
                int[] idleArray = new int[System.Enum.GetValues(typeof(EVoiceIdlePattern)).Length];
                int l = 0;
                foreach (EVoiceIdlePattern idlePattern in System.Enum.GetValues(typeof(EVoiceIdlePattern)))
                {
                    idleArray[l] = (int)idlePattern;
                    l++;
                }

                return idleArray;
        }

        // Reached only for a category none of the cases handles; callers get null here, not an
        // empty array.
        return null;
    }

    /// <summary>
    /// Casting an id that no member defines does not throw; ToString then yields the number itself,
    /// e.g. idle id 1 gives "1".
    /// </summary>
    protected override string GetPatternNameInternal(EPatternType patternType, int id)
    {
        switch (patternType)
        {
            case EPatternType.Attack:
                return ((EVoiceAttackPattern)id).ToString();
            case EPatternType.Defense:
                return ((EVoiceDefensePattern)id).ToString();
            case EPatternType.GapCloser:
                return ((EVoiceGapCloserPattern)id).ToString();
            case EPatternType.Idle:
                return ((EVoiceIdlePattern)id).ToString();
        }

        return string.Empty;
    }

    public override int GetAttackPatternWeight(string patternName)
    {
        try
        {
            // Enum.Parse is case-sensitive here, and a null or unknown name throws and is caught
            // below. A numeric string such as "5" parses even though no member has that value.
            var attackPattern = (EVoiceAttackPattern)System.Enum.Parse(typeof(EVoiceAttackPattern), patternName);
            return GetWeightForPattern(EPatternType.Attack, (int)attackPattern, EAttackType.Max);
        }
        catch
        {
            // A -1 weight marks a failed lookup, keeping it apart from any weight the base class
            // returns.
            Debug.LogWarning("Error while parsing " + patternName);
            return -1;
        }
    }

    public override string GetPawnName()
    {
        return "Voice";
    }
}
