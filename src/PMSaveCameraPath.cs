/*
 * A PlayMaker action that asks the CameraManager singleton to save its camera path when its state
 * is entered.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory(ActionCategory.Camera)]
public class PMSaveCameraPath : FsmStateAction
{

    public override void OnEnter()
    {
        UnitySingleton<CameraManager>.Instance.SaveCameraPath();
        base.OnEnter();
    }

}
