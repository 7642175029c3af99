/*
 * On entering its state, forwards endStateIsGround for the linked pawn of the nearest parent
 * IGSPawnController; does nothing without one.
 */
using UnityEngine;

public class IGSOverridePawnEndStateSMB : StateMachineBehaviour
{
    public bool endStateIsGround;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        IGSPawnController controller = animator.GetComponentInParent<IGSPawnController>();
        if (controller != null)
            GameEventManager.OverrideIGSPawnEndState(controller.linkedPawn, endStateIsGround);
    }
}
