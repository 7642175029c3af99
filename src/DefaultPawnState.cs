/*
 * Concrete state with no overrides, so every query answers with the PawnState default.
 */
using UnityEngine;

public class DefaultPawnState : PawnState
{
    public DefaultPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {

    }
}
