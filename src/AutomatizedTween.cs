/*
 * Plays a piecewise curve of time/value keyframes against a normalized time, calling Apply with
 * each segment's fractional progress and its value difference, while subclasses use OnNewStep to
 * reset per-segment state. OnEnter or Loop resets the index before a pass, and Update then expects
 * non-decreasing times.
 */
using System.Collections.Generic;
using UnityEngine;

public class AutomatizedTween
{
	public List<float> times;
	public List<float> values;

	protected int currentIndex;
	protected float initialValue;
	protected float lastNormalizedTime = -1f;

	public AutomatizedTween()
	{
	}

	protected void Init(List<object> info)
	{
		times = new List<float>();
		values = new List<float>();

		if(info != null)
		{
			foreach(object o in info)
			{
				Dictionary<string, object> dict = (Dictionary<string, object>)o;

				times.Add(Helper.GetFloat(dict["time"]));
				values.Add(Helper.GetFloat(dict["value"]));
			}
		}
	}

	public List<object> Serialize()
	{
		List<object> serializedList = new List<object>();

		for(int i = 0; i < times.Count; ++i)
		{
			Dictionary<string, object> data = new Dictionary<string, object>();
			data.Add("time", times[i]);
			data.Add("value", values[i]);
			serializedList.Add(data);
		}

		return serializedList;
	}

	public virtual void OnEnter(Pawn pawn)
	{
		currentIndex = -1;
		lastNormalizedTime = -1f;
	}

	public virtual void Loop(Pawn pawn)
	{
		currentIndex = -1;
		lastNormalizedTime = -1f;

		OnNewStep(pawn);
	}

	public virtual void OnNewStep(Pawn pawn)
	{
	}

	public virtual void OnExit()
	{
	}

	public void Update(Pawn pawn, float normalizedTime)
	{
		// Times earlier than the last one seen are dropped, so a rewind needs Loop or OnEnter
		// first.
		if(normalizedTime < lastNormalizedTime)
		{
			return;
		}

		lastNormalizedTime = normalizedTime;

		if(currentIndex < times.Count - 1)
		{
			if(normalizedTime >= times[currentIndex + 1])
			{
				// Before advancing, the finished segment gets a final Apply at progress 1 so it
				// reaches its full value; index -1 has no segment to finish.
				if(currentIndex >= 0)
				{
					Apply(pawn, 1f, values[currentIndex + 1] - values[currentIndex]);
				}

				// At most one keyframe is crossed per call, even if normalizedTime has skipped
				// past several.
				currentIndex++;

				if(currentIndex < times.Count - 1)
				{
					OnNewStep(pawn);
				}
			}

			if(currentIndex >= 0 && currentIndex < times.Count - 1)
			{
				float progress = (normalizedTime - times[currentIndex]) / (times[currentIndex + 1] - times[currentIndex]);
				Apply(pawn, progress, values[currentIndex + 1] - values[currentIndex]);
			}
		}
	}

	protected virtual void Apply(Pawn pawn, float progress, float totalValue)
	{
	}
}
