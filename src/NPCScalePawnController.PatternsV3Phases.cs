/*
 * Defines the Scale boss phase: its attack, defense, gap-closer and idle pattern ids with id, name
 * and weight conversion. It also holds the ordering rules that let a clone pawn take part in
 * synchronized patterns. For a clone, the attack and idle order methods can replace the base-class
 * order with a single pattern. For attacks that pattern is the clone's synchronizedPatternName,
 * and for idling it is the idle pattern stored in synchronizedPatternIdlePattern. Clean keeps that
 * stored idle id valid for a stance by falling back to the first idle pattern the pawn has that
 * fits the stance. The idle override therefore relies on Clean having run for the current stance.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ScalePhase : BossPhase
{
    /// <summary>
    /// Attack ids are sparse between 17 and 110, and GetPatternsIds returns them in ascending
    /// order.
    /// </summary>
    public enum EScaleAttackPattern
    {
        ComboPattern1 = 17,
        ShootPattern1 = 18,
        ShootPattern2 = 19,
        ComboCCMPattern1 = 20,
        SwipeSlashCCMPattern1 = 21,
        ComboPattern2 = 22,
        SwipeSlashCCMPattern2 = 23,
        ComboCCMPattern3 = 24,
        SwipeSlashCCMPattern3 = 26,
        ComboSwipePattern1 = 27,
        ComboCCMPattern2 = 28,
        ComboSwipePattern2 = 30,
        ComboSwipePattern3 = 31,
        ComboSwipePattern4 = 35,
        SwipeSlashCCMPattern4 = 36,
        ComboPattern4 = 37,
        GrabPattern3 = 38,
        SpecialPattern2 = 43,
        SpecialPattern1 = 44,
        CloneDiveShockwaveFury = 45,
        ComboCCMPattern4 = 49,
        SynchronizedClonePattern1 = 55,
        ComboCCMPattern5 = 56,
        SynchronizedClonePattern2 = 57,
        SynchronizedClonePattern3 = 58,
        SynchronizedClonePattern4 = 59,
        SpecialCCMPattern5 = 60,
        SwipeSlashCCMPattern5 = 62,
        SwipeSlashCCMPattern6 = 69,
        ComboCCMPattern6 = 70,
        ComboSwipePattern5 = 71,
        ComboSwipePattern6 = 72,
        Stance1FuryClonePattern1TrailShotSimple1 = 74,
        Stance1FuryClonePattern2SwimNorth1 = 75,
        CloneShockwavePattern1 = 76,
        Stance1FuryClonePattern4DashAttack1 = 78,
        ComboPattern3 = 79,
        ShootPattern3 = 80,
        SpecialPattern6 = 82,
        FuryPattern = 83,
        IdleBreakPattern1 = 84,
        IdleBreakPattern2 = 85,
        IdleBreakPattern3 = 86,
        IdleBreakPattern4 = 87,
        ShootPattern4 = 88,
        SpecialPattern4 = 89,
        CloneTrailStraightPattern1 = 91,
        CloneTrailBoomerangPattern1 = 94,
        ShootPattern5 = 95,
        ComboPattern5 = 96,
        IdleBreakPattern5 = 97,
        SpecialPattern5 = 98,
        CloneCircularShotPattern1 = 99,
        DiveAway = 100,
        ComboPattern6 = 101,
        ShootPatternEasy1 = 102,
        SpecialPatternEasy1 = 103,
        CloneTrailShotFury = 104,
        SpecialPattern3 = 105,
        ComboEasyPattern4 = 106,
        ShootEasyPattern4 = 107,
        SpecialEasyPattern4 = 108,
        ComboEasyCCMPattern4 = 109,
        ComboSwipeEasyPattern4 = 110,
    }

    /// <summary>
    /// Defense ids run from 10 to 44 with gaps. GetOutOfCorner (14) is the only one this class
    /// names directly.
    /// </summary>
    public enum EScaleDefensePattern
    {
        DefenseSlash1 = 10,
        DefenseBullet1 = 11,
        DefenseChargedBullet1 = 12,
        DefenseChargedSlash1 = 13,
        GetOutOfCorner = 14,
        DefenseBullet3 = 19,
        DefenseChargedBullet3 = 20,
        DefenseChargedSlash3 = 21,
        DefenseSlash3 = 22,
        DefenseBullet2 = 23,
        DefenseChargedBullet2 = 24,
        DefenseChargedSlash2 = 25,
        DefenseSlash2 = 26,
        DefenseBullet4 = 27,
        DefenseChargedBullet4 = 28,
        DefenseChargedSlash4 = 29,
        DefenseSlash4 = 30,
        DefenseBulletClone1 = 35,
        DefenseChargedBulletClone1 = 36,
        DefenseBullet5 = 38,
        DefenseChargedBullet5 = 39,
        DefenseChargedSlash5 = 40,
        DefenseSlash5 = 41,
        DefenseWakeUp1 = 42,
        DefenseWakeUp2 = 43,
        DefenseWakeUp3 = 44,
    }

    /// <summary>
    /// Gap-closer ids run from 2 to 7 without gaps.
    /// </summary>
    public enum EScaleGapCloserPattern
    {
        GapCloserForwardBasic = 2,
        GapCloserLeftBasic = 3,
        GapCloserRightBasic = 4,
        GapCloserBackwardBasic = 5,
        DiveGapCloser = 6,
        DiveFuryGapCloser = 7,
    }

    /// <summary>
    /// Idle ids start at 3. Clean's fallback scans them in ascending order, so IdleGround (3) is
    /// tried first, then CloneIdleStraightShot (7), and so on.
    /// </summary>
    public enum EScaleIdlePattern
    {
        IdleGround = 3,
        CloneIdleStraightShot = 7,
        CloneFuryIdle = 9,
        IdleArena = 10,
        BasicIdle = 11,
        TauntDeath = 12,
        TauntGround = 13,
        CloneIdleBoomerangShot = 14,
        CloneIdleShockwave = 15,
        CloneIdleCircularShot = 16,
        CCMIdle = 17,
        Stance1TauntWelcome = 18,
    }

    /// <summary>
    /// Holds the EScaleIdlePattern id a clone plays when the idle override below is active. -1
    /// means none is chosen, and Clean replaces the id when it is unset or unusable in the stance.
    /// </summary>
    public int synchronizedPatternIdlePattern = -1;

    /// <summary>
    /// Scale phases always report that minions may be spawned.
    /// </summary>
    public override bool CanSpawnMinions()
    {
        return true;
    }

    /// <summary>
    /// Returns a fresh ScalePhase tagged CloseCombatMode. Its synchronizedPatternIdlePattern starts
    /// again at -1 instead of copying this phase's choice.
    /// </summary>
    public override BossPhase CreateLinkedBossPhase()
    {
        BossPhase newBossPhase = new ScalePhase();
        newBossPhase.phaseType = EBossPhaseType.CloseCombatMode;

        return newBossPhase;
    }

    public override int[] GetPatternsIds(EPatternType patternType)
    {
        if (patternType == EPatternType.Attack)
        {
            // The array follows Enum.GetValues order, ascending by value, and Clean's first-match
            // fallback depends on that order.
            int[] attackPatternsIds = new int[Enum.GetValues(typeof(EScaleAttackPattern)).Length];
            int index = 0;
            foreach (EScaleAttackPattern val in Enum.GetValues(typeof(EScaleAttackPattern)))
            {
                attackPatternsIds[index] = (int)val;
                index++;
            }

            return attackPatternsIds;
        }
        else if (patternType == EPatternType.Defense)
        {
            int[] defensePatternsIds = new int[Enum.GetValues(typeof(EScaleDefensePattern)).Length];
            int index = 0;
            foreach (EScaleDefensePattern val in Enum.GetValues(typeof(EScaleDefensePattern)))
            {
                defensePatternsIds[index] = (int)val;
                index++;
            }

            return defensePatternsIds;
        }
        else if (patternType == EPatternType.GapCloser)
        {
            int[] gapCloserPatternsIds = new int[Enum.GetValues(typeof(EScaleGapCloserPattern)).Length];
            int index = 0;
            foreach (EScaleGapCloserPattern val in Enum.GetValues(typeof(EScaleGapCloserPattern)))
            {
                gapCloserPatternsIds[index] = (int)val;
                index++;
            }

            return gapCloserPatternsIds;
        }
        else if (patternType == EPatternType.Idle)
        {
            int[] idlePatternsIds = new int[Enum.GetValues(typeof(EScaleIdlePattern)).Length];
            int index = 0;
            foreach (EScaleIdlePattern val in Enum.GetValues(typeof(EScaleIdlePattern)))
            {
                idlePatternsIds[index] = (int)val;
                index++;
            }

            return idlePatternsIds;
        }
        else
        {
            // Any other pattern type returns null.
            return null;
        }
    }

    protected override string GetPatternNameInternal(EPatternType patternType, int id)
    {
        if (patternType == EPatternType.Attack)
        {
            // An id with no member formats as its digits. For example, the unset idle id -1 would
            // become "-1" in the idle branch.
            return ((EScaleAttackPattern)id).ToString();
        }
        else if (patternType == EPatternType.Defense)
        {
            return ((EScaleDefensePattern)id).ToString();
        }
        else if (patternType == EPatternType.GapCloser)
        {
            return ((EScaleGapCloserPattern)id).ToString();
        }
        else if (patternType == EPatternType.Idle)
        {
            return ((EScaleIdlePattern)id).ToString();
        }

        return string.Empty;
    }

    public override int GetAttackPatternWeight(string patternName)
    {
        try
        {
            // Enum.Parse throws for null, empty, unknown or differently cased names, which the
            // catch below reports as -1.
            EScaleAttackPattern attackPattern = (EScaleAttackPattern)Enum.Parse(typeof(EScaleAttackPattern), patternName);

            return GetWeightForPattern(EPatternType.Attack, (int)attackPattern);
        }
        catch
        {
            // The same warning and -1 also cover exceptions raised by GetWeightForPattern.
            UnityEngine.Debug.LogWarning("Error while parsing " + patternName);
            return -1;
        }
    }

    public override List<AIBehaviorPattern> GetAnOrderForAttackPatterns()
    {
        // Only non-main pawns are treated as clones. The cast below throws InvalidCastException if
        // a non-main pawn is some other controller type.
        if (!pawnController.IsMainEnemy())
        {
            NPCScaleClonePawnController npcScaleClonePawnController = (NPCScaleClonePawnController)pawnController;
            // While the clone waits for a synchronized pattern, the whole order is that one
            // pattern, found by synchronizedPatternName. The base order is skipped entirely.
            if (npcScaleClonePawnController.waitingForSynchronizedPattern)
            {
                // attackPatternsList belongs to the base class and is reused, so clearing it also
                // empties any list an earlier call returned.
                attackPatternsList.Clear();
                List<AIBehaviorPattern> listToReturn = attackPatternsList;

                listToReturn.Add(pawnController.behaviorPatternsDict[npcScaleClonePawnController.synchronizedPatternName]);

                return listToReturn;
            }
        }

        return base.GetAnOrderForAttackPatterns();
    }

    public override List<AIBehaviorPattern> GetAnOrderForIdlePatterns()
    {
        // Unlike the attack order, this tests the runtime type with is. A pawn that is not a clone
        // never reaches the cast and always gets the base order.
        if (pawnController is NPCScaleClonePawnController)
        {
            NPCScaleClonePawnController npcScaleClonePawnController = (NPCScaleClonePawnController)pawnController;
            if (npcScaleClonePawnController.playSynchronizedPatternIdlePattern)
            {
                idlePatternsList.Clear();
                List<AIBehaviorPattern> listToReturn = idlePatternsList;

                // Uses this phase's synchronizedPatternIdlePattern, not a value on the clone. The
                // indexer throws if that name is missing from behaviorPatternsDict, which Clean
                // checks ahead of time.
                listToReturn.Add(pawnController.behaviorPatternsDict[GetPatternName(EPatternType.Idle, synchronizedPatternIdlePattern)]);

                return listToReturn;
            }
        }

        return base.GetAnOrderForIdlePatterns();
    }

    public override List<AIBehaviorPattern> GetAnOrderForDefensePatternsToGoAwayFromArenaEdge()
    {
        // Every stance gets the same single GetOutOfCorner pattern, placed in the shared
        // outOfCornerPatternsList.
        outOfCornerPatternsList.Clear();
        List<AIBehaviorPattern> listToReturn = outOfCornerPatternsList;

        listToReturn.Add(pawnController.behaviorPatternsDict[GetPatternName(EPatternType.Defense, (int)EScaleDefensePattern.GetOutOfCorner)]);

        return listToReturn;
    }

    public override string GetPawnName()
    {
        return "Scale";
    }

    /// <summary>
    /// Runs the base clean-up first, then makes sure synchronizedPatternIdlePattern names an idle
    /// pattern that the given controller has and that can be used in this stance. The
    /// pawnController parameter hides the inherited field of the same name, so these checks use the
    /// controller that was passed in.
    /// </summary>
    public override void Clean(AIPawnController pawnController, int stance)
    {
        base.Clean(pawnController, stance);

        // A stored id is kept only if its name is in behaviorPatternsDict and
        // CanBeUsedInStance(stance) is true; otherwise it is reset to -1 so the scan below runs.
        // The || short-circuits, so the indexer is reached only when the key exists.
        if (synchronizedPatternIdlePattern >= 0)
        {
            string idlePatternName = GetPatternName(EPatternType.Idle, synchronizedPatternIdlePattern);
            if (!pawnController.behaviorPatternsDict.ContainsKey(idlePatternName) || !pawnController.behaviorPatternsDict[idlePatternName].CanBeUsedInStance(stance))
            {
                synchronizedPatternIdlePattern = -1;
            }
        }

        // Scans idle ids in ascending order and takes the first usable one. For example, if
        // IdleGround (3) is missing and CloneIdleStraightShot (7) is usable, 7 is stored. The
        // warning is logged every time this fallback picks an id.
        if (synchronizedPatternIdlePattern < 0)
        {
            int[] idlePatternsIds = GetPatternsIds(EPatternType.Idle);
            for (int i = 0; i < idlePatternsIds.Length; i++)
            {
                string patternName = GetPatternName(EPatternType.Idle, idlePatternsIds[i]);
                if (pawnController.behaviorPatternsDict.ContainsKey(patternName) && pawnController.behaviorPatternsDict[patternName].CanBeUsedInStance(stance))
                {
                    UnityEngine.Debug.LogWarning("Put default idle pattern as Scale synchronized pattern idle pattern.");
                    synchronizedPatternIdlePattern = idlePatternsIds[i];
                    break;
                }
            }

            // If no idle pattern fits the stance, the id stays -1 and an error names the stance.
            if (synchronizedPatternIdlePattern < 0)
            {
                UnityEngine.Debug.LogError("Please add at least one idle pattern in stance " + stance + " before using this stance in game.");
            }
        }
    }
}
