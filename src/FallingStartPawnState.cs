/*
 * Falling state with no behaviour beyond FallingPawnState.
 */
using UnityEngine;

public class FallingStartPawnState : FallingPawnState
{
    public FallingStartPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {

    }
}
