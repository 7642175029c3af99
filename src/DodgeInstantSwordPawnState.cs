/*
 * Instant sword dodge. It plays the Dodge sound in place of the DodgeCharge sound that
 * DodgingPawnState plays by default.
 */
using UnityEngine;

public class DodgeInstantSwordPawnState : DodgingPawnState
{
    public DodgeInstantSwordPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {

    }

    public override void PlayDodgeSound()
    {
        pawn.PlaySound(SoundEvent.Dodge);
    }
}
