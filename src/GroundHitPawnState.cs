/*
 * Ground state for a knocked-down pawn. For a player it raises the hit event and sound on entry,
 * and on exit it turns root motion back on for every pawn.
 */
using UnityEngine;

public class GroundHitPawnState : GroundPawnState
{
    public GroundHitPawnState(int stateHash_, Pawn pawn_) : base(stateHash_, pawn_) { }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);
        if (!pawn.IsEnemy())
        {
            // When the player went down for a reason other than a hit, the hit event and sound are
            // skipped; the flag is then cleared so it affects this one entry only.
            if (!pawn.playerPawn.playerPawnController.hitGroundNotFromHit)
            {
                GameEventManager.ReceiveHit(pawn.gameObject);
                pawn.PlaySound(SoundEvent.ReceiveHit);
            }
            pawn.playerPawn.playerPawnController.hitGroundNotFromHit = false;
        }
    }

    public override void OnExit(PawnState nextState)
    {
        base.OnExit(nextState);
        // Root motion is enabled again on exit whether or not it was turned off.
        pawn.rootMotionController.disabled = false;
    }
}
