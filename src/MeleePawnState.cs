/*
 * Melee attack state run as an automatic sequence that blocks input movement and orientation and
 * does not avoid penetrating other pawns. For non-enemies only, entry sends SwordAnimStart, and
 * exit sends SwordAnimEnd followed by MeleeEnd.
 */
using UnityEngine;

public class MeleePawnState : PawnState
{
    public MeleePawnState(int stateHash_, Pawn pawn_) : base(stateHash_, pawn_) { }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);
        // Sword animation events are sent only for non-enemy pawns, both here and on exit.
        if (!pawn.IsEnemy())
        {
            GameEventManager.SwordAnimStart(pawn.gameObject);
        }
    }

    public override void OnExit(PawnState nextState)
    {
        base.OnExit(nextState);
        if (!pawn.IsEnemy())
        {
            GameEventManager.SwordAnimEnd(pawn.gameObject);
            GameEventManager.MeleeEnd();
        }
    }

    public override bool ShouldMoveOnInput()
    {
        return false;
    }

    public override bool ShouldOrientOnMoveInput()
    {
        return false;
    }

    public override bool ShouldAvoidCollisionPenetratingOtherPawn()
    {
        return false;
    }

    public override bool IsInAutomaticSequence()
    {
        return true;
    }
}
