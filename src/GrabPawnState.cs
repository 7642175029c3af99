/*
 * Puts a grabbed pawn into an automatic sequence. Input neither moves nor orients it, it does not
 * avoid penetrating other pawns, and it cannot start a death animation.
 */
using UnityEngine;

public class GrabPawnState : PawnState
{
    public GrabPawnState(int stateHash_, Pawn pawn_) : base(stateHash_, pawn_) { }
    
    public override bool ShouldMoveOnInput()
    {
        return false;
    }

    public override bool ShouldOrientOnMoveInput ()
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
