/*
 * Start of an AI teleport. On entry it starts the inherited teleport-in effect and switches the
 * guardian renderer to manual dissolve. Each update then sets the global dissolve to that effect's
 * timeline.
 */
using UnityEngine;

public class TeleportStartPawnState : TeleportPawnState
{
    public TeleportStartPawnState(int stateHash_, Pawn pawn_, AIMoveClipInfos clipInfos = null)
        : base(stateHash_, pawn_, clipInfos)
    {
        
    }

    public override string GetVFXGoName()
    {
        return "VFX/VFX_NPC_Teleport_In";
    }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);
        teleportController.StartFX();
        // The manual dissolve stays on through the later teleport states; TeleportEndPawnState
        // switches it off on exit.
        pawn.aiPawn.guardianRenderer.SetManualDissolve(true);
    }

    public override void Update()
    {
        base.Update();

        // Dissolve follows the effect's timeline, not the animator time used by the quick variant.
        pawn.aiPawn.guardianRenderer.SetGlobalDissolve(teleportController.timeline);
    }
}
