/*
 * Behavior-tree condition that tests what the arena player pawn is doing, chosen by action. It
 * looks up the PlayerPawnController once in OnAwake and reads its state on each update.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class CPlayerAction : Conditional
{
	public enum EPlayerAction
	{
		None,
		Shooting,
		ChargingGun,
		Slashing,
		ChargingSword,
		ReceivingSpecialHit
	}

	private PlayerPawnController playerController;

	public EPlayerAction action;

	public override void OnAwake()
	{
		if (playerController == null)
		{
			playerController = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).GetComponent<PlayerPawnController>();
		}
	}

	public override TaskStatus OnUpdate()
	{
		bool isDoingAction = false;
		switch (action)
		{
		case EPlayerAction.Shooting:
			isDoingAction = playerController.shootContinuousOn;
			break;
		case EPlayerAction.ChargingGun:
			// Needs gun charging and the gun locator facing this object. Both vectors are unit
			// length, so a dot product above 0.7 means an angle under about 45.6 degrees.
			isDoingAction = playerController.pawnStateController.currentState.IsGunCharging() && Vector3.Dot(playerController.gunLocator.forward, (base.transform.position - playerController.transform.position).normalized) > 0.7f;
			break;
		case EPlayerAction.Slashing:
			isDoingAction = playerController.pawnStateController.currentState.IsSlashing();
			break;
		case EPlayerAction.ChargingSword:
			isDoingAction = playerController.pawnStateController.currentState.IsSwordCharging();
			break;
		case EPlayerAction.ReceivingSpecialHit:
			isDoingAction = playerController.pawnStateController.currentState.IsPlayingHitSpecialRelatedAnimation();
			break;
		default:
			// None succeeds only when the player is doing none of the four actions above: not
			// shooting, charging the gun, slashing or charging the sword. A special-hit reaction
			// is not checked here.
			isDoingAction = !playerController.shootContinuousOn && !playerController.pawnStateController.currentState.IsGunCharging() && !playerController.pawnStateController.currentState.IsSlashing() && !playerController.pawnStateController.currentState.IsSwordCharging();
			break;
		}
		return (!isDoingAction) ? TaskStatus.Failure : TaskStatus.Success;
	}
}
