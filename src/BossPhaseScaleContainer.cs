/*
 * Exposes two inspector-assigned ScalePhase objects as the normal and close-mode boss phases, and
 * reports 1 as the highest allowed stance.
 */
using UnityEngine;

public class BossPhaseScaleContainer : BossPhaseContainer
{
	[SerializeField]
	public ScalePhase _normalBossPhase;

	[SerializeField]
	public ScalePhase _closeModeBossPhase;

	public override BossPhase normalBossPhase
	{
		get
		{
			return this._normalBossPhase;
		}
	}

	public override BossPhase closeModeBossPhase
	{
		get
		{
			return this._closeModeBossPhase;
		}
	}

	public override int GetMaxAllowedStance()
	{
		return 1;
	}
}
