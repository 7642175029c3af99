/*
 * Exposes two inspector-assigned NemesisPhase objects as the normal and close-mode boss phases,
 * and reports 3 as the highest allowed stance.
 */
using UnityEngine;

public class BossPhaseNemesisContainer : BossPhaseContainer
{
	[SerializeField]
	public NemesisPhase _normalBossPhase;

	[SerializeField]
	public NemesisPhase _closeModeBossPhase;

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
