/*
 * Defines the Challenger boss's pattern ids for each pattern type as enums, and maps between those
 * ids, their names and attack weights for the shared BossPhase logic. Ids are the enum values, so
 * they have gaps and are not array indices. The pattern names are used as keys into the pawn
 * controller's behaviorPatternsDict. The close-combat variant is a fresh ChallengerPhase with
 * default settings.
 */
using DarkTonic.MasterAudio;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ChallengerPhase : BossPhase
{
	/// <summary>
	/// Member values, not declaration order, are the ids: IdleBreakPattern2 = 23 sorts after
	/// SpecialPattern4 = 22 wherever ids are listed.
	/// </summary>
	public enum EChallengerAttackPattern
	{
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
	/// Returns a new, default-configured ChallengerPhase tagged CloseCombatMode; nothing from this
	/// phase is copied into it.
	/// </summary>
	public override BossPhase CreateLinkedBossPhase()
	{
		BossPhase bossPhase = new ChallengerPhase();
		bossPhase.phaseType = BossPhase.EBossPhaseType.CloseCombatMode;
		return bossPhase;
	}

	public override int[] GetPatternsIds(BossPhase.EPatternType patternType)
	{
		if (patternType == BossPhase.EPatternType.Attack)
		{
			// Enum.GetValues yields values in ascending numeric order, so the attack array holds
			// 16 entries: 2, 3, 4, 5, 6, 8, ... 22, 23.
			int[] attackIds = new int[Enum.GetValues(typeof(ChallengerPhase.EChallengerAttackPattern)).Length];
			int index = 0;
			foreach (ChallengerPhase.EChallengerAttackPattern attackPattern in Enum.GetValues(typeof(ChallengerPhase.EChallengerAttackPattern)))
			{
				attackIds[index] = (int)attackPattern;
				index++;
			}
			return attackIds;
		}
		if (patternType == BossPhase.EPatternType.Defense)
		{
			int[] defenseIds = new int[Enum.GetValues(typeof(ChallengerPhase.EChallengerDefensePattern)).Length];
			int index = 0;
			foreach (ChallengerPhase.EChallengerDefensePattern defensePattern in Enum.GetValues(typeof(ChallengerPhase.EChallengerDefensePattern)))
			{
				defenseIds[index] = (int)defensePattern;
				index++;
			}
			return defenseIds;
		}
		if (patternType == BossPhase.EPatternType.GapCloser)
		{
			int[] gapCloserIds = new int[Enum.GetValues(typeof(ChallengerPhase.EChallengerGapCloserPattern)).Length];
			int index = 0;
			foreach (ChallengerPhase.EChallengerGapCloserPattern gapCloserPattern in Enum.GetValues(typeof(ChallengerPhase.EChallengerGapCloserPattern)))
			{
				gapCloserIds[index] = (int)gapCloserPattern;
				index++;
			}
			return gapCloserIds;
		}
		if (patternType == BossPhase.EPatternType.Idle)
		{
			int[] idleIds = new int[Enum.GetValues(typeof(ChallengerPhase.EChallengerIdlePattern)).Length];
			int index = 0;
			foreach (ChallengerPhase.EChallengerIdlePattern idlePattern in Enum.GetValues(typeof(ChallengerPhase.EChallengerIdlePattern)))
			{
				idleIds[index] = (int)idlePattern;
				index++;
			}
			return idleIds;
		}
		// Pattern types other than the four handled here yield null rather than an empty array.
		return null;
	}

	protected override string GetPatternNameInternal(BossPhase.EPatternType patternType, int id)
	{
		if (patternType == BossPhase.EPatternType.Attack)
		{
			// An id with no matching member, such as 7 for attacks, gives the digits "7" instead
			// of a name.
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

	public override int GetAttackPatternWeight(string patternName)
	{
		int result;
		try
		{
			// Enum.Parse is case-sensitive and throws on null or unknown names; numeric strings
			// such as "9" also parse, even without a matching member.
			ChallengerPhase.EChallengerAttackPattern attackPattern = (ChallengerPhase.EChallengerAttackPattern)Enum.Parse(typeof(ChallengerPhase.EChallengerAttackPattern), patternName);
			result = this.GetWeightForPattern(BossPhase.EPatternType.Attack, (int)attackPattern, BossPhase.EAttackType.Max);
		}
		catch
		{
			// The bare catch also covers failures inside GetWeightForPattern; every failure
			// returns -1.
			Debug.LogWarning("Error while parsing " + patternName, null);
			result = -1;
		}
		return result;
	}

	public override List<AIBehaviorPattern> GetAnOrderForDefensePatternsToGoAwayFromArenaEdge()
	{
		// The list is a reused field, so each call clears and refills the same instance that
		// earlier callers received.
		this.outOfCornerPatternsList.Clear();
		List<AIBehaviorPattern> list = this.outOfCornerPatternsList;
		// Only the GetOutOfCorner defense is offered, and the lookup expects that name to be a key
		// in the controller's dictionary.
		list.Add(this.pawnController.behaviorPatternsDict[this.GetPatternName(BossPhase.EPatternType.Defense, (int)ChallengerPhase.EChallengerDefensePattern.GetOutOfCorner)]);
		return list;
	}

	public override string GetPawnName()
	{
		return "Challenger";
	}
}
