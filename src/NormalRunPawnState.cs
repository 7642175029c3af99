/*
 * Running state that sets the nav-mesh speed to max run speed when the pawn has an agent. Enemies
 * always orient on travel, and other pawns use the base rule.
 */
using UnityEngine;

public class NormalRunPawnState : NormalPawnState
{
    public NormalRunPawnState(int stateHash_, Pawn pawn_) : base(stateHash_, pawn_) { }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);
        if (pawn.navMeshAgent != null)
        {
            // Pawns without a NavMeshAgent are skipped.
            pawn.navMeshAgent.speed = pawn.maxRunSpeed;
        }
    }

    public override bool ShouldOrientOnTravel()
    {
        return pawn.IsEnemy() ? true : base.ShouldOrientOnTravel();
    }
}
