/*
 * Holds a pawn in a game-over automatic sequence. Input neither moves nor orients it, it does not
 * avoid penetrating other pawns, and it cannot start a death animation. Leaving the state raises
 * GameOverEnd, but only for pawns that are not enemies.
 */
using UnityEngine;

public class GameOverPawnState : PawnState
{
    public GameOverPawnState(int stateHash_, Pawn pawn_) : base(stateHash_, pawn_) { }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);
    }
    
    public override void OnExit(PawnState nextState)
    {
        base.OnExit(nextState);
        // Enemies also pass through this state, but only a non-enemy pawn ends the game-over.
        if (!pawn.IsEnemy())
        {
            GameEventManager.GameOverEnd();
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

    public override bool CanTriggerDeathAnimation()
    {
        return false;
    }

}
