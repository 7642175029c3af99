/*
 * PlayMaker action that listens for the rotating wall's OnStop each time the state is entered and
 * sends sendEvent when it fires.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;

[ActionCategory(ActionCategory.Animation)]
[Tooltip("Sends an Event when a rotating wall is synchronized")]
public class OnRotatingWallEnd : FsmStateAction
{
    [RequiredField]
    public RotatingWall rotatingWall;
    public FsmEvent sendEvent;

    public override void OnEnter()
    {
        base.OnEnter();
        rotatingWall.OnStop += OnStop;
    }

    void OnStop()
    {
        Fsm.Event(sendEvent);
        // The handler removes itself, so each state entry yields at most one event.
        rotatingWall.OnStop -= OnStop;
    }
}
