/*
 * PlayMaker action that, while its state is active, listens to a CameraPathTrigger, by default the
 * one on the FSM's own GameObject. It sends sendEvent when that trigger changes the camera and
 * outEvent when another trigger replaces it as the current one.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("GameLogic")]
public class PMChangeCameraTrigger : FsmStateAction
{
    public CameraPathTrigger trigger;
    public FsmEvent sendEvent;
    public FsmEvent outEvent;

    public override void Awake()
    {
        base.Awake();

        if (trigger == null)
        {
            trigger = Fsm.GameObject.GetComponent<CameraPathTrigger>();
        }
    }

    public override void OnEnter()
    {
        base.OnEnter();

        if (trigger)
        {
            trigger.OnCameraChanged += OnCameraChanged;
            trigger.OnCameraPathExit += OnCameraExit;

            //if is current
            if (trigger.cameraPath.IsCurrent)
                OnCameraChanged(trigger.cameraPath);
        }
    }

    public override void OnExit()
    {
        if (trigger)
        {
            trigger.OnCameraChanged -= OnCameraChanged;
            trigger.OnCameraPathExit -= OnCameraExit;
        }

        base.OnExit();
    }

    private void OnCameraChanged(NORRELIACameraPath camera)
    {
        Fsm.Event(sendEvent);
    }

    private void OnCameraExit()
    {
        Fsm.Event(outEvent);
    }
}
