using UnityEngine;

public class NormalIdlePawnState : NormalPawnState
{
    /// <summary>If the last state is invincible we need to handle it.</summary>
    private bool enteredFromInvincibleState;

    public NormalIdlePawnState(int stateHash_, Pawn pawn_) : base(stateHash_, pawn_) { }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);

        // An awake enemy that comes from an invincible state stays invincible through this idle
        // until the state is left.
        if (pawn.IsEnemy() && previousState != null && previousState.IsInvicible() && ((AIPawnController)pawn.pawnController).hasWokenUp)  
        {
            enteredFromInvincibleState = true;
            //For now only AI is concerned.
        }
        else
        {
            enteredFromInvincibleState = false;
        }
    }

    public override bool IsDefaultState()
    {
        return true;
    }

    public override bool IsInvicible()
    {
        return enteredFromInvincibleState;
    }
}
