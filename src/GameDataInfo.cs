/*
 * Holds one slot's progress (time, level, state, difficulty, mode, UI feedback and statistics) and
 * round-trips it through ISerializable under named keys. The deserialization constructor reads the
 * keys in separate try blocks, so a save that lacks later keys still loads, with defaults for
 * those fields. The speedrun data is excluded from XML and never written by GetObjectData, so
 * every load starts it empty.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class GameDataInfo : ISerializable
{
	public int						_currentTime;
	public string					_currentLevel;
	public GameState				_currentGameState;
	public GameDifficulty			_gameDifficulty;
	public GameMode					_gameMode = GameMode.Story; //default to story
	public bool						_difficultyChanged;
	public UIFeedbackData			_uiFeedbacks;
	public Statistics				_startLevelStatistics = new Statistics();
	public Statistics				_currentStatistics = new Statistics();
	/// <summary>
	/// Not persisted with the slot in either format; both constructors create a fresh empty
	/// instance.
	/// </summary>
	[XmlIgnore]
	public GlobalSpeedrunData		_currentSpeedrunData;

	public GameDataInfo()
	{
		_currentTime = 0;
		_currentLevel = null;
		_currentGameState = GameState.Arena;
		_gameDifficulty = GameDifficulty.Easy;
		_gameMode = GameMode.Story; //default to story
		_difficultyChanged = false;
        _uiFeedbacks = new UIFeedbackData();
        // New progress begins with "Controls" marked as a new, unseen UI feedback.
        _uiFeedbacks.TryToAddUIFeedback("Controls");

	    _currentSpeedrunData = new GlobalSpeedrunData();
	}

    public GameDataInfo(SerializationInfo info, StreamingContext context)
    {
		// One guard covers all four keys, so a failure on an early key skips the rest; those
		// fields keep their zero, null or default enum values, and only an error is logged.
		try
        {
            _currentTime = (int)info.GetValue("CurrentTime", typeof(int));
            _currentLevel = (string)info.GetValue("CurrentLevel", typeof(string));
            _currentGameState = (GameState)info.GetValue("GameState", typeof(GameState));
            _gameDifficulty = (GameDifficulty)info.GetValue("GameDifficulty", typeof(GameDifficulty));
        }
        catch
        {
            Debug.LogError("Save to deserilize GameDataInfo");
        }

		try
		{
			// Saves without a "GameMode" key fall back to Story.
			_gameMode = (GameMode)info.GetValue("GameMode", typeof(GameMode));
		}
		catch
		{
			_gameMode = GameMode.Story;
		}

		try
		{
			_uiFeedbacks = (UIFeedbackData)info.GetValue("UIFeedback", typeof(UIFeedbackData));
		}
		catch
		{
			// The fallback seeds "Controls" the same way the default constructor does.
			_uiFeedbacks = new UIFeedbackData();
			_uiFeedbacks.TryToAddUIFeedback("Controls");
		}

		try
		{
			_startLevelStatistics = (Statistics)info.GetValue("StartLevelStatistics", typeof(Statistics));
		}
		catch
		{
			_startLevelStatistics = new Statistics();
		}

		try
		{
			_currentStatistics = (Statistics)info.GetValue("Statistics", typeof(Statistics));
		}
		catch
		{
			_currentStatistics = new Statistics();
		}

		try
        {
            // Saves without this key are treated as never having changed difficulty.
            _difficultyChanged = (bool)info.GetValue("DifficultyChanged", typeof(bool));
        }
        catch
        {
            _difficultyChanged = false;
        }

		// initialize this as final step
	    _currentSpeedrunData = new GlobalSpeedrunData();
	}

	public override string ToString()
	{
		// Starting from null still works, because concatenating with a null string treats it as
		// empty.
		String str = null;
        str += "_currentTime: " + _currentTime + "\n";
		str += "_currentLevel: " + _currentLevel + "\n";
		str += "_currentGameState: " + _currentGameState.ToString() + "\n";
		str += "_gameDifficulty: " + _gameDifficulty.ToString() + "\n";
		str += "_gameMode: " + _gameMode.ToString() + "\n";
		str += "_difficultyChanged: " + _difficultyChanged + "\n";
		str += "_startLevelStatistics: " + _startLevelStatistics.ToString() + "\n";
		str += "_currentStatistics: " + _currentStatistics.ToString() + "\n";

		return base.ToString() + "\n" + str;
	}

    #region Interface Implementation

    /// <summary>
    /// Key names must match the ones read in the deserialization constructor; the speedrun data and
    /// the UI feedback's event handlers are not written.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("CurrentTime", _currentTime, typeof(int));
        info.AddValue("CurrentLevel", _currentLevel, typeof(string));
		info.AddValue("GameState", _currentGameState, typeof(GameState));
		info.AddValue("GameDifficulty", _gameDifficulty, typeof(GameDifficulty));
		info.AddValue("GameMode", _gameMode, typeof(GameMode));
		info.AddValue("DifficultyChanged", _difficultyChanged, typeof(bool));
        info.AddValue("UIFeedback", _uiFeedbacks, typeof(UIFeedbackData));
		info.AddValue("StartLevelStatistics", _startLevelStatistics, typeof(Statistics));
        info.AddValue("Statistics", _currentStatistics, typeof(Statistics));
    }
    #endregion
}
