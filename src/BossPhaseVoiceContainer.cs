/*
 * Exposes inspector-assigned VoicePhase objects as the normal and close-mode boss phases, keeping
 * the base container's stance limit.
 */
using UnityEngine;

public class BossPhaseVoiceContainer : BossPhaseContainer
{
	[SerializeField]
	public VoicePhase _normalBossPhase;

	[SerializeField]
	public VoicePhase _closeModeBossPhase;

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
}
