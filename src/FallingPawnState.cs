using UnityEngine;

/// <summary>
/// Base of all falling states. It flags the pawn as falling, ignores movement input and stops a
/// death animation from being triggered while the pawn falls.
/// </summary>
public class FallingPawnState : PawnState
{
    public FallingPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {

    }

    public override bool IsFalling()
    {
        return true;
    }

    public override bool CanTriggerDeathAnimation()
    {
        return false;
    }

    public override bool ShouldMoveOnInput()
    {
        return false;
    }
}
