/*
 * Falling state with no behaviour beyond FallingPawnState.
 */
using UnityEngine;

public class FallingIdlePawnState : FallingPawnState
{
    public FallingIdlePawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {

    }
}
