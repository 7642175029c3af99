/*
 * Timed animator speed values that can be applied to a pawn or sampled from a list at a normalized
 * time.
 */
using UnityEngine;
using System.Collections.Generic;

public class FloatEvent
{
	public float eventTime;
	public float value;

	public FloatEvent(float _time, float _value)
	{
		eventTime = _time;
		value = _value;
	}

	public Dictionary<string, object> Serialize()
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("time", eventTime);
		data.Add("value", value);

		return data;
	}

	public void Trigger(Pawn pawn)
	{
		pawn.animator.speed = value;
		pawn.rootMotionController.ignoreNextOnAnimatorMove = true;
		// A zero-time animator update runs after the flag is set, so the new speed is evaluated
		// immediately.
		pawn.animator.Update(0f);
	}

	public static float GetValueAtNormalizedTime(List<FloatEvent> events, float normalizedTime)
	{
		float result = 1f;

		if(events != null && events.Count > 0)
		{
			for(int i = 0; i < events.Count; ++i)
			{
				FloatEvent ev = events[i];

				// The last matching event in list order wins, not the one with the greatest time;
				// with no match the speed is 1.
				if(ev.eventTime <= normalizedTime)
				{
					result = ev.value;
				}
			}
		}

		return result;
	}
}
