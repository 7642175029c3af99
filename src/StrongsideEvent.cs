/*
 * Holds a timed strongside event with a type, direction, angle and optional range. The static
 * lookup scans a list of these events and reports the values of the segment that the current
 * normalized time falls in.
 */
using System.Collections.Generic;

public class StrongsideEvent
{
    public float eventTime;
    public int eventType;
    public float direction;
    public float angle;
    /// <summary>
    /// A range of -1, or any value not above zero, means no range, and Serialize then leaves the
    /// key out.
    /// </summary>
    public float range = -1;

    public StrongsideEvent(float _time, int _type, float _direction, float _angle,   float _range=-1)
    {
        this.eventTime = _time;
        this.eventType = _type;

        this.direction = _direction;
        this.angle = _angle;
        this.range = _range;
    }

    public Dictionary<string, object> Serialize()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("time", this.eventTime);
        dict.Add("value", this.eventType);
        dict.Add("direction", this.direction);
        dict.Add("angle", this.angle);
        if (this.range > 0)
        {
            dict.Add("range", this.range);
        }
        return dict;
    }
    /// <summary>
    /// calcule la direction a partir du segment d'event que l'on est en train de parcourir
    /// </summary>
    public static void GetStrongsideDirectionAndAngle(List<StrongsideEvent> strongsideEvents, float currentAnimationClipNormalizedTime, out float currentDirection, out float currentAngle, out float currentRange)
    {
        // These defaults are what callers get whenever no segment qualifies.
        currentDirection = 0;
        currentAngle = 0;
		currentRange = -1;

		if (strongsideEvents != null && strongsideEvents.Count > 0)
        {
            StrongsideEvent lastEvent = null;
            StrongsideEvent currentEvent = null;
            // Takes the first event whose time is strictly later than the given time, and the
            // event just before it as the start of the segment. For example, with times 0.2, 0.5
            // and 0.8 and a time of 0.6, current is 0.8 and last is 0.5.
            for (int i = 0; i < strongsideEvents.Count; i++)
            {
                if (strongsideEvents[i].eventTime > currentAnimationClipNormalizedTime)
                {
                    currentEvent = strongsideEvents[i];
                    if (i > 0)
                    {
                        lastEvent = strongsideEvents[i - 1];
                    }
                    break;
                }
            }

            // The outputs stay 0, 0 and -1 if the time is before the first event, at or past the
            // last event, or if the previous event's type is not 1.
            if (lastEvent != null && currentEvent != null && lastEvent.eventType == 1)
            {
                currentDirection = lastEvent.direction;
                currentAngle = lastEvent.angle;
				currentRange = lastEvent.range;
			}
        }
    }
}
