/*
 * PlayMaker action that selects a camera when its state is entered and locks the path triggers
 * until the state exits.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("GameLogic")]
public class PMChangeCamera : FsmStateAction
{
	public NORRELIACameraPath camera;

	public override void OnEnter()
	{
		base.OnEnter();

		camera.SelectCamera();
		CameraPathTrigger.Lock = true;
	}

	public override void OnExit()
	{
		base.OnExit();
		CameraPathTrigger.Lock = false;
	}
}
