/*
 * Builds the state set for the gun-based player pawn. The base PawnStateController states come
 * first, then the gun aiming and charging, sword attack, dodge, parry, hit, ground and in-game
 * sequence states from HashManager.Instance, added in the order written.
 */
using UnityEngine;

public class FSPlayerPawnStateController : PawnStateController
{
	public override void InitPawnStates()
	{
		base.InitPawnStates ();
		AddState(HashManager.Instance.GunIdle);
		AddState(HashManager.Instance.GunAim);
		AddState(HashManager.Instance.GunChargeStartState);
		AddState(HashManager.Instance.GunChargeIdleState);
		AddState(HashManager.Instance.GunChargeShootState);
		AddState(HashManager.Instance.SwordAttack);
		AddState(HashManager.Instance.DodgeCharging);
		AddState(HashManager.Instance.Dodging);
		AddState(HashManager.Instance.DodgeInstantGunState);
		// SReceiveHit, SInGameSequence and the three ground states are also registered by
		// AIPawnStateController.
		AddState(HashManager.Instance.SReceiveHit);
		AddState(HashManager.Instance.ParryStartState);
		AddState(HashManager.Instance.ParryIdleState);
		AddState(HashManager.Instance.ParryHitState);
		AddState(HashManager.Instance.ParryEndState);
		AddState(HashManager.Instance.SParriedRecover);
		AddState(HashManager.Instance.SInGameSequence);
		AddState(HashManager.Instance.SGroundHit);
		AddState(HashManager.Instance.SGroundIdle);
		AddState(HashManager.Instance.SGroundStandUp);
	}
}
