/*
 * Builds the state set for an AI-driven pawn. The states from the base PawnStateController are
 * added first, then a fixed list of HashManager.Instance state identifiers, each passed to
 * AddState in the order written.
 */
using UnityEngine;

public class AIPawnStateController : PawnStateController
{
	public override void InitPawnStates()
	{
		// Keeps the base registrations. NPCWisePawnStateController calls this method in turn, so
		// its own states are added after both of these sets.
		base.InitPawnStates ();
		AddState(HashManager.Instance.NormalIdle);
		AddState(HashManager.Instance.SGuardStart);
		AddState(HashManager.Instance.SGuardIdle);
		AddState(HashManager.Instance.SGuardEnd);
		AddState(HashManager.Instance.SGuardHit);
		AddState(HashManager.Instance.SReceiveHit);
		AddState(HashManager.Instance.SGroundHit);
		AddState(HashManager.Instance.SGroundIdle);
		AddState(HashManager.Instance.SGroundStandUp);
		AddState(HashManager.Instance.Sweakened1Start);
		AddState(HashManager.Instance.Sweakened2Idle);
		AddState(HashManager.Instance.Sweakened3End);
		AddState(HashManager.Instance.Sregeneration);
		AddState(HashManager.Instance.SChangePhase);
		AddState(HashManager.Instance.SGameOver);
		AddState(HashManager.Instance.SParryHitToIdle);
		AddState(HashManager.Instance.SStun);
		AddState(HashManager.Instance.SMelee);
		AddState(HashManager.Instance.SInGameSequence);
	}
}
