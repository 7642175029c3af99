/*
 * A PlayMaker action that, on entering its state, asks the CameraManager singleton to switch to
 * the assigned camera path.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory(ActionCategory.Camera)]
public class PMChangeCameraPath : FsmStateAction
{

    public CameraPath cameraPath;

    public override void OnEnter()
    {
        UnitySingleton<CameraManager>.Instance.GoToCameraPath(cameraPath);
        base.OnEnter();
    }

}
