/*
 * Holds one timed event, identified by an integer id, that a pawn plays when triggered. On exit
 * the pawn stops it only when stopIfInterrupted is set. Serialize writes all five fields into a
 * string-keyed dictionary.
 */
using System.Collections.Generic;

public class MoveHashEvent
{
    public float eventTime;
    public float stopTime;
    public bool oneshot;
    public int eventID;
    public bool stopIfInterrupted;

    public MoveHashEvent(int _id, float _time, float _stopTime, bool _stopIfInterrupted, bool _oneshot)
    {
        this.eventTime = _time;
        this.stopTime = _stopTime;
        this.oneshot = _oneshot;
        this.eventID = _id;
        this.stopIfInterrupted = _stopIfInterrupted;
    }

    public Dictionary<string, object> Serialize()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("time", this.eventTime);
        dict.Add("stop_time", this.stopTime);
        dict.Add("event_id", this.eventID);
        dict.Add("oneshot", this.oneshot);
        dict.Add("stop_inter", this.stopIfInterrupted);

        return dict;
    }

    public void Trigger(Pawn pawn)
    {
        pawn.PlayEvent(eventID);
    }
    public void OnExit(Pawn pawn)
    {
        // Without this flag nothing is stopped here, so the event keeps running after the pawn
        // leaves.
        if (stopIfInterrupted)
        {
            pawn.StopEvent(eventID);
        }
    }
}
