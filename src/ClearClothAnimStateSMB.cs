/*
 * Animator state behaviour that, on entering its state, finds a ClothHandler under the animator
 * and caches the Cloth on that same object. Its update and exit callbacks do nothing.
 */
using UnityEngine;

public class ClearClothAnimStateSMB : StateMachineBehaviour {

    private ClothHandler clothHandler
    {
        get;
        set;
    }
    private Cloth cloth
    {
        get;
        set;
    }

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        clothHandler = animator.GetComponentInChildren<ClothHandler>();
        // When no handler is found, cloth keeps whatever an earlier entry cached.
        if(clothHandler)
        {
            cloth = clothHandler.GetComponent<Cloth>();
        }
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
