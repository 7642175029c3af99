/*
 * Defines the Horn turret's pattern ids and the id, name and weight mapping that BossPhase uses.
 * The turret has no gap-closer patterns and a single defense placeholder. It overrides no
 * pattern-ordering methods, so ordering comes from BossPhase.
 */
using DarkTonic.MasterAudio;
using System;
using UnityEngine;

[Serializable]
public class HornTurretPhase : BossPhase
{
	public enum EHornTurretAttackPattern
	{
		BasicShootRun = 2,
		AimShoot = 3,
		CircularShoot = 4,
		LaserShootRorL = 5,
		LaserShootRight = 6,
		LaserShootLeft = 7,
		ClusterShoot = 8,
		BasicShootArena = 9
	}

	public enum EHornTurretDefensePattern
	{
		DefensePlaceholder = 2
	}

	/// <summary>
	/// Empty, so GetPatternsIds(GapCloser) returns a zero-length array, not null, and any
	/// gap-closer id converts to its digits.
	/// </summary>
	public enum EHornTurretGapCloserPattern 
	{
	}
	
	public enum EHornTurretIdlePattern
	{
		BasicIdle = 2,
		StartIdle = 3,
		FaceIdle = 4
	}

	/// <summary>
	/// Returns a new default HornTurretPhase tagged CloseCombatMode; nothing is copied from this
	/// phase.
	/// </summary>
	public override BossPhase CreateLinkedBossPhase()
	{
		BossPhase bossPhase = new HornTurretPhase();
		bossPhase.phaseType = BossPhase.EBossPhaseType.CloseCombatMode;
		return bossPhase;
	}

	public override int[] GetPatternsIds(BossPhase.EPatternType patternType)
	{
		if (patternType == BossPhase.EPatternType.Attack)
		{
			// GetValues lists values in ascending order, so attackIds is 2 through 9 in
			// declaration order.
			int[] attackIds = new int[Enum.GetValues(typeof(HornTurretPhase.EHornTurretAttackPattern)).Length];
			int index = 0;
			foreach (HornTurretPhase.EHornTurretAttackPattern attackPattern in Enum.GetValues(typeof(HornTurretPhase.EHornTurretAttackPattern)))
			{
				attackIds[index] = (int)attackPattern;
				index++;
			}
			return attackIds;
		}
		if (patternType == BossPhase.EPatternType.Defense)
		{
			int[] defenseIds = new int[Enum.GetValues(typeof(HornTurretPhase.EHornTurretDefensePattern)).Length];
			int index = 0;
			foreach (HornTurretPhase.EHornTurretDefensePattern defensePattern in Enum.GetValues(typeof(HornTurretPhase.EHornTurretDefensePattern)))
			{
				defenseIds[index] = (int)defensePattern;
				index++;
			}
			return defenseIds;
		}
		if (patternType == BossPhase.EPatternType.GapCloser)
		{
			// With no members, this allocates an empty array and the loop body never runs.
			int[] gapCloserIds = new int[Enum.GetValues(typeof(HornTurretPhase.EHornTurretGapCloserPattern)).Length];
			int index = 0;
			foreach (HornTurretPhase.EHornTurretGapCloserPattern gapCloserPattern in Enum.GetValues(typeof(HornTurretPhase.EHornTurretGapCloserPattern)))
			{
				gapCloserIds[index] = (int)gapCloserPattern;
				index++;
			}
			return gapCloserIds;
		}
		if (patternType == BossPhase.EPatternType.Idle)
		{
			int[] idleIds = new int[Enum.GetValues(typeof(HornTurretPhase.EHornTurretIdlePattern)).Length];
			int index = 0;
			foreach (HornTurretPhase.EHornTurretIdlePattern idlePattern in Enum.GetValues(typeof(HornTurretPhase.EHornTurretIdlePattern)))
			{
				idleIds[index] = (int)idlePattern;
				index++;
			}
			return idleIds;
		}
		// Pattern types beyond the four handled here return null.
		return null;
	}

	protected override string GetPatternNameInternal(BossPhase.EPatternType patternType, int id)
	{
		if (patternType == BossPhase.EPatternType.Attack)
		{
			// Ids outside 2..9 have no member and turn into their digits, e.g. 10 gives "10".
			return ((HornTurretPhase.EHornTurretAttackPattern)id).ToString();
		}
		if (patternType == BossPhase.EPatternType.Defense)
		{
			return ((HornTurretPhase.EHornTurretDefensePattern)id).ToString();
		}
		if (patternType == BossPhase.EPatternType.GapCloser)
		{
			return ((HornTurretPhase.EHornTurretGapCloserPattern)id).ToString();
		}
		if (patternType == BossPhase.EPatternType.Idle)
		{
			return ((HornTurretPhase.EHornTurretIdlePattern)id).ToString();
		}
		return string.Empty;
	}

	public override int GetAttackPatternWeight(string patternName)
	{
		int result;
		try
		{
			// Enum.Parse throws on null, unknown or differently cased names; digit strings parse
			// even without a member.
			HornTurretPhase.EHornTurretAttackPattern attackPattern = (HornTurretPhase.EHornTurretAttackPattern)Enum.Parse(typeof(HornTurretPhase.EHornTurretAttackPattern), patternName);
			result = this.GetWeightForPattern(BossPhase.EPatternType.Attack, (int)attackPattern, BossPhase.EAttackType.Max);
		}
		catch
		{
			// Parse or weighting failures are logged and reported as -1.
			Debug.LogWarning("Error while parsing " + patternName, null);
			result = -1;
		}
		return result;
	}

	public override string GetPawnName()
	{
		return "HornTurret";
	}
}
