/*
 * Defines the pawn states for sword slashes and charged slashes. Each state overrides base hooks
 * to say what the pawn may do (move, parry, combo, dodge) and fires game events on enter, exit and
 * animation events. SwordAttackPawnState's OnEnter and OnExit call the virtual hooks OnSlashStart,
 * OnSlashAttackExit and SendEndEvents, and the last-combo-hit states override some of them as
 * empty, so those states skip controller callbacks and end events. The charge states check whether
 * the neighbouring state is still charging before touching the charge loop sound and
 * SwordChargeEnd. The dash states set an enemy's nav agent speed on enter and reset it on exit.
 */
using UnityEngine;
/// <summary>
/// The state used for attacking with a sword.
/// </summary>
public class SwordAttackPawnState : SwordUnsheathedPawnState
{
	public SwordAttackPawnState(int stateHash_, Pawn pawn_) : base(stateHash_, pawn_) {}
	
	public override void OnEnter(PawnState previousState)
	{
		base.OnEnter(previousState);
		
		// The controller slash-start callback runs for every pawn, after the base enter logic;
		// only the player also gets the SwordAnimStart event.
		OnSlashStart();

		// send some info that we are sword slashing
		if (false == pawn.IsEnemy())
		{
			GameEventManager.SwordAnimStart(pawn.gameObject);
		}
	}

	public override void OnExit(PawnState nextState)
	{
		base.OnExit(nextState);

		// The combo flag is cleared only for the player, and only when an animator and the
		// HashManager instance both exist, so a missing one is skipped.
		if (false == pawn.IsEnemy() && pawn.animator && UnitySingleton<HashManager>.Instance)
		{
			pawn.animator.SetBool(UnitySingleton<HashManager>.Instance.ShouldComboSlash, false);
		}
		
		OnSlashAttackExit();

		if (false == pawn.IsEnemy())
		{
			// SendEndEvents is virtual; the last-combo-hit start and idle states override it as
			// empty, so leaving them sends no sword end events.
			SendEndEvents();
		}
	}

	public virtual void OnSlashStart()
	{
		pawn.pawnController.OnSlashStart();
	}

	public virtual void OnSlashAttackExit()
	{
		pawn.pawnController.OnSlashAttackExit();
	}

	public virtual void SendEndEvents()
	{
		GameEventManager.SwordAnimEnd(pawn.gameObject);

		// we were sword striking
		GameEventManager.SwordHitInactive(pawn.gameObject);

		// slash stops
		GameEventManager.PlayerSwordAttackEnd();
	}

	public virtual void PlaySlashSound()
	{
		// The sound event comes from the controller's mapping of the current slash ordinal.
		pawn.PlaySound(pawn.pawnController.GetSlashSoundEventForSlash(pawn.pawnController.GetCurrentSlashOrdinalCount()));
	}
	
	public override void OnSwordActiveBeginAnimEvent()
	{
		// Once a transition has already been triggered, this animation event plays no sound and
		// does not mark the hit active.
		if (!nextStateTriggered)
		{
			PlaySlashSound();

			// we were sword striking
			GameEventManager.SwordHitActive(pawn.gameObject);
		}
	}

	public override void OnSwordActiveBeginAnimEvent(Object scriptableHitProperties)
	{
		// A direct cast, so an object of another type throws; null, or a destroyed Unity object,
		// fails the check below and keeps the current hit properties.
		ScriptableHitProperties prop = (ScriptableHitProperties)scriptableHitProperties;
		if (prop)
		{	
			// Get gear, alter hit properties
			prop = pawn.pawnController.GetEffectiveScriptableHitProperties(prop, 0);
			pawn.pawnController.SetSwordHitProperties(prop.hitProperties);
		}

		OnSwordActiveBeginAnimEvent();
		
	}
	
	public override float GetSwordChargeRatio()
	{
		// A plain slash reports no charge; the charged state reports at least 0.01 instead.
		return 0f;
	}
	
	public override void OnSwordActiveEndAnimEvent()
	{
		GameEventManager.SwordHitInactive(pawn.gameObject);
	}

	public override int GetSwordImpulse()
	{
		// The impulse is looked up per slash ordinal, like the slash sound.
		return pawn.pawnController.GetSwordImpulseForSlash(pawn.pawnController.GetCurrentSlashOrdinalCount());
	}
		
	public override bool ShouldMoveOnInput()
	{
		return false;
	}
	
	public override bool ShouldOrientOnMoveInput()
	{
		return false;
	}
	
	public override bool CanParry()
	{
		return false;
	}

	public override bool CanComboSlash()
	{
		return true;
	}

	public override bool IsSlashing()
	{
		return true;
	}

	public override bool CanBufferSwordReleased()
	{
		return true;
	}
}


/// <summary>
/// The state used for giving the communication of the last hit.
/// </summary>
public class SwordAttackLastComboHitStartPawnState : SwordAttackPawnState
{
	public SwordAttackLastComboHitStartPawnState(int stateHash_, Pawn pawn_) : base(stateHash_, pawn_) {}	
	
	/// <summary>
	/// Empty so that leaving this state skips the controller's slash-exit callback.
	/// </summary>
	public override void OnSlashAttackExit()
	{
	}
	
	public override void SendEndEvents()
	{
	}
	
	public override bool CanDodge()
	{
		return true;
	}

	public override bool CanDodgeCharge()
	{
		return false;
	}

	public override bool IsLastComboHit()
	{
		return true;
	}
}

/// <summary>
/// The state used for emphasis on the last hit (sword not yet unsheathed).
/// </summary>
public class SwordAttackLastComboHitIdlePawnState : SwordAttackPawnState
{
	public SwordAttackLastComboHitIdlePawnState(int stateHash_, Pawn pawn_) : base(stateHash_, pawn_) {}

	public override void OnEnter(PawnState previousState)
	{
		base.OnEnter(previousState);

		// Fires after base.OnEnter, whose OnSlashStart is emptied here, so entering sends the
		// will-attack event without the controller's slash start.
		GameEventManager.PlayerWillSwordAttack();
	}

	public override void OnSlashStart()
	{
	}

	public override void OnSlashAttackExit()
	{
	}

	public override void SendEndEvents()
	{
	}

	public override bool CanDodge()
	{
		return true;
	}

	public override bool CanDodgeCharge()
	{
		return false;
	}

	public override bool IsLastComboHit()
	{
		return true;
	}
}

/// <summary>
/// The state used for ending the communication of the last hit.
/// </summary>
public class SwordAttackLastComboHitEndPawnState : SwordAttackPawnState
{
	public SwordAttackLastComboHitEndPawnState(int stateHash_, Pawn pawn_) : base(stateHash_, pawn_) {}	
	
	public override bool CanSlashImpulseReorient()
	{
		return false;
	}

	public override bool IsLastComboHit()
	{
		return true;
	}
}

/// <summary>
/// The state used while charging a slash strike.
/// </summary>
public class SwordChargeAttackPawnState : SwordAttackPawnState
{	
	public SwordChargeAttackPawnState(int stateHash_, Pawn pawn_) : base(stateHash_, pawn_) {}
	
	public override void OnEnter(PawnState previousState)
	{
		base.OnEnter(previousState);
		
		// The start event receives the charge ratio as it is on entry, before the player
		// controller applies the charge impulse.
		GameEventManager.PlayerSwordChargedAttackStart(pawn.pawnController.swordChargeRatio);
		pawn.playerPawn.playerPawnController.SwordChargeImpulse();
	}
	
	public override void OnExit(PawnState nextState)
	{
		base.OnExit(nextState);

		GameEventManager.PlayerSwordChargedAttackEnd();
	}

	public override void OnSlashStart()
	{
		// No camera shake, no particles because they come from the dash that preceeds this
	}

	public override void PlaySlashSound()
	{
		pawn.PlaySound(SoundEvent.SlashCharge);
	}

	public override void OnSwordActiveBeginAnimEvent(Object scriptableHitProperties)
	{
		HitProperties prop = null;
		// Exact equality: only a ratio of exactly 1 selects the full-charge properties, so 0.99
		// takes the not-full ones.
		if (1f == pawn.pawnController.swordChargeRatio)
		{
			prop = pawn.GetChargeFullHitProperties();
		}
		else
		{
			prop = pawn.GetChargeNotFullHitProperties();
		}

		if (prop != null)
		{
			pawn.pawnController.SetSwordHitProperties(prop);
			OnSwordActiveBeginAnimEvent();
		}
		else
		{
			// When the pawn has no charge-specific properties, this falls back to the animation's
			// own ScriptableHitProperties through the base path.
			base.OnSwordActiveBeginAnimEvent(scriptableHitProperties);
		}	
	}

	public override float GetSwordChargeRatio()
	{
		// Floored at 0.01 so a charged attack never reports 0, which is what a plain slash
		// returns; a ratio of 0 gives 0.01, 0.6 stays 0.6.
		return Mathf.Max(0.01f, pawn.pawnController.swordChargeRatio);
	}
	
	public override bool IsSwordChargeAttack()
	{
		return true;
	}
	
	public override bool ShouldMoveOnInput()
	{
		return false;
	}
	
	public override bool ShouldOrientOnMoveInput()
	{
		return false;
	}

	public override bool CanParry()
	{
		return false;
	}
	
	public override bool IsSlashing()
	{
		return true;
	}

	public override bool CanComboSlash()
	{
		return false;
	}
}

/// <summary>
/// Start of charging sword.
/// </summary>
public class SwordChargeStartPawnState : SwordUnsheathedPawnState
{	
	public SwordChargeStartPawnState(int stateHash_, Pawn pawn_) : base(stateHash_, pawn_) {}
	
	public override void OnEnter(PawnState previousState)
	{
		base.OnEnter(previousState);

		if (!pawn.IsEnemy())
		{
			// Passes the remaining charge time: with a max of 1.2 and a timer of 0.5 it sends 0.7,
			// and a timer of 1.5 is floored to 0.
			GameEventManager.SwordChargeStart(pawn.gameObject, Mathf.Max(0f, pawn.swordChargeTimeMax - pawn.pawnController.swordChargeTimer));
		}
	}
	
	public override void OnExit(PawnState nextState)
	{
		base.OnExit(nextState);

		// Unlike the idle state, a null next state sends no end event here.
		if (nextState != null && false == nextState.IsSwordCharging())
		{
			GameEventManager.SwordChargeEnd(pawn.gameObject);
		}
	}

	public override float GetMaxMoveSpeed()
	{
		return pawn.playerPawn.maxSwordChargeSpeed;
	}

	public override bool ShouldOrientOnMoveInput()
	{
		return false;
	}

	public override bool IsSwordCharging()
	{
		return true;
	}

	public override bool IsStartingSwordCharging()
	{
		return true;
	}
}

/// <summary>
/// Charging a slash strike.
/// </summary>
public class SwordChargeIdlePawnState : SwordUnsheathedPawnState
{	
	public SwordChargeIdlePawnState(int stateHash_, Pawn pawn_) : base(stateHash_, pawn_) {}
	
	public override void OnEnter(PawnState previousState)
	{
		base.OnEnter(previousState);
		
		// The loop sound starts only when arriving from no state or a non-charging one, so moving
		// between charging states such as start, idle and feint does not restart it.
		if (previousState == null || false == previousState.IsSwordCharging())
		{
			pawn.PlaySound(SoundEvent.SlashChargeLoop);
		}
	}

	public override void OnExit(PawnState nextState)
	{
		base.OnExit(nextState);

		// A null next state counts as leaving the charge, so the loop sound stops and the charge
		// end event fires.
		if (nextState == null || false == nextState.IsSwordCharging())
		{
			pawn.StopSound(SoundEvent.SlashChargeLoop);
			GameEventManager.SwordChargeEnd(pawn.gameObject);
		}
	}

	public override float GetMaxMoveSpeed()
	{
		return pawn.playerPawn.maxSwordChargeSpeed;
	}

	public override bool CanLockTarget()
	{
		// Target lock while charging is allowed only in close combat mode.
		if (UnitySingleton<GameManager>.Instance.closeCombatModeOn) // Close combat mode
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public override bool ShouldOrientOnMoveInput()
	{
		return true;
	}

	public override bool IsSwordCharging()
	{
		return true;
	}

	public override bool FaceMC()
	{
		return true;
	}
}

/// <summary>
/// Character feints its sword charged slash attack.
/// </summary>
public class SwordChargeFeintPawnState : SwordChargeIdlePawnState
{
	/// <summary>
	/// Inherits the idle charge behaviour, including its loop sound and exit checks.
	/// </summary>
	public SwordChargeFeintPawnState(int stateHash_, Pawn pawn_) : base(stateHash_, pawn_) {}

	public override bool IsFeintingSwordChargedAttack()
	{
		return true;
	}
}

/// <summary>
/// Character dash forward during sword slash charged attack.
/// </summary>
public class SwordChargeAttackDashPawnState : SwordUnsheathePawnState
{	
	public SwordChargeAttackDashPawnState(int stateHash_, Pawn pawn_) : base(stateHash_, pawn_) {}

	public override void OnEnter(PawnState previousState)
	{
		base.OnEnter(previousState);

		if (pawn.IsEnemy())
		{
			// Enemies dash on the nav mesh at the generic charged-dash speed, 50.
			pawn.navMeshAgent.speed = AIPawn.GetGenericFloatSpeed(AIPawn.EAIPawnSpeed.ChargedSwordAttackDash);
		}
	}

	public override void OnExit(PawnState nextState)
	{
		base.OnExit(nextState);

		if (pawn.IsEnemy())
		{
			// Resets to maxRunSpeed, not to whatever speed the agent had before entering.
			pawn.navMeshAgent.speed = pawn.maxRunSpeed;
		}
	}

	public override bool FaceMC()
	{
		return true;
	}

	public override bool IsDashing()
	{
		return true;
	}

	public override bool IsSwordCharging()
	{
		return true;
	}

	public override bool IsSwordChargeAttack()
	{
		return true;
	}
}

/// <summary>
/// Character start dash forward during sword slash charged attack.
/// </summary>
public class SwordChargeAttackDashStartPawnState : SwordChargeAttackDashPawnState
{	
	public SwordChargeAttackDashStartPawnState(int stateHash_, Pawn pawn_) : base(stateHash_, pawn_) {}

	public override void OnEnter(PawnState previousState)
	{
		base.OnEnter(previousState);

		// Dash states report IsSwordCharging, so leaving idle for this state keeps the loop sound
		// going; this state stops it and sends SwordChargeEnd itself.
		if (previousState != null && previousState.IsSwordCharging())
		{
			pawn.StopSound(SoundEvent.SlashChargeLoop);
			GameEventManager.SwordChargeEnd(pawn.gameObject);
		}
	}

	public override bool IsDashing()
	{
		// Still counts as charging and as a charge attack, but not yet as dashing.
		return false;
	}
}
