/*
 * Arrival half of the fall teleport. At the teleport point it sets the falling-teleport end
 * trigger, and on exit it puts the pawn into hit-recover mode for the stand-up time. After a game
 * reset it skips the trigger and instead shows the pawn and clears that trigger on exit.
 */
using UnityEngine;

public class FallingTeleportInPawnState : FallingTeleportPawnState
{
    public FallingTeleportInPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {

    }

    public override void OnExit(PawnState nextState)
    {
        base.OnExit(nextState);
        // This runs after base.OnExit, so the recover mode is set even when the base calls the
        // hooks late.
        pawn.pawnController.SetHitRecoverMode(Tweakables.instance.mcSettings.standUpRecoverModeTime);
    }

    public override void OnExitGameResetted()
    {
        // The flag is still false when the 0.25 mark was never passed; the pawn is then shown
        // whatever the game sub-state is.
        if (!visibilityChanged)
        {
            Helper.SetPawnVisible(pawn.gameObject, true);
        }
        pawn.pawnController.ResetAnimTrigger(HashManager.Instance.TFallingTeleportEnd);
    }

    public override string GetVFXGoName()
    {
        return "VFX/VFX_MC_Teleport_In";
    }

    public override void OnVisibilityChange()
    {
        // During an in-game sequence the pawn's visibility is left unchanged.
        if (UnitySingleton<GameManager>.Instance.gameSubState != GameSubState.InGameSequence)
        {
            Helper.SetPawnVisible(pawn.gameObject, true);   
        }
    }

    public override void OnTeleport()
    {
        // After a reset the end trigger is not set, and OnExitGameResetted clears it instead.
        if (gameResetted)
            return;
        pawn.pawnController.SetAnimTrigger(HashManager.Instance.TFallingTeleportEnd);
    }
}
