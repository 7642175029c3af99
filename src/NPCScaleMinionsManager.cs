/*
 * Variant in which every minion is the same pooled clone and its level selects a behaviour phase
 * instead of a prefab. Start makes six copies of each level's phase, and a queue hands them out
 * round-robin.
 */
using System.Collections.Generic;
using UnityEngine;

public class NPCScaleMinionsManager : NPCMinionsManager
{
	public BossPhaseScaleContainer[] clonePhases;

	private Queue<BossPhase>[] instantiatedPhases;

	protected override void Start()
	{
		base.Start();
		instantiatedPhases = new Queue<BossPhase>[clonePhases.Length];
		for (int level = 0; level < instantiatedPhases.Length; level++)
		{
			clonePhases[level]._normalBossPhase.Clean(controller, 1);
			instantiatedPhases[level] = new Queue<BossPhase>();
			for (int copy = 0; copy < 6; copy++)
			{
				BossPhase phase = Object.Instantiate<BossPhaseScaleContainer>(clonePhases[level])._normalBossPhase;
				instantiatedPhases[level].Enqueue(phase);
			}
		}
	}

	protected override int GetMaxLevel()
	{
		return clonePhases.Length - 1;
	}

	/// <summary>
	/// The level does not choose the prefab here; InitMinion attaches the level's phase instead.
	/// </summary>
	protected override BossMinion GetNewPooledMinion(int minionLevel)
	{
		return UnitySingleton<PoolManager>.Instance.GetNewGameObject<BossMinion>(minionPrefabs[0]);
	}

	protected override bool InitMinion(BossMinion newMinion, int minionLevel, Vector3 spawnPosition)
	{
		// A level without a phase is rejected, which makes the base class deactivate the pooled
		// minion.
		if (minionLevel < instantiatedPhases.Length)
		{
			newMinion.Init(minionLevel, spawnPosition);
			// Dequeuing and re-enqueuing rotates through the six copies, so a level's seventh
			// clone shares a phase with its first.
			BossPhase phase = instantiatedPhases[minionLevel].Dequeue();
			((ScaleClone)newMinion).controller.SetClonePhase(phase);
			instantiatedPhases[minionLevel].Enqueue(phase);
			return true;
		}
		return false;
	}
}
