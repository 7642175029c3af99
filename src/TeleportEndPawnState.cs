/*
 * End of an AI teleport. On entry it starts the inherited teleport effect, named here as the out
 * effect. Each update sets the global dissolve to one minus the layer 0 normalized time. On exit,
 * manual and global dissolve are switched off before the base exit runs.
 */
using UnityEngine;

public class TeleportEndPawnState : TeleportPawnState
{
    public TeleportEndPawnState(int stateHash_, Pawn pawn_, AIMoveClipInfos clipInfos = null)
        : base(stateHash_, pawn_, clipInfos)
    {
        
    }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);
        // The effect starts after base.OnEnter. GetVFXGoName supplies the name of the effect
        // object for this state.
        teleportController.StartFX();
    }

    public override void OnExit(PawnState nextState)
    {
        // This undoes the manual dissolve that TeleportStartPawnState switches on at entry.
        pawn.aiPawn.guardianRenderer.SetManualDissolve(false);
        pawn.aiPawn.guardianRenderer.SetGlobalDissolve(false);
        base.OnExit(nextState);
    }

    public override string GetVFXGoName()
    {
        return "VFX/VFX_NPC_Teleport_Out";
    }

    public override void Update()
    {
        base.Update();

        Animator animator = pawn.animator;
        AnimatorStateInfo animatorStateInfo = animator.IsInTransition(0) ? animator.GetNextAnimatorStateInfo(0) : animator.GetCurrentAnimatorStateInfo(0);
        float time = animatorStateInfo.normalizedTime;
        // Example: a normalized time of 0.6 gives a dissolve of 0.4.
        pawn.aiPawn.guardianRenderer.SetGlobalDissolve(1 - time);
    }
}
