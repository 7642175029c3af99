/*
 * Reports the name of the first clip playing on animator layer 0 to VFXEventManager when a state
 * is entered, and reports the same remembered name again when a state is exited.
 */
using UnityEngine;

public class CutsceneCameraOnStateEnterSMB : StateMachineBehaviour
{
	public bool debugLog = false;
    public bool getCameraAnimName = true;
    private string lastAnimName = string.Empty;
	
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (getCameraAnimName)
        {
            // Layer 0 is read whatever layerIndex is; with no clip playing, nothing is reported
            // and the previous name stays stored.
            AnimatorClipInfo[] clipInfos = animator.GetCurrentAnimatorClipInfo(0);
            if (clipInfos.Length <= 0)
                return;

            lastAnimName = clipInfos[0].clip.name;

            VFXEventManager.CutsceneCameraStateEnter(lastAnimName);
        }
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (getCameraAnimName)
        {
            // The name starts empty, so an exit before any enter that found a clip sends nothing.
            if (lastAnimName == string.Empty)
                return;

            VFXEventManager.CutsceneCameraStateExit(lastAnimName);
        }
    }
}
