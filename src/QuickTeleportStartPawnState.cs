/*
 * Start of a quick teleport on an AI pawn. On entry the guardian renderer switches to manual
 * dissolve. Each update sets the global dissolve to the layer 0 normalized time, and UseVFX
 * returns false.
 */
using UnityEngine;

public class QuickTeleportStartPawnState : TeleportPawnState
{
    public QuickTeleportStartPawnState(int stateHash_, Pawn pawn_, AIMoveClipInfos clipInfos = null)
        : base(stateHash_, pawn_, clipInfos)
    {
        
    }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);
        // Manual dissolve is set after base.OnEnter; QuickTeleportEndPawnState turns it off on
        // exit.
        pawn.aiPawn.guardianRenderer.SetManualDissolve(true);
    }

    public override void Update()
    {
        base.Update();

        Animator animator = pawn.animator;
        AnimatorStateInfo animatorStateInfo = animator.IsInTransition(0) ? animator.GetNextAnimatorStateInfo(0) : animator.GetCurrentAnimatorStateInfo(0);
        float time = animatorStateInfo.normalizedTime;
        // Example: a normalized time of 0.4 sets the dissolve to 0.4, rising as the clip plays.
        pawn.aiPawn.guardianRenderer.SetGlobalDissolve(time);
    }

    public override bool UseVFX()
    {
        return false;
    }
}
