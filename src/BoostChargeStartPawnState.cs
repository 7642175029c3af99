/*
 * First step of a boost charge. On entry it clears the boost-charge end trigger after the usual
 * PawnState entry work.
 */
using UnityEngine;

public class BoostChargeStartPawnState : BoostChargePawnState
{
    public BoostChargeStartPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {

    }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);

        // Resetting the Animator trigger cancels a TBoostChargeEnd left set from earlier, so it
        // cannot carry into this new charge.
        pawn.pawnController.ResetAnimTrigger(UnitySingleton<HashManager>.Instance.TBoostChargeEnd);
    }
}
