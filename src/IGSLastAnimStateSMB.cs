using UnityEngine;

#if UNITY_EDITOR
using UnityEditor.SceneManagement;
#endif

public class IGSLastAnimStateSMB : StateMachineBehaviour
{
    public GameState gameStateToTrigger;

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEventManager.IGSLastAnimEnd();
        if (gameStateToTrigger != GameState.None)
            GameEventManager.RequestChangeGameState(gameStateToTrigger);
    }
}
