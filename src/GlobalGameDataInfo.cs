using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

/// <summary>
/// The global save (Game.data): the game slots and the selected one, the levels unlocked for
/// practice with their best statistics, the best ranking per ending and difficulty, the best
/// speedrun per difficulty, and the progress flags shared by every slot. The values are read in one
/// block, so a save lacking a key keeps the default of that value and of every one read after it.
/// </summary>
[Serializable]
public class GlobalGameDataInfo : ISerializable
{
	public const int SLOT_COUNT = 12;

	public int _currentGameSlot = -1;
	public GameSlotInfo[] GameSlots = new GameSlotInfo[SLOT_COUNT];
	private List<int> _allGameSlot = new List<int>();
	public SerializableDictionary<string, PracticeData> _unlockedLevels = new SerializableDictionary<string, PracticeData>();
	public GameRanking[][] _bestRanking = NewBestRanking();
	public SerializableDictionary<GameDifficulty, GlobalSpeedrunData> _bestSpeedrun = new SerializableDictionary<GameDifficulty, GlobalSpeedrunData>();
	public bool _speedrunUnlocked;
	public UIFeedbackData uiFeedbacks = new UIFeedbackData();
	public List<string> _homeworkList = new List<string>();
	public int _totalKO;
	public GameDifficulty bestGameEndDifficulty = GameDifficulty.Easy;

	public GlobalGameDataInfo()
	{
	}

	/// <summary>
	/// Ids of the slots in use, in ascending order.
	/// </summary>
	public int[] AllGameSlot
	{
		get { return _allGameSlot.ToArray(); }
	}

	public void AddGameSlot(int id)
	{
		if (!_allGameSlot.Contains(id))
		{
			_allGameSlot.Add(id);
			_allGameSlot.Sort();
		}
	}

	public void RemoveGameSlot(int id)
	{
		_allGameSlot.Remove(id);
		if (_currentGameSlot == id)
		{
			_currentGameSlot = _allGameSlot.Count > 0 ? _allGameSlot[0] : -1;
		}
		if (id >= 0 && id < GameSlots.Length)
		{
			GameSlots[id] = null;
		}
	}

	public bool FreeSlotAvailable()
	{
		return _allGameSlot.Count < GameSlots.Length;
	}

	public bool IsPracticeAvailable()
	{
		return _unlockedLevels.Count > 0;
	}

	/// <summary>
	/// Unlocks the level for practice. With statistics, they become the level's best at that
	/// difficulty, each counter kept at its lowest (Statistics.Min); without, nothing is recorded.
	/// </summary>
	public void RecordBoss(string level, GameDifficulty gameDifficulty, Statistics statistics)
	{
		if (string.IsNullOrEmpty(level))
		{
			return;
		}
		PracticeData practiceData;
		if (!_unlockedLevels.TryGetValue(level, out practiceData))
		{
			practiceData = new PracticeData();
			practiceData._levelID = level;
			_unlockedLevels.Add(level, practiceData);
		}
		if (statistics != null)
		{
			Statistics best;
			practiceData._statistics[gameDifficulty] = practiceData._statistics.TryGetValue(gameDifficulty, out best) ? Statistics.Min(statistics, best) : new Statistics(statistics);
		}
	}

	private static GameRanking[][] NewBestRanking()
	{
		GameRanking[][] rankings = new GameRanking[Enum.GetValues(typeof(GameEnding)).Length][];
		for (int i = 0; i < rankings.Length; i++)
		{
			rankings[i] = new GameRanking[Enum.GetValues(typeof(GameDifficulty)).Length];
		}
		return rankings;
	}

	public GlobalGameDataInfo(SerializationInfo info, StreamingContext context)
	{
		try
		{
			_currentGameSlot = info.GetInt32("CurrentGameSlot");
			_allGameSlot = new List<int>((int[])info.GetValue("AllGameSlot", typeof(int[])));
			GameSlots = (GameSlotInfo[])info.GetValue("GameSlots", typeof(GameSlotInfo[]));
			_unlockedLevels = SerializationHelper.GetDictionaryValue<string, PracticeData>("UnlockedLevels", info);
			_bestRanking = (GameRanking[][])info.GetValue("BestRanking", typeof(GameRanking[][]));
			_bestSpeedrun = SerializationHelper.GetDictionaryValue<GameDifficulty, GlobalSpeedrunData>("BestSpeedrun", info);
			_speedrunUnlocked = info.GetBoolean("SpeedrunUnlocked");
			uiFeedbacks = (UIFeedbackData)info.GetValue("UIFeedbacks", typeof(UIFeedbackData));
			_homeworkList = (List<string>)info.GetValue("HomeworkList", typeof(List<string>));
			_totalKO = info.GetInt32("TotalKO");
			bestGameEndDifficulty = (GameDifficulty)info.GetValue("BestGameEndDifficulty", typeof(GameDifficulty));
		}
		catch
		{
			UnityEngine.Debug.LogError("Save to deserilize GlobalGameDataInfo");
		}
	}

	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue("CurrentGameSlot", _currentGameSlot);
		info.AddValue("AllGameSlot", AllGameSlot, typeof(int[]));
		info.AddValue("GameSlots", GameSlots, typeof(GameSlotInfo[]));
		SerializationHelper.AddDictionaryValue("UnlockedLevels", info, _unlockedLevels);
		info.AddValue("BestRanking", _bestRanking, typeof(GameRanking[][]));
		SerializationHelper.AddDictionaryValue("BestSpeedrun", info, _bestSpeedrun);
		info.AddValue("SpeedrunUnlocked", _speedrunUnlocked);
		info.AddValue("UIFeedbacks", uiFeedbacks, typeof(UIFeedbackData));
		info.AddValue("HomeworkList", _homeworkList, typeof(List<string>));
		info.AddValue("TotalKO", _totalKO);
		info.AddValue("BestGameEndDifficulty", bestGameEndDifficulty, typeof(GameDifficulty));
	}
}
