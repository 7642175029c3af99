/*
 * Behavior-tree condition that decides whether the boss should be stunned from hit events. OnAwake
 * subscribes to GameEventManager events and OnBehaviorComplete removes those subscriptions. OnHit
 * latches success and keepSuccess. OnUpdate then returns Success until OnEnd, a game reset, an
 * in-game sequence start, entering close combat mode or a non-stunning hit on the boss clears the
 * latch.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class CShouldBeStunned : Conditional
{
	private AIPawn boss;

	private bool success;

	private bool keepSuccess;

	private bool isWeakened;

	private bool justEnteredCCM;

	private bool debugLog;

	/// <summary>
	/// This field is static, so setting it affects every instance: any qualifying parried boss
	/// bullet then counts regardless of parry timing.
	/// </summary>
	public static bool autoGuardImpact = false;

	public override void OnAwake()
	{
		if (boss == null)
		{
			boss = gameObject.GetComponent<AIPawn>();
		}
		GameEventManager.OnHit += OnHit;
		GameEventManager.OnInGameSequenceStart += HandleOnInGameSequenceStart;
		GameEventManager.OnGameReset += HandleOnGameReset;
		GameEventManager.OnCloseCombatModeChange += HandleOnCloseCombatModeChange;
	}

	public override void OnBehaviorComplete()
	{
		GameEventManager.OnHit -= OnHit;
		GameEventManager.OnInGameSequenceStart -= HandleOnInGameSequenceStart;
		GameEventManager.OnGameReset -= HandleOnGameReset;
		GameEventManager.OnCloseCombatModeChange -= HandleOnCloseCombatModeChange;
	}

	private void HandleOnGameReset()
	{
		success = false;
		keepSuccess = false;
	}

	public override void OnStart()
	{
		success = false;
	}

	private void OnHit(HitResolution hitResolution)
	{
		// The first case is the boss's own bullet being parried, with no NoGuardImpact flag and no
		// fury pattern playing. If its inner tests fail, the later branches are skipped and the
		// flags keep their values.
		if (hitResolution.hitProperties.type == HitProperties.EHitType.Bullet && hitResolution.instigatorPawnOwner == boss && hitResolution.parried && (hitResolution.hitProperties.specialProperty & HitProperties.ESpecialProperty.NoGuardImpact) == 0 && (boss.aiPawnController.currentPlayedPattern == null || !boss.aiPawnController.currentPlayedPattern.isFury))
		{
			if ((hitResolution.hitProperties.specialProperty & HitProperties.ESpecialProperty.MeleeOnParry) != 0)
			{
				GameEventManager.TriggerMelee();
			}
			else if (UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).playerPawnController.GetParryStartDate() + boss.guardImpactDelay >= Time.time || (hitResolution.hitProperties.specialProperty & HitProperties.ESpecialProperty.AutoGuardImpact) != 0 || autoGuardImpact)
			{
				// Reached when the parry began at most guardImpactDelay before now, or when either
				// auto-guard-impact switch is on. For example, a parry at 10.0 s with a delay of
				// 0.2 s still qualifies at 10.15 s.
				success = true;
				keepSuccess = true;
				GameEventManager.PerfectParry();
			}
		}
		else if (hitResolution.targetGo == boss.gameObject && boss.aiPawnController.CanBeHit(hitResolution) && !boss.aiPawnController.IsInvincible() && hitResolution.hitProperties.charged && boss.aiPawnController.CanBeStunned() && hitResolution.hitProperties.type == HitProperties.EHitType.Bullet && !boss.pawnStateController.currentState.IsStun() && !isWeakened && !justEnteredCCM)
		{
			// A charged bullet that the boss can take and be stunned by, while it is not
			// invincible, not already stunned, not weakened and not just entered into close combat
			// mode.
			success = true;
			keepSuccess = true;
		}
		else if (hitResolution.targetGo == boss.gameObject)
		{
			// Any other hit on the boss cancels a pending stun.
			success = false;
			keepSuccess = false;
		}
	}

	private void HandleOnInGameSequenceStart(GameSequenceType sequenceType)
	{
		success = false;
		keepSuccess = false;
	}

	private void HandleOnCloseCombatModeChange(bool boolValue)
	{
		if (boolValue)
		{
			success = false;
			keepSuccess = false;
			justEnteredCCM = true;
		}
	}

	public override TaskStatus OnUpdate()
	{
		// isWeakened is refreshed here for OnHit to read. justEnteredCCM blocks charged stuns only
		// until this next update.
		isWeakened = boss.aiPawnController.IsWeakened();
		justEnteredCCM = false;
		if (keepSuccess)
		{
			return TaskStatus.Success;
		}
		if (success)
		{
			keepSuccess = true;
			return TaskStatus.Success;
		}
		return TaskStatus.Failure;
	}

	public override void OnEnd()
	{
		keepSuccess = false;
		base.OnEnd();
	}
}
