/*
 * Held step of a boost charge. Only this boost-charge state reports the pawn as boost charging,
 * and it also allows parrying.
 */
using UnityEngine;

public class BoostChargeIdlePawnState : BoostChargePawnState
{
    public BoostChargeIdlePawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {

    }

    public override bool IsBoostCharging()
    {
        return true;
    }

    public override bool CanParry()
    {
        return true;
    }
}
