/*
 * Shared rules for every boost-charge state. Movement input neither moves nor turns the pawn, but
 * target lock and dodging stay available. OnEnter and OnExit only forward to PawnState, so the
 * enter and exit events of the base still fire.
 */
using UnityEngine;

public class BoostChargePawnState : PawnState
{
    public BoostChargePawnState(int stateHash_, Pawn pawn_)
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

    /// <summary>
    /// Both movement flags are false, so the pawn holds position and facing against move input
    /// while charging.
    /// </summary>
    public override bool ShouldMoveOnInput()
    {
        return false;
    }

    public override bool ShouldOrientOnMoveInput()
    {
        return false;
    }

    public override bool CanLockTarget()
    {
        return true;
    }

    public override bool CanDodge()
    {
        return true;
    }
}
