/*
 * State for a dead pawn. It marks itself as an automatic sequence and keeps every other PawnState
 * default. Its enter and exit only forward to the base.
 */
using UnityEngine;

public class DeadPawnState : PawnState
{
    public DeadPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {

    }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);
    }

    public override void OnExit(PawnState nextState)
    {
        base.OnExit(nextState);
    }

    public override bool IsInAutomaticSequence()
    {
        return true;
    }
}
