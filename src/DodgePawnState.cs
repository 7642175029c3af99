/*
 * Abstract base for dodge states. Movement input neither moves nor turns the pawn, and the dodge
 * indicator may be shown.
 */
using UnityEngine;

public abstract class DodgePawnState : PawnState
{
    public DodgePawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {

    }

    public override bool ShouldMoveOnInput()
    {
        return false;
    }

    public override bool ShouldOrientOnMoveInput()
    {
        return false;
    }
    
    /// <summary>
    /// Only dodge states turn this on; PawnState returns false.
    /// </summary>
    public override bool CanShowDodgeIndicator()
    {
        return true;
    }
}
