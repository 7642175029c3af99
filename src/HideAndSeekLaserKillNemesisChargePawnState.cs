/*
 * Charge variant of the hide-and-seek laser state. After the shared update, once state 0 of the
 * current animator state is more than 95% through, the head-look target is set to 2 units in front
 * of the pawn. Nothing extra happens while the time scale is zero.
 */
using UnityEngine;

public class HideAndSeekLaserKillNemesisChargePawnState : HideAndSeekLaserKillNemesisPawnState {
    public HideAndSeekLaserKillNemesisChargePawnState(int stateHash_, Pawn pawn_, AIMoveClipInfos clipInfos = null)
        : base(stateHash_, pawn_, clipInfos) { }

    public override void Update()
    {
        base.Update();

        if (TimeManager.timeScale == 0f)
        {
            return;
        }

        if (nemesisPawnController.pawnStateController.currentState.GetAnimatorState(0).normalizedTime > .95f)
        {
            nemesisPawnController.headLookController.target = pawn.transform.position + pawn.transform.forward * 2f;
        }
    }
}
