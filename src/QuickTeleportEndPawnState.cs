/*
 * Reverse of the quick teleport start on an AI pawn. Each update sets the global dissolve to one
 * minus the layer 0 normalized time. On exit, manual and global dissolve are both switched off.
 * UseVFX returns false.
 */
using UnityEngine;

public class QuickTeleportEndPawnState : TeleportPawnState
{
    public QuickTeleportEndPawnState(int stateHash_, Pawn pawn_, AIMoveClipInfos clipInfos = null)
        : base(stateHash_, pawn_, clipInfos)
    {
        
    }

    public override void OnExit(PawnState nextState)
    {
        // Dissolve is turned off before base.OnExit, so the base exit events fire after the
        // renderer is restored.
        pawn.aiPawn.guardianRenderer.SetManualDissolve(false);
        pawn.aiPawn.guardianRenderer.SetGlobalDissolve(false);
        base.OnExit(nextState);
    }

    public override void Update()
    {
        base.Update();

        Animator animator = pawn.animator;
        // The animator-state choice matches PawnState.GetAnimatorState for layer 0.
        AnimatorStateInfo animatorStateInfo = animator.IsInTransition(0) ? animator.GetNextAnimatorStateInfo(0) : animator.GetCurrentAnimatorStateInfo(0);
        float time = animatorStateInfo.normalizedTime;

        // Example: a normalized time of 0.25 gives a dissolve of 0.75, falling toward 0 as the
        // clip plays.
        pawn.aiPawn.guardianRenderer.SetGlobalDissolve(1-time);
    }

    public override bool UseVFX()
    {
        return false;
    }
}
