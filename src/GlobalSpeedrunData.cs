/*
 * Keeps per-level speedrun statistics keyed by level ID, sums them into run totals and merges two
 * runs into a best one. The cumulative sums and IsComplete read GlobalGameManager's level data, so
 * they need that instance to exist. BestSpeedrun and ToCopy build new instances and fill them
 * through ReplaceStatistics, which stores a new Statistics built from each entry.
 */
using System;
using System.Runtime.Serialization;
using Random = System.Random;

[Serializable]
public class GlobalSpeedrunData : ISerializable
{
	public SerializableDictionary<string, Statistics> data = new SerializableDictionary<string, Statistics>();

	public GlobalSpeedrunData()
	{
		data = new SerializableDictionary<string, Statistics>();
	}

	public GlobalSpeedrunData(SerializationInfo info, StreamingContext context)
	{
		try
		{
			// A missing or unreadable "Data" key yields an empty dictionary rather than a failed
			// load.
			data = SerializationHelper.GetDictionaryValue<string, Statistics>("Data", info);
		}
		catch
		{
			data = new SerializableDictionary<string, Statistics>();
		}
	}
	
	public float TotalTime
	{
		get
		{
			float time = 0;

			// Sums every recorded level; an empty dictionary gives 0, as do TotalHits and TotalKO.
			foreach (var pair in data)
			{
				time += pair.Value._time;
			}

			return time;
		}
	}

	public int TotalHits
	{
		get
		{
			int hits = 0;

			foreach (var pair in data)
			{
				hits += pair.Value._hits;
			}

			return hits;
		}
	}

	public int TotalKO
	{
		get
		{
			int ko = 0;

			foreach (var pair in data)
			{
				ko += pair.Value._KO;
			}

			return ko;
		}
	}

	public bool IsComplete
	{
		get
		{
			// Compares counts only, so any set of recorded levels that matches SpeedrunLevelCount
			// in number counts as complete.
			return data.Count == GlobalGameManager.Instance._levels.SpeedrunLevelCount;
		}
	}

    #region Interface Implementation

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
		SerializationHelper.AddDictionaryValue("Data", info, data);
    }
    #endregion
    
    /// <summary>
    /// Walks the level list in order, adding recorded times up to and including the named level;
    /// with levels A, B, C at 10, 20, 30 seconds, "B" gives 30. An unknown ID sums every level.
    /// </summary>
    public float TimeToLevel(string level)
	{
		var total = 0f;
		
		foreach (var description in GlobalGameManager.Instance._levels._levels)
		{
			if (data.ContainsKey(description.ID))
			{
				total += data[description.ID]._time;
			}

			if (description.ID == level)
			{
				break;
			}
		}

		return total;
	}

	/// <summary>
	/// Same ordered walk as TimeToLevel, summing hits.
	/// </summary>
	public int HitsToLevel(string level)
	{
		var total = 0;

		foreach (var description in GlobalGameManager.Instance._levels._levels)
		{
			if (data.ContainsKey(description.ID))
			{
				total += data[description.ID]._hits;
			}

			if (description.ID == level)
			{
				break;
			}
		}

		return total;
	}


	/// <summary>
	/// Same ordered walk as TimeToLevel, summing KOs.
	/// </summary>
	public int KoToLevel(string level)
	{
		var total = 0;

		foreach (var description in GlobalGameManager.Instance._levels._levels)
		{
			if (data.ContainsKey(description.ID))
			{
				total += data[description.ID]._KO;
			}

			if (description.ID == level)
			{
				break;
			}
		}

		return total;
	}

	public void AddBestStatistics(string level, Statistics statistics)
	{
		if (!data.ContainsKey(level))
		{
			data.Add(level, new Statistics(statistics));
		}
		else
		{
			// Each metric is lowered separately: stored 50 s/3 hits/1 KO against new 45 s/5 hits/0
			// KO gives 45 s/3 hits/0 KO.
			var stats = data[level];

			stats._time = Math.Min(stats._time, statistics._time);
			stats._hits = Math.Min(stats._hits, statistics._hits);
			stats._KO = Math.Min(stats._KO, statistics._KO);
		}
	}

	public void ReplaceStatistics(string level, Statistics statistics)
	{
		if (!data.ContainsKey(level))
		{
			data.Add(level, new Statistics(statistics));
		}
		else
		{
			data[level] = new Statistics(statistics);
		}
	}

	public static GlobalSpeedrunData BestSpeedrun(GlobalSpeedrunData speedrun1, GlobalSpeedrunData speedrun2)
	{
		if (speedrun1 == null)
		{
			return speedrun2.ToCopy();
		}

		if (speedrun2 == null)
		{
			return speedrun1.ToCopy();
		}

		// A complete run beats an incomplete one; if both are incomplete, speedrun1 is kept.
		if (!speedrun1.IsComplete || !speedrun2.IsComplete)
		{
			if (speedrun1.IsComplete)
			{
				return speedrun1.ToCopy();
			}

			if (speedrun2.IsComplete)
			{
				return speedrun2.ToCopy();
			}

			return speedrun1.ToCopy();
		}

		// the best speedrun is a combination of the 3 best results: time, hits and KO
		var speedrun = new GlobalSpeedrunData();

		// Each metric's lower total wins, and ties go to speedrun2 because the test is strict;
		// run1 at 100 s/4 hits against run2 at 120 s/2 hits takes times from run1 and hits from
		// run2.
		var bestTime = speedrun1.TotalTime < speedrun2.TotalTime ? speedrun1 : speedrun2;
		var bestHits = speedrun1.TotalHits < speedrun2.TotalHits ? speedrun1 : speedrun2;
		var bestKo = speedrun1.TotalKO < speedrun2.TotalKO ? speedrun1 : speedrun2;

		// Level keys come from the best-time run; a level missing from the hits or KO winner keeps
		// the default values from new Statistics().
		foreach (var pair in bestTime.data)
		{
			var statistics = new Statistics();
			
			statistics._time = pair.Value._time;

			if (bestHits.data.ContainsKey(pair.Key))
			{
				statistics._hits = bestHits.data[pair.Key]._hits;
			}

			if (bestKo.data.ContainsKey(pair.Key))
			{
				statistics._KO = bestKo.data[pair.Key]._KO;
			}

			speedrun.ReplaceStatistics(pair.Key, statistics);
		}
		
		return speedrun;
	}

	public GlobalSpeedrunData ToCopy()
	{
		var copy = new GlobalSpeedrunData();

		foreach (var pair in data)
		{
			copy.ReplaceStatistics(pair.Key, pair.Value);
		}

		return copy;
	}

	public override string ToString()
	{
		return "Global speedrun data: time " + TotalTime + " / hits " + TotalHits + " / ko " + TotalKO;
	}
}
