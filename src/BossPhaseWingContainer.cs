/*
 * Exposes two inspector-assigned WingPhase objects as the normal and close-mode boss phases, and
 * reports 3 as the highest allowed stance.
 */
using UnityEngine;

public class BossPhaseWingContainer : BossPhaseContainer
{
	[SerializeField]
	public WingPhase _normalBossPhase;

	[SerializeField]
	public WingPhase _closeModeBossPhase;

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
		return 3;
	}
}
