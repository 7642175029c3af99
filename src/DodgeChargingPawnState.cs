/*
 * Player dodge charge in progress. On entry it raises the charge-start event and starts a looping
 * sound, and exit raises the charge-end event and stops that sound. The maximum charge time it
 * sends depends on close-combat mode. Each frame adds the elapsed time to the controller's dodge
 * timer.
 */
using UnityEngine;

public class DodgeChargingPawnState : DodgePawnState
{
    public DodgeChargingPawnState(int stateHash_, Pawn pawn_)
        : base(stateHash_, pawn_)
    {

    }

    public override void OnEnter(PawnState previousState)
    {
        base.OnEnter(previousState);

        // With close-combat mode on, the close-combat maximum is sent, otherwise
        // dodgeChargeTimeMax; both are read from pawn.playerPawn, so this state needs a player
        // pawn.
        float maxChargeTime = UnitySingleton<GameManager>.Instance.closeCombatModeOn ? pawn.playerPawn.closeCombatDodgeChargeTimeMax : pawn.playerPawn.dodgeChargeTimeMax;
        GameEventManager.DodgeChargeStart(pawn.gameObject, maxChargeTime);

        pawn.PlaySound(SoundEvent.DodgeChargeLoop);
    }

    public override void OnExit(PawnState nextState)
    {
        base.OnExit(nextState);

        // The end event and sound stop match the start event and sound in OnEnter one for one.
        GameEventManager.DodgeChargeEnd(pawn.gameObject);

        pawn.StopSound(SoundEvent.DodgeChargeLoop);
    }

    /// <summary>
    /// Unlike the other dodge states, this one turns the pawn toward move input while charging.
    /// </summary>
    public override bool ShouldOrientOnMoveInput()
    {
        return true;
    }

    public override bool CanLockTarget()
    {
        // Target lock is allowed only while close-combat mode is on.
        if(UnitySingleton<GameManager>.Instance.closeCombatModeOn)
            return true;
        return false;
    }

    public override bool CanDodge()
    {
        return true;
    }

    public override bool IsDodgingCharge()
    {
        return true;
    }

    public override void Update()
    {
        // Frame time builds up here each frame, and this state does not reset the timer.
        pawn.playerPawn.playerPawnController.dodgeTimer += Time.deltaTime;
    }

    public override bool CanPrepareSlash()
    {
        return true;
    }
}
