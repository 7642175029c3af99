/*
 * PlayMaker action that asks GameEventManager for scene index 0 when its state is entered.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("GameFlow")]
public class PMGoToMainMenu : FsmStateAction
{
	public override void OnEnter()
    {
        GameEventManager.ChangeScene(0);
    }
}
