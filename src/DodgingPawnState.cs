/*
 * Active dodge for a player pawn. It plays a dodge sound on entry, reports itself as dodging,
 * blocks a further dodge, and clears the controller's dodgeStateOn flag on exit.
 */
using UnityEngine;

public class DodgingPawnState : DodgePawnState
{
    public DodgingPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {

    }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);

        // The sound is chosen through the virtual PlayDodgeSound, so subclasses change only the
        // sound and keep the rest of entry.
        PlayDodgeSound();
    }

    public override void OnExit(PawnState nextState)
    {
        base.OnExit(nextState);
        // PawnState.OnEnter treats this flag, when it is still set as the pawn enters a
        // non-dodging state, as an interrupted dodge.
        pawn.playerPawn.playerPawnController.dodgeStateOn = false;
    }

    public virtual void PlayDodgeSound()
    {
        pawn.PlaySound(SoundEvent.DodgeCharge);
    }

    public override bool IsDodging()
    {
        return true;
    }

    public override bool CanDodge()
    {
		return false;
	}
}
