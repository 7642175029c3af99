/*
 * Last step of a boost charge. It keeps the shared boost-charge rules and also lets the pawn
 * parry.
 */
using UnityEngine;

public class BoostChargeEndPawnState : BoostChargePawnState
{
    public BoostChargeEndPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {

    }

    public override bool CanParry()
    {
        return true;
    }
}
