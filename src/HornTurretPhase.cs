using DarkTonic.MasterAudio;
using System;
using UnityEngine;

/// <summary>
/// Horn turret phase; ids are the enum values.
/// </summary>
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
	/// Empty enum, so the gap-closer id list is always an empty array.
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
	/// The linked phase is a fresh HornTurretPhase marked as close-combat mode.
	/// </summary>
	public override BossPhase CreateLinkedBossPhase()
	{
		BossPhase bossPhase = new HornTurretPhase();
		bossPhase.phaseType = BossPhase.EBossPhaseType.CloseCombatMode;
		return bossPhase;
	}

	/// <summary>
	/// Returns the enum values of the requested pattern kind sorted by numeric value; gap closers
	/// give a zero-length array, and an unknown kind gives null.
	/// </summary>
	public override int[] GetPatternsIds(BossPhase.EPatternType patternType)
	{
		if (patternType == BossPhase.EPatternType.Attack)
		{
			int[] array = new int[Enum.GetValues(typeof(HornTurretPhase.EHornTurretAttackPattern)).Length];
			int num = 0;
			foreach (HornTurretPhase.EHornTurretAttackPattern enumValue in Enum.GetValues(typeof(HornTurretPhase.EHornTurretAttackPattern)))
			{
				array[num] = (int)enumValue;
				num++;
			}
			return array;
		}
		if (patternType == BossPhase.EPatternType.Defense)
		{
			int[] array2 = new int[Enum.GetValues(typeof(HornTurretPhase.EHornTurretDefensePattern)).Length];
			int num2 = 0;
			foreach (HornTurretPhase.EHornTurretDefensePattern enumValue2 in Enum.GetValues(typeof(HornTurretPhase.EHornTurretDefensePattern)))
			{
				array2[num2] = (int)enumValue2;
				num2++;
			}
			return array2;
		}
		if (patternType == BossPhase.EPatternType.GapCloser)
		{
			int[] array3 = new int[Enum.GetValues(typeof(HornTurretPhase.EHornTurretGapCloserPattern)).Length];
			int num3 = 0;
			foreach (HornTurretPhase.EHornTurretGapCloserPattern enumValue3 in Enum.GetValues(typeof(HornTurretPhase.EHornTurretGapCloserPattern)))
			{
				array3[num3] = (int)enumValue3;
				num3++;
			}
			return array3;
		}
		if (patternType == BossPhase.EPatternType.Idle)
		{
			int[] array4 = new int[Enum.GetValues(typeof(HornTurretPhase.EHornTurretIdlePattern)).Length];
			int num4 = 0;
			foreach (HornTurretPhase.EHornTurretIdlePattern enumValue4 in Enum.GetValues(typeof(HornTurretPhase.EHornTurretIdlePattern)))
			{
				array4[num4] = (int)enumValue4;
				num4++;
			}
			return array4;
		}
		return null;
	}

	/// <summary>
	/// With no gap-closer members, any gap-closer id comes back as numeric text.
	/// </summary>
	protected override string GetPatternNameInternal(BossPhase.EPatternType patternType, int id)
	{
		if (patternType == BossPhase.EPatternType.Attack)
		{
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

	/// <summary>
	/// An unparsable name logs a warning and gives weight -1.
	/// </summary>
	public override int GetAttackPatternWeight(string patternName)
	{
		int result;
		try
		{
			HornTurretPhase.EHornTurretAttackPattern eHornTurretAttackPattern = (HornTurretPhase.EHornTurretAttackPattern)Enum.Parse(typeof(HornTurretPhase.EHornTurretAttackPattern), patternName);
			result = this.GetWeightForPattern(BossPhase.EPatternType.Attack, (int)eHornTurretAttackPattern, BossPhase.EAttackType.Max);
		}
		catch
		{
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
