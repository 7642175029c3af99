/*
 * PlayMaker action that calls LevelEnd on the GameManager singleton as soon as its state is
 * entered.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("GameFlow")]
public class PMTriggerLevelEnd : FsmStateAction
{
    public override void OnEnter()
    {
        base.OnEnter();
        UnitySingleton<GameManager>.Instance.LevelEnd();
    }
}
