/*
 * Supplies a Wise boss's phases. Each read of phase picks one from the arena boss pawn's current
 * Wise state. The teleport, pillar and teleport-combo phases are built lazily when the normal
 * phase opts in to them. The phase getter and GetAdditionalModePhases share those three fields, so
 * whatever is filled in here is what the getter returns in those states.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossPhaseWiseContainer : BossPhaseContainer
{
	[SerializeField]
	public WisePhase _normalBossPhase;

	[SerializeField]
	public WisePhase _closeModeBossPhase;

	[SerializeField]
	public WisePhase _teleportModeBossPhase;

	[SerializeField]
	public WisePhase _pillarModeBossPhase;

	[SerializeField]
	public WisePhase _teleportComboModeBossPhase;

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

	public override BossPhase phase
	{
		get
		{
			// The cast throws if the arena boss pawn is driven by any other controller type, so
			// this container works only with a Wise boss in the arena.
			NPCWisePawnController nPCWisePawnController = (NPCWisePawnController)UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).aiPawnController;
			BossPhase result;
			if (nPCWisePawnController.currentWiseState == NPCWisePawnController.EWiseState.Normal)
			{
				result = base.phase;
			}
			else if (nPCWisePawnController.currentWiseState == NPCWisePawnController.EWiseState.Pillar)
			{
				result = this._pillarModeBossPhase;
			}
			else if (nPCWisePawnController.currentWiseState == NPCWisePawnController.EWiseState.Teleport)
			{
				result = this._teleportModeBossPhase;
			}
			else if (nPCWisePawnController.currentWiseState == NPCWisePawnController.EWiseState.TeleportCombo)
			{
				result = this._teleportComboModeBossPhase;
			}
			else if (nPCWisePawnController.currentWiseState == NPCWisePawnController.EWiseState.TeleportClose)
			{
				// TeleportClose skips base.phase and always yields the normal phase.
				result = this._normalBossPhase;
			}
			else
			{
				// Any other state yields null, so callers must handle a missing phase.
				result = null;
			}
			return result;
		}
	}

	public override int GetMaxAllowedStance()
	{
		return 2;
	}

	public override List<BossPhase> GetAdditionalModePhases()
	{
		List<BossPhase> result;
		// Without the opt-in flag on the normal phase, callers get null rather than an empty list.
		if (!this._normalBossPhase.includeTeleportAndPillarPhases)
		{
			result = null;
		}
		else
		{
			// Missing mode phases get fresh defaults, so the returned list never holds null.
			if (this._pillarModeBossPhase == null)
			{
				this._pillarModeBossPhase = new WisePhase();
				this._pillarModeBossPhase.phaseType = BossPhase.EBossPhaseType.Pillar;
			}
			if (this._teleportModeBossPhase == null)
			{
				this._teleportModeBossPhase = new WisePhase();
				this._teleportModeBossPhase.phaseType = BossPhase.EBossPhaseType.Teleport;
			}
			if (this._teleportComboModeBossPhase == null)
			{
				this._teleportComboModeBossPhase = new WisePhase();
				this._teleportComboModeBossPhase.phaseType = BossPhase.EBossPhaseType.TeleportCombo;
			}
			// Each slot's phaseType is forced to match its field, overriding whatever value was
			// serialized.
			if (this._pillarModeBossPhase.phaseType != BossPhase.EBossPhaseType.Pillar)
			{
				this._pillarModeBossPhase.phaseType = BossPhase.EBossPhaseType.Pillar;
			}
			if (this._teleportModeBossPhase.phaseType != BossPhase.EBossPhaseType.Teleport)
			{
				this._teleportModeBossPhase.phaseType = BossPhase.EBossPhaseType.Teleport;
			}
			if (this._teleportComboModeBossPhase.phaseType != BossPhase.EBossPhaseType.TeleportCombo)
			{
				this._teleportComboModeBossPhase.phaseType = BossPhase.EBossPhaseType.TeleportCombo;
			}
			// Order is teleport, pillar, teleport combo.
			result = new List<BossPhase>
			{
				this._teleportModeBossPhase,
				this._pillarModeBossPhase,
				this._teleportComboModeBossPhase
			};
		}
		return result;
	}
}
