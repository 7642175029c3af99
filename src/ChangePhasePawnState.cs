/*
 * Automatic state used while a phase changes. Movement input is ignored and overlap avoidance with
 * other pawns is off. Non-enemy pawns are hidden while it lasts. For an enemy, leaving the state
 * raises the phase-change-end event instead.
 */
using UnityEngine;

public class ChangePhasePawnState : PawnState
{
    public ChangePhasePawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {

    }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);

        // Only non-enemy pawns are hidden here, and OnExit shows them again in its else branch, so
        // both checks must keep the same condition.
        if (!pawn.IsEnemy())
        {
            Helper.SetPawnVisible(pawn.gameObject, false);
        }
    }

    public override void OnExit(PawnState nextState)
    {
        base.OnExit(nextState);

        // Enemies were never hidden, so on exit they only signal the end of the phase change.
        if (pawn.IsEnemy())
        {
            GameEventManager.ChangePhaseEnd();
        }
        else
        {
            Helper.SetPawnVisible(pawn.gameObject, true);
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

    /// <summary>
    /// Returning false lets the pawn overlap other pawns during the sequence.
    /// </summary>
    public override bool ShouldAvoidCollisionPenetratingOtherPawn()
    {
        return false;
    }

    public override bool IsInAutomaticSequence()
    {
        return true;
    }
}
