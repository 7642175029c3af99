/*
 * Normal walking state that adds nothing to NormalPawnState.
 */
using UnityEngine;

public class NormalWalkPawnState : NormalPawnState
{
    public NormalWalkPawnState(int stateHash_, Pawn pawn_) : base(stateHash_, pawn_) { }
}
