/*
 * Defines the Maze boss phase: four id enums (attack, defense, gap closer, idle) that the
 * BossPhase base reads through GetPatternsIds and GetPatternNameInternal, plus settings for a
 * hide-and-seek mode. Pattern choice is steered by the NPCMazePawnController's
 * currentHideAndSeekState. Running, fleeing or sniping forces a single special defense, and
 * waiting in a lockable area forces a fixed defense and idle and blocks attacks. Clean must run
 * before those overrides need their ids: for a Normal phase it checks each configured id against
 * the pawn's behaviors for the stance, replacing it with the first usable one when it is missing
 * or unusable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MazePhase : BossPhase
{
    /// <summary>
    /// Ids are explicit. Enum.GetValues sorts them ascending, so Stance1SnipeAimAtLoop (2) comes
    /// first in GetPatternsIds. That makes it the first fallback candidate for hiddenSnipePattern
    /// in Clean.
    /// </summary>
    public enum EMazeAttackPattern
    {
        Stance1SnipeAimAtLoop = 2,
        Stance1ArmFreeMoveSimpleShot = 3,
		Stance1ArmSwipeLR = 5,
		Stance1ArmSwipeRL = 6,
		Stance1RaiseWallsTrap = 7,
		Stance1SnipeGunShotCharged = 9,
		Stance1SnipeCrouchShot = 10,
		Stance1SnipeShoot1 = 11,
		Stance1SnipeStandingShot = 12,
		Stance1SnipeTauntSupport = 13,
		Stance1SnipeTauntUp = 14,
		Stance1SummonRobots = 15,
		Stance2ArmAimAtLoop = 16,
		Stance2ArmFreeMoveSimple = 17,
		Stance2ArmGunShotCharged = 18,
		Stance2ArmGunShotSimple = 19,
		Stance2ArmSwipeLR = 22,
		Stance2ArmSwipeRL = 23,
		Stance2RaiseWallsTrap = 25,
		Stance2SummonRobots = 26,
		Stance2CCMComboC = 29,
		Stance2CCMSwipeShop160 = 30,
		Stance2CCMSwipeShot60 = 31,
		Stance1RaiseWallsDeadEnd = 33,
		Stance2RaiseWallsCover = 35,
		Stance2RaiseWallsDeadEnd = 36,
		RaiseWallsFleePattern = 37,

        CrouchShot1 = 38,
        ComboPattern1 = 39,
        ClusterShot1 = 40,
        Stance13ShotArena1 = 43,

        Stance1SnipeShootFrenzy = 44,
        SpecialPattern1 = 45,
        Stance1360ShootOut = 46,
        Stance1ShootInOut360 = 47,
		ShootPattern1 = 48,

        Stance2LaserInOut = 49,
		Stance2RifleShot1 = 51,
		Stance2ClusterShot2 = 52,
		Stance23ShotsCCM1 = 53,
		Stance2SwipeCCM1 = 54,

		Stance1Combo2AM = 55,
		Stance13ShotArena2 = 56,
		Stance2Combo1AM = 57,
		Stance2Combo2AM = 58,
		Stance2CCMComboB2 = 59,
		Stance23ShotsCCM2 = 60,
		Stance2SwipeCCM2 = 61,
		SpecialPattern4 = 62,
		Stance2CCMComboB1 = 63,
		Stance2BigShokWave1 = 64,
		Stance2LD1 = 65,
		FleeShockwavePattern = 66,
		RaiseWallInerTrapPattern = 67,
		Stance2MazeDisappear2 = 68,
		DeadEndShockLaserPattern = 69,
		Stance2LD6 = 70,
		Stance2LD5 = 71,
		SpecialPattern6 = 72,
		Stance2combo3AM = 73,
		Stance2MazeFade = 74,
		Stance2MazeLD1 = 75,
		Stance2MazeLD2 = 76,
        Stance2CCMFury = 77,
        Stance2CCMComboB3 = 78,

		Stance2PatternLD01 = 79,
		Stance2PatternLD03 = 80,
		Stance2PatternLD05 = 81,
        IdleBreakPattern1 = 82,

        ShootPattern2 = 83,
        ComboPattern2 = 84,
        SpecialPattern2 = 85,
        IdleBreakPattern2 = 86,
        IdleBreakPattern3 = 87,
        ComboPattern3 = 88,
        ShootPattern3 = 89,
        SpecialPattern3 = 90,
        ComboPattern4 = 91,
        ShootPattern4 = 92,
        IdleBreakPattern4 = 93,
        ComboCCMPattern4 = 94,
        SpecialCCMPattern5 = 95,
        ComboPattern5 = 96,
        IdleBreakPattern5 = 97,
        SpecialPattern5 = 98,
        ComboCCMPattern5 = 99,
        ComboCCMPattern6 = 100,

        FadeBetweenPhase = 101,

        SpecialPatternEasy6 = 102,
        SpecialNerfedPattern6 = 103,
    }
    /// <summary>
    /// Defense ids start at 2. Stance1Guard (2) is the first fallback that Clean tries for the
    /// special and lockable-area defenses.
    /// </summary>
    public enum EMazeDefensePattern
	{
		Stance1Guard = 2,
		DashForward = 3,
		DashBackward = 5,
		Stance1RaiseWallsCover = 6,
		Stance1RaiseWallsFlee = 7,
        DefenseSlash1 = 8,
        DefenseChargedSlash1 = 9,
        DefenseChargedBullet1 = 10,
        DefenseBullet1 = 11,
        DefenseRelocate = 12,
		/// <summary>
		/// Has no explicit value, so it follows DefenseRelocate and gets 13.
		/// </summary>
		HideNSeekDefense,

		Stance2DefenseBulletArena1 = 18,
		Stance2DefenseChargedBulletArena1 = 19,
		Stance2DefenseChargedSlashArena1 = 20,
		Stance2DefenseSlashArena1 = 21,
		Stance2DefenseChargingBullet1 = 22,
		GetOutOfCorner = 23,
		Stance2DefenseBulletArena2 = 24,
		Stance2DefenseChargedBulletArena2 = 25,
		Stance2DefenseChargedSlashArena2 = 26,
		Stance2FLeeWallDefense1 = 27,
		Stance2CoverWallDefense1 = 28,

        DefenseSlash2 = 29,
        DefenseSlash3 = 30,
        DefenseChargedSlash2 = 31,
        DefenseChargedSlash3 = 32,
        DefenseChargedBullet2 = 33,
        DefenseChargedBullet3 = 34,
        DefenseChargedSlash4 = 35,
        DefenseSlash4 = 36,
        /// <summary>
        /// No member has id 37, so DefenseChargedBullet4 jumps from 36 to 38.
        /// </summary>
        DefenseChargedBullet4 = 38,
        DefenseBullet3 = 39,
        DefenseBullet4 = 40,
        DefenseBullet2 = 41,
        DefenseBullet5 = 42,
        DefenseChargedBullet5 = 43,
        DefenseChargedSlash5 = 44,
        DefenseSlash5 = 45,
        DashRorL = 46,
        DefenseWakeUp1 = 47,
        DefenseWakeUp2 = 48,
    }
    public enum EMazeGapCloserPattern
    {
		GapCloserBasicForward = 2,
		GapCloserBasicBackward = 3,
		GapCloserCamoBackward = 4,
		GapCloserCamoForward = 5,
		DashCloserForward = 6,
		FadeCloser = 7,
        FadeAny = 8,
    }
    /// <summary>
    /// Ids after Stance1StaticIdle are implicit: TauntGround 6, Stance1HidingIdle 7, TauntDeath 8,
    /// TauntHiddenDeath 9, CCMIdle 10.
    /// </summary>
    public enum EMazeIdlePattern
	{
		Stance1BasicIdle = 2,
		Stance1SnipeTauntLeg = 3,
		Stance2ArmTaunt = 4,
		Stance1StaticIdle = 5,
		TauntGround,
		Stance1HidingIdle,
		TauntDeath,
		TauntHiddenDeath,
		CCMIdle,
    }

    public float camoLevel = 0;
    public float camoHitDuration = 2f;
    /// <summary>
    /// When true, Clean logs a warning each time it substitutes a default pattern and an error when
    /// none fits. When false, it makes the same substitutions without logging.
    /// </summary>
    public bool hideAndSeek = false;
	public bool endHideAndSeekInLockedArea = false;
	public bool lockInCenterArea = false;
	public List<int> lockedWithRobotsSwarm = null;
	/// <summary>
	/// Defense id used while the pawn is RunningToLockableArea, Flee or Snipe. -1 means unset, and
	/// Clean replaces it with the first usable defense.
	/// </summary>
	public int hideAndSeekSpecialDefenseId = -1;
	public float shieldPercentThresholdForArenaFight = 0.5f;

	public float waitingInLockableAreaMaxDuration = 5f;
    /// <summary>
    /// Idle id forced while the pawn is WaitingInLockableArea. It is validated and defaulted in
    /// Clean like the other ids.
    /// </summary>
    public int waitingInLockableAreaIdlePatternId = -1;
	/// <summary>
	/// Defense id forced while WaitingInLockableArea. -1 means unset until Clean picks one.
	/// </summary>
	public int waitingInLockableAreaDefensePatternId = -1;
	public float beginningLockedWithRobotsMaxDuration = 50f;
	public float firstHideDuration = 10f;
	public float hiddenMinDuration = 10f;
	public float hiddenMaxDuration = 15f;
	/// <summary>
	/// Attack id that Clean validates or defaults to the first usable attack for the stance.
	/// </summary>
	public int hiddenSnipePattern = -1;
	public float snipeDistance = 15f;
	public float snipeCoverInterruptDelay = 0.5f;
	/// <summary>
	/// Idle id returned by GetMCArenaDeathIdlePattern while Hidden, HiddenMock or Flee.
	/// </summary>
	public int hiddenMazeMcArenaDeathIdlePattern = -1;

    /// <summary>
    /// The new close combat phase starts from field defaults, so its hide-and-seek ids are -1 and
    /// hideAndSeek is false. Clean only resolves those ids for Normal phases.
    /// </summary>
    public override BossPhase CreateLinkedBossPhase()
    {
        BossPhase returnValue = new MazePhase();
        returnValue.phaseType = EBossPhaseType.CloseCombatMode;
        return returnValue;
    }
    /// <summary>
    /// Each case sizes the array to its enum's value count and fills it in ascending value order.
    /// For idle this gives 2, 3, 4, 5, 6, 7, 8, 9, 10. Unhandled pattern types return null.
    /// </summary>
    public override int[] GetPatternsIds(EPatternType patternType)
    {
        switch (patternType)
        {
            case EPatternType.Attack:
                int[] attacksIds = new int[Enum.GetValues(typeof(EMazeAttackPattern)).Length];
                int nAOffset = 0;
                foreach (EMazeAttackPattern patternId in Enum.GetValues(typeof(EMazeAttackPattern)))
                {
                    attacksIds[nAOffset] = (int)patternId;
					nAOffset ++;
                }
                return attacksIds;
            case EPatternType.Defense:
                int[] defensesIds = new int[Enum.GetValues(typeof(EMazeDefensePattern)).Length];
                int nDOffset = 0;
                foreach (EMazeDefensePattern patternId in Enum.GetValues(typeof(EMazeDefensePattern)))
                {
                    defensesIds[nDOffset] = (int)patternId;
					nDOffset ++;
                }
                return defensesIds;
            case EPatternType.GapCloser:
                int[] gapIds = new int[Enum.GetValues(typeof(EMazeGapCloserPattern)).Length];
                int nGOffset = 0;
				foreach (EMazeGapCloserPattern patternId in Enum.GetValues(typeof(EMazeGapCloserPattern)))
                {
                    gapIds[nGOffset] = (int)patternId;
					nGOffset ++;
				}
                return gapIds;
            case EPatternType.Idle:
                int[] idleIds = new int[Enum.GetValues(typeof(EMazeIdlePattern)).Length];
                int nIOffset = 0;
                foreach (EMazeIdlePattern patternId in Enum.GetValues(typeof(EMazeIdlePattern)))
                {
                    idleIds[nIOffset] = (int)patternId;
					nIOffset ++;
                }
                return idleIds;
        }
        return null;
    }
    /// <summary>
    /// Any int id casts to the enum. An undefined id such as defense 37 yields "37", not a member
    /// name.
    /// </summary>
    protected override string GetPatternNameInternal(EPatternType patternType, int id)
    {
        switch (patternType)
        {
            case EPatternType.Attack:
                return ((EMazeAttackPattern)id).ToString();
            case EPatternType.Defense:
                return ((EMazeDefensePattern)id).ToString();
            case EPatternType.GapCloser:
                return ((EMazeGapCloserPattern)id).ToString();
            case EPatternType.Idle:
                return ((EMazeIdlePattern)id).ToString();
        }
        return string.Empty;
    }
    /// <summary>
    /// Parses a case-sensitive name, or numeric text, into an attack id and returns
    /// GetWeightForPattern's result. "ComboPattern1" gives 39.
    /// </summary>
    public override int GetAttackPatternWeight(string patternName)
    {
        try
        {
			EMazeAttackPattern patternId = (EMazeAttackPattern)Enum.Parse(typeof(EMazeAttackPattern), patternName);
			return GetWeightForPattern(EPatternType.Attack, (int)patternId);
        }
        catch
        {
			Debug.LogWarning("Error while parsing " + patternName);
        }
        return -1;
    }
    
    /// <summary>
    /// Overrides the defense order only while the hide-and-seek state forces a fixed reaction. In
    /// every other state the base ordering is used.
    /// </summary>
    public override List<AIBehaviorPattern> GetAnOrderForDefensePatterns(EAttackType attackType)
	{
		// The per-attack-type lists are created on first use, so the list lookups below always
		// find a dictionary.
		if (defensePatternsListsDict == null)
		{
			InitDefensePatternsDict();
		}
		// The cast assumes this phase runs on a Maze pawn. Any other controller type throws
		// InvalidCastException here.
		NPCMazePawnController mazePawnController = (NPCMazePawnController)pawnController;
		if (mazePawnController.currentHideAndSeekState == NPCMazePawnController.EMazeHideAndSeekState.RunningToLockableArea
			|| mazePawnController.currentHideAndSeekState == NPCMazePawnController.EMazeHideAndSeekState.Flee
			|| mazePawnController.currentHideAndSeekState == NPCMazePawnController.EMazeHideAndSeekState.Snipe)
		{
			// Reuses and clears the list stored for this attack type, so a list returned earlier
			// for the same type is overwritten by this call.
			List<AIBehaviorPattern> defensePatternList = defensePatternsListsDict[(int)attackType];
			defensePatternList.Clear();
			List<AIBehaviorPattern> defensePatterns = defensePatternList;
			// The special defense goes first, followed by the two do-nothing fallbacks. This
			// relies on Clean having set hideAndSeekSpecialDefenseId to a registered behavior.
			defensePatterns.Add(pawnController.behaviorPatternsDict[GetPatternName(BossPhase.EPatternType.Defense, hideAndSeekSpecialDefenseId)]);
			defensePatterns.Add(doingNothingWhileAttackingPattern);
			defensePatterns.Add(doingNothingWhileOtherPattern);
			return defensePatterns;
		}
		else if (mazePawnController.currentHideAndSeekState == NPCMazePawnController.EMazeHideAndSeekState.WaitingInLockableArea)
		{
			List<AIBehaviorPattern> defensePatternList = defensePatternsListsDict[(int)attackType];
			defensePatternList.Clear();
			List<AIBehaviorPattern> defensePatterns = defensePatternList;
			defensePatterns.Add(pawnController.behaviorPatternsDict[GetPatternName(BossPhase.EPatternType.Defense, (int)waitingInLockableAreaDefensePatternId)]);
			defensePatterns.Add(doingNothingWhileAttackingPattern);
			defensePatterns.Add(doingNothingWhileOtherPattern);
			return defensePatterns;
		}
		return base.GetAnOrderForDefensePatterns(attackType);
	}
    /// <summary>
    /// While WaitingInLockableArea, returns the shared idlePatternsList holding only the configured
    /// idle. Otherwise the base ordering applies.
    /// </summary>
    public override List<AIBehaviorPattern> GetAnOrderForIdlePatterns()
    {
		NPCMazePawnController mazePawnController = (NPCMazePawnController)pawnController;
		if (mazePawnController.currentHideAndSeekState == NPCMazePawnController.EMazeHideAndSeekState.WaitingInLockableArea)
		{
			idlePatternsList.Clear();
			List<AIBehaviorPattern> idlePatterns = idlePatternsList;
			idlePatterns.Add(pawnController.behaviorPatternsDict[GetPatternName(BossPhase.EPatternType.Idle, waitingInLockableAreaIdlePatternId)]);
			return idlePatterns;
		}
		return base.GetAnOrderForIdlePatterns();
    }
    /// <summary>
    /// Swaps in the hidden-Maze death idle while the pawn is Hidden, HiddenMock or Flee, and defers
    /// to the base in every other state.
    /// </summary>
    public override AIBehaviorPattern GetMCArenaDeathIdlePattern()
    {
		NPCMazePawnController mazePawnController = (NPCMazePawnController)pawnController;
		if ((mazePawnController.currentHideAndSeekState == NPCMazePawnController.EMazeHideAndSeekState.Hidden)
			|| mazePawnController.currentHideAndSeekState == NPCMazePawnController.EMazeHideAndSeekState.HiddenMock
			|| mazePawnController.currentHideAndSeekState == NPCMazePawnController.EMazeHideAndSeekState.Flee)
		{
            return pawnController.behaviorPatternsDict[GetPatternName(BossPhase.EPatternType.Idle, hiddenMazeMcArenaDeathIdlePattern)];
		}
        return base.GetMCArenaDeathIdlePattern();
    }

    /// <summary>
    /// Refills the inherited outOfCornerPatternsList with only GetOutOfCorner (23) and returns that
    /// same list instance on every call.
    /// </summary>
    public override List<AIBehaviorPattern> GetAnOrderForDefensePatternsToGoAwayFromArenaEdge()
    {
        outOfCornerPatternsList.Clear();
		List<AIBehaviorPattern> outOfCornerPatterns = outOfCornerPatternsList;
        outOfCornerPatterns.Add(pawnController.behaviorPatternsDict[GetPatternName(EPatternType.Defense, (int)EMazeDefensePattern.GetOutOfCorner)]);
        return outOfCornerPatterns;
    }
    /// <summary>
    /// Attacking is blocked only while WaitingInLockableArea. Short-circuit evaluation means
    /// base.CanAttack is not called in that state.
    /// </summary>
    public override bool CanAttack()
    {
		NPCMazePawnController mazePawnController = (NPCMazePawnController)pawnController;
		return mazePawnController.currentHideAndSeekState != NPCMazePawnController.EMazeHideAndSeekState.WaitingInLockableArea
			&& base.CanAttack();
    }
    public override string GetPawnName()
    {
        return "Maze";
    }
    /// <summary>
    /// Runs the base cleanup first. For Normal phases it then resolves each hide-and-seek id in the
    /// same way: an id whose behavior is missing or unusable in this stance is reset to -1, and a
    /// -1 is replaced by the first usable id in ascending enum order.
    /// </summary>
    public override void Clean(AIPawnController pawnController, int stance)
    {
        base.Clean(pawnController, stance);
        if (phaseType == EBossPhaseType.Normal)
        {
			// Checks that a configured id still names a behavior usable in this stance, so an
			// invalid id falls back to a default below instead of being kept.
			if (hideAndSeekSpecialDefenseId >= 0)
			{
                string defenceBehavior = GetPatternName(BossPhase.EPatternType.Defense, hideAndSeekSpecialDefenseId);
				if (!pawnController.behaviorPatternsDict.ContainsKey(defenceBehavior) || !pawnController.behaviorPatternsDict[defenceBehavior].CanBeUsedInStance(stance))
				{
					hideAndSeekSpecialDefenseId = -1;
				}
			}
			// Example: with hideAndSeekSpecialDefenseId at -1 and only DashForward (3) usable,
			// Stance1Guard (2) is skipped and 3 is stored.
			if (hideAndSeekSpecialDefenseId < 0)
			{
				int[] patternsIds = GetPatternsIds(BossPhase.EPatternType.Defense);
				for (int i = 0; i < patternsIds.Length; i++)
				{
					string defenceBehavior = GetPatternName(BossPhase.EPatternType.Defense, patternsIds[i]);
					if (pawnController.behaviorPatternsDict.ContainsKey(defenceBehavior) && pawnController.behaviorPatternsDict[defenceBehavior].CanBeUsedInStance(stance))
					{
						if (hideAndSeek)
						{
							Debug.LogWarning("Put default defense pattern as Maze special hide and seek defense.");
						}
						hideAndSeekSpecialDefenseId = patternsIds[i];
						break;
					}
				}
				// If no defense fits, the id stays -1. The error is logged only in hide-and-seek
				// mode.
				if (hideAndSeekSpecialDefenseId < 0 && hideAndSeek)
				{
					Debug.LogError("Please add at least one defense pattern in stance " + stance + " before using this stance in game with hide and seek mode.");
				}
			}

			// Same validate-then-default steps, applied to the lockable-area defense.
			if (waitingInLockableAreaDefensePatternId >= 0)
			{
                string defenceBehavior = GetPatternName(BossPhase.EPatternType.Defense, waitingInLockableAreaDefensePatternId);
				if (!pawnController.behaviorPatternsDict.ContainsKey(defenceBehavior) || !pawnController.behaviorPatternsDict[defenceBehavior].CanBeUsedInStance(stance))
				{
					waitingInLockableAreaDefensePatternId = -1;
				}
			}
			if (waitingInLockableAreaDefensePatternId < 0)
			{
				int[] patternsIds = GetPatternsIds(BossPhase.EPatternType.Defense);
				for (int i = 0; i < patternsIds.Length; i++)
				{
					string defenceBehavior = GetPatternName(BossPhase.EPatternType.Defense, patternsIds[i]);
					if (pawnController.behaviorPatternsDict.ContainsKey(defenceBehavior) && pawnController.behaviorPatternsDict[defenceBehavior].CanBeUsedInStance(stance))
					{
						if (hideAndSeek)
						{
							Debug.LogWarning("Put default defense pattern as Maze special waiting in lockable area defense.");
						}
						waitingInLockableAreaDefensePatternId = patternsIds[i];
						break;
					}
				}
				if (waitingInLockableAreaDefensePatternId < 0 && hideAndSeek)
				{
					Debug.LogError("Please add at least one defense pattern in stance " + stance + " before using this stance in game with hide and seek mode.");
				}
			}

			// Same steps for the lockable-area idle. The idle id array built after this is reused
			// for the death idle further down.
			if (waitingInLockableAreaIdlePatternId >= 0)
            {
                string behaviorName = GetPatternName(BossPhase.EPatternType.Idle, waitingInLockableAreaIdlePatternId);
                if (!pawnController.behaviorPatternsDict.ContainsKey(behaviorName)
                        || !pawnController.behaviorPatternsDict[behaviorName].CanBeUsedInStance(stance))
                {
                    waitingInLockableAreaIdlePatternId = -1;
                }
            }
            int[] idleIds = GetPatternsIds(BossPhase.EPatternType.Idle);
            if (waitingInLockableAreaIdlePatternId < 0)
            {
                for (int i = 0; i < idleIds.Length; i++)
                {
                    string behaviorName = GetPatternName(BossPhase.EPatternType.Idle, idleIds[i]);
                    if (pawnController.behaviorPatternsDict.ContainsKey(behaviorName)
                        && pawnController.behaviorPatternsDict[behaviorName].CanBeUsedInStance(stance))
                    {
						if (hideAndSeek)
						{
							Debug.LogWarning("Put default attack pattern as Maze hidden sniping pattern.");
						}
                        waitingInLockableAreaIdlePatternId = idleIds[i];
                        break;
                    }
                }
                if (waitingInLockableAreaIdlePatternId < 0 && hideAndSeek)
                {
                    Debug.LogError("Please add at least one idle pattern in stance " + stance + " before using this stance in game with hide and seek mode.");
                }
            }

            // Same steps for hiddenSnipePattern, but searching attack ids instead of defense or
            // idle ids.
            if (hiddenSnipePattern >= 0)
            {
                string behaviorName = GetPatternName(BossPhase.EPatternType.Attack, hiddenSnipePattern);
                if (!pawnController.behaviorPatternsDict.ContainsKey(behaviorName)
                        || !pawnController.behaviorPatternsDict[behaviorName].CanBeUsedInStance(stance))
                {
                    hiddenSnipePattern = -1;
                }
            }
            if (hiddenSnipePattern < 0)
            {
                int[] attackIds = GetPatternsIds(BossPhase.EPatternType.Attack);
                for (int i = 0; i < attackIds.Length; i++)
                {
                    string behaviorName = GetPatternName(BossPhase.EPatternType.Attack, attackIds[i]);
                    if (pawnController.behaviorPatternsDict.ContainsKey(behaviorName)
                        && pawnController.behaviorPatternsDict[behaviorName].CanBeUsedInStance(stance))
                    {
						if (hideAndSeek)
						{
							Debug.LogWarning("Put default attack pattern as Maze hidden sniping pattern.");
						}
                        hiddenSnipePattern = attackIds[i];
                        break;
                    }
                }
                if (hiddenSnipePattern < 0 && hideAndSeek)
                {
                    Debug.LogError("Please add at least one attack pattern in stance " + stance + " before using this stance in game with hide and seek mode.");
                }
            }

            if (phaseType != EBossPhaseType.CloseCombatMode)
            {
                // The death idle follows the same steps, but its warning and error are logged
                // whether or not hideAndSeek is set.
                if (hiddenMazeMcArenaDeathIdlePattern >= 0)
                {
                    string behaviorName = GetPatternName(BossPhase.EPatternType.Idle, hiddenMazeMcArenaDeathIdlePattern);
                    if (!pawnController.behaviorPatternsDict.ContainsKey(behaviorName)
                            || !pawnController.behaviorPatternsDict[behaviorName].CanBeUsedInStance(stance))
                    {
                        hiddenMazeMcArenaDeathIdlePattern = -1;
                    }
                }
                if (hiddenMazeMcArenaDeathIdlePattern < 0)
                {
                    for (int i = 0; i < idleIds.Length; i++)
                    {
                        string behaviorName = GetPatternName(BossPhase.EPatternType.Idle, idleIds[i]);
                        if (pawnController.behaviorPatternsDict.ContainsKey(behaviorName)
                            && pawnController.behaviorPatternsDict[behaviorName].CanBeUsedInStance(stance))
                        {
                            Debug.LogWarning("Put default idle pattern as hidden Maze MC arena death idle pattern.");
                            hiddenMazeMcArenaDeathIdlePattern = idleIds[i];
                            break;
                        }
                    }
                    if (hiddenMazeMcArenaDeathIdlePattern < 0)
                    {
                        Debug.LogError("Please add at least one idle pattern in stance " + stance + " before using this stance in game.");
                    }
                }
            }
        }
    }
    /// <summary>
    /// Returns true unconditionally, so this phase allows minion spawning in every state.
    /// </summary>
    public override bool CanSpawnMinions()
    {
        return true;
    }
}
