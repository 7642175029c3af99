/*
 * Defines the Father boss's attack, defense, gap-closer and idle pattern ids as enums, and
 * converts between ids, names and attack weights for the shared BossPhase machinery.
 * GetPatternsIds lists every id of a type. GetPatternNameInternal turns an id back into its member
 * name, and those names index the pawn controller's behaviorPatternsDict. Escaping the arena edge
 * always uses the single GetOutOfCorner defense. The linked close-combat phase is a new
 * FatherPhase with default settings.
 */
using DarkTonic.MasterAudio;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FatherPhase : BossPhase
{
	/// <summary>
	/// Member names are returned verbatim as pattern names, so renaming one, e.g. ComboPatern5,
	/// changes the string produced for id 51.
	/// </summary>
	public enum EFatherAttackPattern
	{
		Stance1RunAndRushPattern1 = 15,
		
		Stance2RunAndRushPattern6 = 31,
		Stance2BurningGround = 32,
		
		SpecialPattern5 = 36,
		ComboSwipePattern5 = 46,
		ComboPatern5 = 51,
		ShootPattern5 = 52,
		RepelAM = 54,
		RepelCCM = 55,
		SpecialPattern4 = 56,
		
		Stance2CCMBurningGround = 64,
		
		SpecialCCMPattern5 = 65,
		SpecialCCMPattern4 = 66,
		
		FatherLimit = 68,
		
		ComboPatern1 = 69,
		SpecialPattern1 = 70,
		ShootPattern1 = 71,
		ComboCCMPattern1 = 72,
		SpecialCCMPattern1 = 73,

		SwipeSlashPattern1 = 74,
		ShootPattern2 = 76,
		SpecialPattern2 = 77,
		ComboCCMPattern2 = 78,
		
		SwipeSlashPattern2 = 80,
		SpecialCCMPattern2 = 81,

		ShootPattern3 = 83,
		SpecialPattern3 = 84,
		BulletWalPattern3 = 85,
		ComboCCMPattern3 = 86,
		
		SwipeSlashPattern3 = 87,
		SpecialCCMPattern3 = 88,

		ComboPatern4 = 89,
		ShootPattern4 = 90,
		ComboCCMPattern4 = 91,
		SwipeSlashPattern4 = 92,

		SwipeSlashPattern5 = 94,

		ComboPatern6 = 95,
		ShootPattern6 = 96,

		SwipeSlashPattern6 = 98,
		ComboSwipePattern6 = 99,

		ComboPatern7 = 100,
		ShootPattern7 = 101,

		ComboCCMPattern7 = 102,
		SwipeSlashPattern7 = 103,

		ComboPatern8 = 104,
		ShootPattern8 = 105,

		Stance1TauntStart = 106,
		IdleBreakPattern1 = 107,
		ComboPatern2 = 108,
		IdleBreakPattern2 = 109,

		Stance1RunAndRushPattern2 = 110,
		IdleBreakPattern5 = 111,

		Stance1RunAndRushPattern5 = 112,
		ComboCCMPattern5 = 113,

		IdleBreakPattern6 = 114,

		ComboCCMPattern6 = 115,
		IdleBreakPattern8 = 116,
		Stance2RunAndRushPattern8 = 117,

		SpecialPatternEasy1 = 118,
		SpecialCCMEasyPattern1 = 119,
		ShootPatternEasy5 = 120
	}

	/// <summary>
	/// Defense ids are sparse, running from 6 to 84; GetOutOfCorner = 32 is the one used to escape
	/// the arena edge.
	/// </summary>
	public enum EFatherDefensePattern
	{
		GuardDefense = 6,

		SimpleDashRL = 10,
		QuickDashRL = 16,

		GetOutOfCorner = 32,
		Stance2DashContact = 34,
		DefenseSlash1 = 36,
		DefenseChargedSlash1 = 37,
		DefenseBullet1 = 38,

		DefenseBullet3 = 52,
		DefenseBullet4 = 56,
		DefenseChargedBullet4 = 57,
		
		DefenseChargedBullet1 = 68,
		DefenseBullet2 = 69,
		DefenseChargedBullet2 = 70,
		DefenseSlash2 = 71,
		DefenseChargedSlash2 = 72,

		DefenseChargedBullet3 = 73,
		DefenseSlash3 = 74,
		DefenseChargedSlash3 = 75,
		DefenseSlash4 = 76,
		DefenseChargedSlash4 = 77,
		DefenseChargedBullet5 = 78,
		DefenseBullet5 = 79,
		DefenseChargedSlash5 = 80,
		DefenseSlash5 = 81,
		DefenseWakeUp = 82,
		DefenseSlash6 = 83,
		DefenseChargedSlash6 = 84
	}

	/// <summary>
	/// Gap-closer ids run from 3 to 13, with 10 unused.
	/// </summary>
	public enum EFatherGapCloserPattern
	{
		Stance1GapCloserRunForward = 3,
		Stance1GapCloserShield = 4,
		Stance1GapCloserRunBackward = 5,
		Stance1GapCloserWalkForward = 6,
		Stance2GapCloserRunForward = 7,
		Stance2GapCloserRunBackward = 8,
		Stance1GapCloserWalkBackward = 9,
		Stance1gapCloserDashFwd = 11,
		Stance1GapCloserReflect = 12,
		Stane2DashForward = 13
	}
	
	public enum EFatherIdlePattern
	{
		Stance1BasicIdle = 3,
		Stance1Taunt1 = 4,
		Stance2Taunt1 = 5,
		TauntDeath = 7,
		TauntGround = 8,
		Stance1CCMIdle = 9,
		Stance1TauntWelcome = 10
	}

	/// <summary>
	/// Returns a fresh default FatherPhase tagged CloseCombatMode; none of this phase's values
	/// carry over.
	/// </summary>
	public override BossPhase CreateLinkedBossPhase()
	{
		BossPhase bossPhase = new FatherPhase();
		bossPhase.phaseType = BossPhase.EBossPhaseType.CloseCombatMode;
		return bossPhase;
	}

	public override int[] GetPatternsIds(BossPhase.EPatternType patternType)
	{
		if (patternType == BossPhase.EPatternType.Attack)
		{
			// The array length is the member count, and GetValues returns values in ascending
			// order, so attackIds starts 15, 31, 32, 36 and ends with 121.
			int[] attackIds = new int[Enum.GetValues(typeof(FatherPhase.EFatherAttackPattern)).Length];
			int i = 0;
			foreach (FatherPhase.EFatherAttackPattern attackPattern in Enum.GetValues(typeof(FatherPhase.EFatherAttackPattern)))
			{
				attackIds[i] = (int)attackPattern;
				i++;
			}
			return attackIds;
		}
		if (patternType == BossPhase.EPatternType.Defense)
		{
			int[] defenseIds = new int[Enum.GetValues(typeof(FatherPhase.EFatherDefensePattern)).Length];
			int i = 0;
			foreach (FatherPhase.EFatherDefensePattern defensePattern in Enum.GetValues(typeof(FatherPhase.EFatherDefensePattern)))
			{
				defenseIds[i] = (int)defensePattern;
				i++;
			}
			return defenseIds;
		}
		if (patternType == BossPhase.EPatternType.GapCloser)
		{
			int[] gapCloserIds = new int[Enum.GetValues(typeof(FatherPhase.EFatherGapCloserPattern)).Length];
			int i = 0;
			foreach (FatherPhase.EFatherGapCloserPattern gapCloserPattern in Enum.GetValues(typeof(FatherPhase.EFatherGapCloserPattern)))
			{
				gapCloserIds[i] = (int)gapCloserPattern;
				i++;
			}
			return gapCloserIds;
		}
		if (patternType == BossPhase.EPatternType.Idle)
		{
			int[] idleIds = new int[Enum.GetValues(typeof(FatherPhase.EFatherIdlePattern)).Length];
			int i = 0;
			foreach (FatherPhase.EFatherIdlePattern idlePattern in Enum.GetValues(typeof(FatherPhase.EFatherIdlePattern)))
			{
				idleIds[i] = (int)idlePattern;
				i++;
			}
			return idleIds;
		}
		// Unhandled pattern types give null, so callers must check before iterating.
		return null;
	}

	protected override string GetPatternNameInternal(BossPhase.EPatternType patternType, int id)
	{
		if (patternType == BossPhase.EPatternType.Attack)
		{
			// Undefined ids come back as their digits: attack id 75 has no member and yields "75".
			return ((FatherPhase.EFatherAttackPattern)id).ToString();
		}
		if (patternType == BossPhase.EPatternType.Defense)
		{
			return ((FatherPhase.EFatherDefensePattern)id).ToString();
		}
		if (patternType == BossPhase.EPatternType.GapCloser)
		{
			return ((FatherPhase.EFatherGapCloserPattern)id).ToString();
		}
		if (patternType == BossPhase.EPatternType.Idle)
		{
			return ((FatherPhase.EFatherIdlePattern)id).ToString();
		}
		return string.Empty;
	}

	public override int GetAttackPatternWeight(string patternName)
	{
		int result;
		try
		{
			// Throws for null, unknown or differently cased names; a digit string parses to that
			// number even if no member has it.
			FatherPhase.EFatherAttackPattern attackPattern = (FatherPhase.EFatherAttackPattern)Enum.Parse(typeof(FatherPhase.EFatherAttackPattern), patternName);
			result = this.GetWeightForPattern(BossPhase.EPatternType.Attack, (int)attackPattern, BossPhase.EAttackType.Max);
		}
		catch
		{
			// Any exception from parsing or weighting lands here, is logged as a warning, and
			// returns -1.
			Debug.LogWarning("Error while parsing " + patternName, null);
			result = -1;
		}
		return result;
	}

	public override List<AIBehaviorPattern> GetAnOrderForDefensePatternsToGoAwayFromArenaEdge()
	{
		// outOfCornerPatternsList is reused across calls, so a previously returned list is emptied
		// and refilled here.
		this.outOfCornerPatternsList.Clear();
		List<AIBehaviorPattern> outOfCornerPatterns = this.outOfCornerPatternsList;
		// The GetOutOfCorner name must be a key in behaviorPatternsDict for this lookup to
		// succeed.
		outOfCornerPatterns.Add(this.pawnController.behaviorPatternsDict[this.GetPatternName(BossPhase.EPatternType.Defense, (int)FatherPhase.EFatherDefensePattern.GetOutOfCorner)]);
		return outOfCornerPatterns;
	}

	public override string GetPawnName()
	{
		return "Father";
	}
}
