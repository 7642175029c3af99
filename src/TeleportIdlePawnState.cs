/*
 * Middle step of an AI teleport. Each update sets the global dissolve to the inherited effect's
 * timeline. Once that timeline reaches 1, it sets the TTeleportEnd trigger on each update after
 * that.
 */
using UnityEngine;

public class TeleportIdlePawnState : TeleportPawnState
{
    public TeleportIdlePawnState(int stateHash_, Pawn pawn_, AIMoveClipInfos clipInfos = null)
        : base(stateHash_, pawn_, clipInfos)
    {
        
    }

    public override string GetVFXGoName()
    {
        return "VFX/VFX_NPC_Teleport_In";
    }

    public override void Update()
    {
        base.Update();
        pawn.aiPawn.guardianRenderer.SetGlobalDissolve(teleportController.timeline);
        // The check is at or above 1, so the end trigger fires on the first update where the
        // effect timeline completes.
        if (teleportController.timeline >= 1)
        {
            pawn.pawnController.SetAnimTrigger(UnitySingleton<HashManager>.Instance.TTeleportEnd);
        }
    }
}
