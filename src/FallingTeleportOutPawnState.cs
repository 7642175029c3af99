/*
 * Departure half of the fall teleport. At the visibility point it hides the pawn and applies
 * freefall damage. At the teleport point it moves the pawn to its last valid position, sets the
 * teleport-in trigger and starts hit-recover mode. After a game reset these steps are skipped, and
 * exit shows the pawn again and clears the trigger.
 */
using UnityEngine;

public class FallingTeleportOutPawnState : FallingTeleportPawnState
{
    public FallingTeleportOutPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {

    }

    public override string GetVFXGoName()
    {
        return "VFX/VFX_MC_Teleport_Out";
    }

    public override void OnExitGameResetted()
    {
        // The flag only says the 0.25 mark was reached, since the hide may have returned early
        // after a reset; the pawn is shown in either case.
        if (visibilityChanged)
        {
            Helper.SetPawnVisible(pawn.gameObject, true);
        }
        pawn.pawnController.ResetAnimTrigger(HashManager.Instance.TFallingTeleportIn);
    }

    public override void OnVisibilityChange()
    {
        if (gameResetted)
            return;
        
        Helper.SetPawnVisible(pawn.gameObject, false);

        // Damage goes straight to the damageable with no HitResolution, so it skips the state's
        // ProcessDamageResolution checks.
        pawn.damageable.ApplyDamageDirect(Tweakables.instance.mcSettings.freefallDamage, 1, (HitResolution)null);
    }

    public override void OnTeleport()
    {
        // A reset stops the move to the last valid position, so the pawn is not teleported back
        // into the new game.
        if (gameResetted)
            return;
        
        pawn.pawnController.TeleportLastValidPosition();
        pawn.pawnController.SetAnimTrigger(HashManager.Instance.TFallingTeleportIn);
        pawn.pawnController.SetHitRecoverMode(5);
    }
}
