/*
 * Waits for at least one physics step after entering, then on the next Update finishes and sends
 * sendEvent.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class PMNextFixedUpdate : FsmStateAction
{
    public FsmEvent sendEvent;
    private bool didHaveAFixedUpdate;

    public override void Awake()
    {
        base.Awake();
        // Without this flag the FSM would not call OnFixedUpdate, and the action would never
        // finish.
        Fsm.HandleFixedUpdate = true;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        didHaveAFixedUpdate = false;
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        if (didHaveAFixedUpdate)
        {
            Finish();
            Fsm.Event(sendEvent);
        }
    }

    public override void OnFixedUpdate()
    {
        base.OnFixedUpdate();
        didHaveAFixedUpdate = true;
    }
}
