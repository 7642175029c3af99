/*
 * Automatic in-game sequence state that blocks input movement and orientation, penetration
 * avoidance against other pawns, and death animations.
 */
using UnityEngine;

public class InGameSequencePawnState : PawnState
{
    public InGameSequencePawnState(int stateHash_, Pawn pawn_) : base(stateHash_, pawn_) { }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);
    }

    public override void OnExit(PawnState nextState)
    {
        base.OnExit(nextState);
        // The pawn is forced visible again on exit, whatever visibility the sequence left it with.
        Helper.SetPawnVisible(this.pawn.gameObject, true);
    }

    public override bool ShouldMoveOnInput()
    {
        return false;
    }

    public override bool ShouldOrientOnMoveInput()
    {
        return false;
    }

    public override bool ShouldAvoidCollisionPenetratingOtherPawn()
    {
        return false;
    }

    public override bool IsInAutomaticSequence()
    {
        return true;
    }

    public override bool CanTriggerDeathAnimation()
    {
        return false;
    }
}
