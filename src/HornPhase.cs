/*
 * Defines the Horn boss's pattern ids and the usual id, name and weight mapping, and adds a
 * platform mode. While the controller reports it is on the platforms part, gap-closer requests
 * always return one fixed pattern. For normal phases, Clean picks that pattern: it checks
 * platformFleeGapCloserId against the controller's patterns for the stance and falls back to the
 * first usable gap closer. Arena-edge escapes return an empty list.
 */
using DarkTonic.MasterAudio;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HornPhase : BossPhase
{
	public enum EHornAttackPattern
	{
		RunShootPattern1 = 2,
		Stance1QuickDashBackward = 3,
		ComboPattern1 = 4,
		shootPattern1 = 5,
		SpecialPattern1 = 6,
		shootPattern2 = 7,
		ComboPattern2 = 8,
		/// <summary>
		/// Members after RunShootPattern2 take implicit values 11 through 21 (Arena2 = 21), so
		/// inserting a member here renumbers every later id; 9 is unused.
		/// </summary>
		RunShootPattern2 = 10,
		RunShootPattern3,
		TauntBeg,
		ComboPatternCCM3,
		RunSpecialpattern1,
		RunSpecialShootPattern1,
		RunSpecialpattern2,
		RunSpecialShootPattern2,
		RunSpecialShootPattern3,
		RunSpecialpattern3,
		Arena1,
		Arena2
	}

	public enum EHornDefensePattern
	{
		ParrySimple = 2,
		GuardSimple = 3,
		SimpleDashRL = 4,
		Stance1QuickDashForward = 5,
		QuickDashRL = 6,
		DefenseSlash1 = 7,
		DefenseBullet1 = 8,
		DefenseChargedBullet1 = 9,
		DefenseChargedSlash1 = 10,
		DefenseRunBullet1 = 11,
		DefenseChargedRunBullet1 = 12,
		DefenseSlash2 = 13,
		DefenseChargedSlash2 = 14,
		DefenseRunBullet2 = 15,
		DefenseBullet2 = 16,
		DefenseChargedBullet2 = 17,
		DefenseChargedRunBullet2 = 18,
		DefenseBullet3 = 19,
		DefenseChargedBullet3 = 20,
		DefenseChargedRunBullet3 = 21,
		DefenseChargedSlash3 = 22,
		DefenseRunBullet3 = 23,
		DefenseSlash3 = 24,
		DefenseCCM = 25
	}

	public enum EHornGapCloserPattern
	{
		GapCloserBasicForward = 2,
		GapCloserBasicBackward = 3,
		GapCloserDashForward = 4
	}
	
	public enum EHornIdlePattern
	{
		BasicIdle = 2,
		IdleTaunt = 3,
		WelcomeIdle = 4,
		IdleRunningTaunt = 5,
		IdleGroundTaunt = 6,
		IdleDeathTaunt = 7,
		IdleDeathFinalTaunt = 8,
		IdleWelcomeCCM = 9
	}

	/// <summary>
	/// Within this class only Clean reads fleeOnPlatforms, where it decides whether a missing or
	/// defaulted flee gap closer is reported.
	/// </summary>
	public bool fleeOnPlatforms;

	public bool hasCCM;

	public float platformFleeSecurityDistance = 10f;

	public float platformFleeMinimumDistance = 25f;

	public float platformBulletFleeMaxDistance = 60f;

	public float platformBulletFleeRunDistance = 10f;

	/// <summary>
	/// Gap-closer id used while on platforms; -1 means unset, and Clean replaces it with the first
	/// usable id.
	/// </summary>
	public int platformFleeGapCloserId = -1;

	public float turretPatternsDelay = 1f;

	/// <summary>
	/// Returns a fresh default HornPhase tagged CloseCombatMode, so it starts with fleeOnPlatforms
	/// false and platformFleeGapCloserId -1.
	/// </summary>
	public override BossPhase CreateLinkedBossPhase()
	{
		BossPhase bossPhase = new HornPhase();
		bossPhase.phaseType = BossPhase.EBossPhaseType.CloseCombatMode;
		return bossPhase;
	}

	public override int[] GetPatternsIds(BossPhase.EPatternType patternType)
	{
		if (patternType == BossPhase.EPatternType.Attack)
		{
			// GetValues returns the values in ascending order, so ids holds 2, 3, 4, 5, 6, 7, 8,
			// 10, 11 ... 21.
			int[] ids = new int[Enum.GetValues(typeof(HornPhase.EHornAttackPattern)).Length];
			int count = 0;
			foreach (HornPhase.EHornAttackPattern enumValue in Enum.GetValues(typeof(HornPhase.EHornAttackPattern)))
			{
				ids[count] = (int)enumValue;
				count++;
			}
			return ids;
		}
		if (patternType == BossPhase.EPatternType.Defense)
		{
			int[] ids = new int[Enum.GetValues(typeof(HornPhase.EHornDefensePattern)).Length];
			int count = 0;
			foreach (HornPhase.EHornDefensePattern enumValue in Enum.GetValues(typeof(HornPhase.EHornDefensePattern)))
			{
				ids[count] = (int)enumValue;
				count++;
			}
			return ids;
		}
		if (patternType == BossPhase.EPatternType.GapCloser)
		{
			int[] ids = new int[Enum.GetValues(typeof(HornPhase.EHornGapCloserPattern)).Length];
			int count = 0;
			foreach (HornPhase.EHornGapCloserPattern enumValue in Enum.GetValues(typeof(HornPhase.EHornGapCloserPattern)))
			{
				ids[count] = (int)enumValue;
				count++;
			}
			return ids;
		}
		if (patternType == BossPhase.EPatternType.Idle)
		{
			int[] ids = new int[Enum.GetValues(typeof(HornPhase.EHornIdlePattern)).Length];
			int count = 0;
			foreach (HornPhase.EHornIdlePattern enumValue in Enum.GetValues(typeof(HornPhase.EHornIdlePattern)))
			{
				ids[count] = (int)enumValue;
				count++;
			}
			return ids;
		}
		return null;
	}

	protected override string GetPatternNameInternal(BossPhase.EPatternType patternType, int id)
	{
		if (patternType == BossPhase.EPatternType.Attack)
		{
			// An id without a member, such as attack id 9, becomes the string "9".
			return ((HornPhase.EHornAttackPattern)id).ToString();
		}
		if (patternType == BossPhase.EPatternType.Defense)
		{
			return ((HornPhase.EHornDefensePattern)id).ToString();
		}
		if (patternType == BossPhase.EPatternType.GapCloser)
		{
			return ((HornPhase.EHornGapCloserPattern)id).ToString();
		}
		if (patternType == BossPhase.EPatternType.Idle)
		{
			return ((HornPhase.EHornIdlePattern)id).ToString();
		}
		return string.Empty;
	}

	public override int GetAttackPatternWeight(string patternName)
	{
		int result;
		try
		{
			// Throws on null or unknown names, matched case-sensitively; the catch below turns any
			// failure, including one inside GetWeightForPattern, into a warning and -1.
			HornPhase.EHornAttackPattern attackPattern = (HornPhase.EHornAttackPattern)Enum.Parse(typeof(HornPhase.EHornAttackPattern), patternName);
			result = this.GetWeightForPattern(BossPhase.EPatternType.Attack, (int)attackPattern, BossPhase.EAttackType.Max);
		}
		catch
		{
			Debug.LogWarning("Error while parsing " + patternName, null);
			result = -1;
		}
		return result;
	}

	public override List<AIBehaviorPattern> GetAnOrderForGapCloserPatterns(bool usePreciseDestination, Vector3 preciseDestinuation, float minWishedDistance, float maxWishedDistance)
	{
		List<AIBehaviorPattern> result;
		// The cast assumes a Horn controller; on the platforms part the destination and distance
		// arguments are ignored.
		if (((NPCHornPawnController)this.pawnController).isOnPlatformsPart)
		{
			// Reuses the shared gapCloserPatternsList, so an earlier returned list is cleared and
			// refilled.
			this.gapCloserPatternsList.Clear();
			List<AIBehaviorPattern> list = this.gapCloserPatternsList;
			// Expects Clean to have left platformFleeGapCloserId naming a key of
			// behaviorPatternsDict.
			list.Add(this.pawnController.behaviorPatternsDict[this.GetPatternName(BossPhase.EPatternType.GapCloser, this.platformFleeGapCloserId)]);
			result = list;
		}
		else
		{
			result = base.GetAnOrderForGapCloserPatterns(usePreciseDestination, preciseDestinuation, minWishedDistance, maxWishedDistance);
		}
		return result;
	}

	public override List<AIBehaviorPattern> GetAnOrderForDefensePatternsToGoAwayFromArenaEdge()
	{
		// Horn gets no arena-edge escape: the reused list is just cleared and returned empty.
		this.outOfCornerPatternsList.Clear();
		return this.outOfCornerPatternsList;
	}

	public override string GetPawnName()
	{
		return "Horn";
	}

	public override void Clean(AIPawnController pawnController, int stance)
	{
		// Base cleanup runs first; then only Normal phases resolve the flee gap closer, and
		// close-combat phases keep their value.
		base.Clean(pawnController, stance);
		if (this.phaseType == BossPhase.EBossPhaseType.Normal)
		{
			// A configured id is kept only if its pattern exists and can be used in this stance;
			// otherwise it is reset to -1.
			if (this.platformFleeGapCloserId >= 0)
			{
				string name = this.GetPatternName(BossPhase.EPatternType.GapCloser, this.platformFleeGapCloserId);
				if (!pawnController.behaviorPatternsDict.ContainsKey(name) || !pawnController.behaviorPatternsDict[name].CanBeUsedInStance(stance))
				{
					this.platformFleeGapCloserId = -1;
				}
			}
			if (this.platformFleeGapCloserId < 0)
			{
				// Candidates come in ascending id order 2, 3, 4; e.g. if only
				// GapCloserBasicBackward works in this stance, the id becomes 3.
				int[] patternsIds = this.GetPatternsIds(BossPhase.EPatternType.GapCloser);
				for (int i = 0; i < patternsIds.Length; i++)
				{
					string candidateName = this.GetPatternName(BossPhase.EPatternType.GapCloser, patternsIds[i]);
					if (pawnController.behaviorPatternsDict.ContainsKey(candidateName) && pawnController.behaviorPatternsDict[candidateName].CanBeUsedInStance(stance))
					{
						// The fallback is silent unless flee-on-platforms mode is on, in which
						// case it logs a warning.
						if (this.fleeOnPlatforms)
						{
							Debug.LogWarning("Put default gap closer pattern as Horn flee gap closer.", null);
						}
						this.platformFleeGapCloserId = patternsIds[i];
						break;
					}
				}
				// If no gap closer is usable, the id stays at -1; that is logged as an error only
				// in flee-on-platforms mode.
				if (this.platformFleeGapCloserId < 0 && this.fleeOnPlatforms)
				{
					Debug.LogError("Please add at least one gap closer pattern in stance " + stance + " before using this stance in game with flee on platforms mode.", null);
				}
			}
		}
	}
}
