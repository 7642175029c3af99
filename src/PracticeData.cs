/*
 * Stores one level's practice results keyed by difficulty and serializes the level ID and the
 * dictionary under "LevelID" and "Statistics".
 */
using System;
using System.Runtime.Serialization;

[Serializable]
public class PracticeData : ISerializable
{
	public string							_levelID;

	public SerializableDictionary<GameDifficulty, Statistics> _statistics;
	
	/// <summary>
	/// GetObjectData never writes this field, so it does not survive a save and load.
	/// </summary>
	public Statistics						_lastStatisticsBeforeNewPractice;

	public PracticeData()
	{
		_levelID = string.Empty;
		_statistics = new SerializableDictionary<GameDifficulty, Statistics>();
	}

    public PracticeData(SerializationInfo info, StreamingContext context)
    {
		// A failure on either key resets both the ID and the dictionary to empty.
		try
		{
			_levelID = (string)info.GetValue("LevelID", typeof(string));
			_statistics = SerializationHelper.GetDictionaryValue<GameDifficulty, Statistics>("Statistics", info);
		}
		catch
		{
			_levelID = string.Empty;
            _statistics = new SerializableDictionary<GameDifficulty, Statistics>();
        }
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("LevelID", _levelID, typeof(string));
		SerializationHelper.AddDictionaryValue("Statistics", info, _statistics);
    }
}
