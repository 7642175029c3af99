/*
 * When its animator state begins, tells the game manager the cutscene is ending, passing a delay
 * for the end.
 */
using UnityEngine;

public class CutsceneLastAnimStateSMB : StateMachineBehaviour {

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if ( UnitySingleton<GameManager>.IsAvailable() )
        {
            // Length 10, fade-out 2 and stay-to-black 3 give 10 - 2 - 1.5 = 6.5.
            UnitySingleton<GameManager>.Instance.EndOfCutscene(stateInfo.length - Tweakables.instance.gameStateSettings._fadeOut - Tweakables.instance.gameStateSettings._stayToBlack * 0.5f);
        }
        base.OnStateEnter(animator, stateInfo, layerIndex);
    }
 }
