/*
 * Describes a timed visual effect whose VFXTrigger.VFXTriggerEvent value is parsed from a name
 * when it is constructed. Trigger starts the effect on the pawn's game object through
 * GameEventManager. OnExit ends it there only when stopIfInterrupted is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MoveVFXEvent
{
    public float eventTime;
    public VFXTrigger.VFXTriggerEvent eventType;
    public bool stopIfInterrupted;

    public MoveVFXEvent(float _time, string _eventName, bool _stopIfInterrupted)
    {
        this.eventTime = _time;

        // A null or empty name, or one that fails to parse and is logged as a warning, leaves
        // eventType at the enum's default value.
        if (string.IsNullOrEmpty(_eventName) == false)
        {
            try
            {
                this.eventType = (VFXTrigger.VFXTriggerEvent)System.Enum.Parse(typeof(VFXTrigger.VFXTriggerEvent), _eventName);
            }
            catch
            {
                Debug.LogWarning("Error while parsing vfx event " + _eventName);
            }
        }
        this.stopIfInterrupted = _stopIfInterrupted;
    }

    public Dictionary<string, object> Serialize()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("time", this.eventTime);
        // Stores the enum's name, so the constructor's Enum.Parse can read it back.
        dict.Add("event_name", this.eventType.ToString());
        dict.Add("stop_inter", this.stopIfInterrupted);

        return dict;
    }

    public void Trigger(Pawn pawn)
    {
        GameEventManager.StartVFX(eventType,pawn.gameObject);
    }
    public void OnExit(Pawn pawn)
    {
        if (stopIfInterrupted)
        {
            GameEventManager.EndVFX(eventType, pawn.gameObject);
        }
    }
}
