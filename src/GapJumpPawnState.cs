/*
 * Marks the pawn as jumping and invincible for a gap jump; entering and exiting add nothing to the
 * base state.
 */
using UnityEngine;

public class GapJumpPawnState : PawnState {

    public GapJumpPawnState(int stateHash_, Pawn pawn_) : base(stateHash_, pawn_) {

    }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);
    }

    public override void OnExit(PawnState nextState)
    {
        base.OnExit(nextState);
    }

    public override bool IsInvicible()
    {
        return true;
    }

    public override bool IsJumping() {
        return true;
    }
}
