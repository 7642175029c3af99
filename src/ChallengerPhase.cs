using DarkTonic.MasterAudio;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Challenger boss phase; pattern ids come from the enum values, so renumbering an entry changes
/// the id that stored weights and pattern names refer to.
/// </summary>
[Serializable]
public class ChallengerPhase : BossPhase
{
	public enum EChallengerAttackPattern
	{
		/// <summary>
		/// Ids are not contiguous and not sorted by name; gaps must stay unused.
		/// </summary>
		Stance1PlaceholderAttack = 2,
		ComboPattern1 = 3,
		SwipeSlashPattern1 = 4,
		IdleBreakPattern1 = 5,
		
		ComboPattern2 = 6,
		SwipeSlashPattern2 = 8,
		ComboPattern3 = 10,
		IdleBreakPattern3 = 11,
		Fury = 12,
		HadokenPattern3 = 13,
		ShoryuKenPattern3 = 15,
		
		IdleBreakPattern4 = 18,
		ComboPattern4 = 20,
		ShoryuKenPattern4 = 21,
		SpecialPattern4 = 22,
		
		IdleBreakPattern2 = 23
	}
	
	public enum EChallengerDefensePattern
	{
		Stance1GuardDefense = 2,
		DefenseSlash1 = 3,
		GetOutOfCorner = 4,
		DefenseChargedSlash1 = 6,
		DefenseChargedSlash2 = 7,
		DefenseSlash2 = 8,
		
		DefenseChargedSlash3 = 9,
		DefenseSlash3 = 10,
		DefenseChargingSlash3 = 11
	}

	public enum EChallengerGapCloserPattern
	{
		Stance2GapCloserForward = 3,
		Stance2GapCloserBackward = 4
	}
	
	public enum EChallengerIdlePattern
	{
		BasicIdle = 3,
		Stance1Taunt1 = 4,
		Stance2Taunt1 = 5,
		Stance1IdleCCM = 6,
		TauntGround = 7,
		TauntWelcome = 8
	}

	/// <summary>
	/// The linked phase is a fresh ChallengerPhase marked as close-combat mode.
	/// </summary>
	public override BossPhase CreateLinkedBossPhase()
	{
		BossPhase bossPhase = new ChallengerPhase();
		bossPhase.phaseType = BossPhase.EBossPhaseType.CloseCombatMode;
		return bossPhase;
	}

	/// <summary>
	/// Collects the enum values of the matching pattern enum into an array, ordered by numeric
	/// value. An unknown pattern type returns null.
	/// </summary>
	public override int[] GetPatternsIds(BossPhase.EPatternType patternType)
	{
		if (patternType == BossPhase.EPatternType.Attack)
		{
			int[] array = new int[Enum.GetValues(typeof(ChallengerPhase.EChallengerAttackPattern)).Length];
			int num = 0;
			foreach (ChallengerPhase.EChallengerAttackPattern enumValue in Enum.GetValues(typeof(ChallengerPhase.EChallengerAttackPattern)))
			{
				array[num] = (int)enumValue;
				num++;
			}
			return array;
		}
		if (patternType == BossPhase.EPatternType.Defense)
		{
			int[] array2 = new int[Enum.GetValues(typeof(ChallengerPhase.EChallengerDefensePattern)).Length];
			int num2 = 0;
			foreach (ChallengerPhase.EChallengerDefensePattern enumValue2 in Enum.GetValues(typeof(ChallengerPhase.EChallengerDefensePattern)))
			{
				array2[num2] = (int)enumValue2;
				num2++;
			}
			return array2;
		}
		if (patternType == BossPhase.EPatternType.GapCloser)
		{
			int[] array3 = new int[Enum.GetValues(typeof(ChallengerPhase.EChallengerGapCloserPattern)).Length];
			int num3 = 0;
			foreach (ChallengerPhase.EChallengerGapCloserPattern enumValue3 in Enum.GetValues(typeof(ChallengerPhase.EChallengerGapCloserPattern)))
			{
				array3[num3] = (int)enumValue3;
				num3++;
			}
			return array3;
		}
		if (patternType == BossPhase.EPatternType.Idle)
		{
			int[] array4 = new int[Enum.GetValues(typeof(ChallengerPhase.EChallengerIdlePattern)).Length];
			int num4 = 0;
			foreach (ChallengerPhase.EChallengerIdlePattern enumValue4 in Enum.GetValues(typeof(ChallengerPhase.EChallengerIdlePattern)))
			{
				array4[num4] = (int)enumValue4;
				num4++;
			}
			return array4;
		}
		return null;
	}

	/// <summary>
	/// Maps an id back to its enum name. An id with no enum member returns its number as text,
	/// which will not match a behaviour pattern key.
	/// </summary>
	protected override string GetPatternNameInternal(BossPhase.EPatternType patternType, int id)
	{
		if (patternType == BossPhase.EPatternType.Attack)
		{
			return ((ChallengerPhase.EChallengerAttackPattern)id).ToString();
		}
		if (patternType == BossPhase.EPatternType.Defense)
		{
			return ((ChallengerPhase.EChallengerDefensePattern)id).ToString();
		}
		if (patternType == BossPhase.EPatternType.GapCloser)
		{
			return ((ChallengerPhase.EChallengerGapCloserPattern)id).ToString();
		}
		if (patternType == BossPhase.EPatternType.Idle)
		{
			return ((ChallengerPhase.EChallengerIdlePattern)id).ToString();
		}
		return string.Empty;
	}

	/// <summary>
	/// Parses the name into an attack id and looks up its weight; a name that does not parse logs a
	/// warning and returns -1.
	/// </summary>
	public override int GetAttackPatternWeight(string patternName)
	{
		int result;
		try
		{
			ChallengerPhase.EChallengerAttackPattern eChallengerAttackPattern = (ChallengerPhase.EChallengerAttackPattern)Enum.Parse(typeof(ChallengerPhase.EChallengerAttackPattern), patternName);
			result = this.GetWeightForPattern(BossPhase.EPatternType.Attack, (int)eChallengerAttackPattern, BossPhase.EAttackType.Max);
		}
		catch
		{
			Debug.LogWarning("Error while parsing " + patternName, null);
			result = -1;
		}
		return result;
	}

	/// <summary>
	/// Always returns the shared list, reused and cleared on each call, holding only the
	/// GetOutOfCorner defense (id 4). It throws if the pawn has no pattern under that name.
	/// </summary>
	public override List<AIBehaviorPattern> GetAnOrderForDefensePatternsToGoAwayFromArenaEdge()
	{
		this.outOfCornerPatternsList.Clear();
		List<AIBehaviorPattern> list = this.outOfCornerPatternsList;
		list.Add(this.pawnController.behaviorPatternsDict[this.GetPatternName(BossPhase.EPatternType.Defense, 4)]);
		return list;
	}

	public override string GetPawnName()
	{
		return "Challenger";
	}
}
