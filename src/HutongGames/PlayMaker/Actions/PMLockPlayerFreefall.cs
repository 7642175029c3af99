/*
 * Sets the current player pawn's lockFreefall flag to lockFreeFall on entry, and does nothing when
 * there is no player pawn.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Player")]
    public class PMLockPlayerFreefall : PMBossAction
    {
        public bool lockFreeFall = true;

        public override void OnEnter()
        {
            PlayerPawn pawn = UnitySingleton<PawnManager>.Instance.GetCurrentPlayerPawn();
            if (pawn != null)
            {
                pawn.playerPawnController.lockFreefall = lockFreeFall;
            }
        }
    }
}
