/*
 * Describes one save slot as an id, a save timestamp and the GameDataInfo it holds, serialized
 * under "ID", "Time" and "GameData".
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
[XmlRoot("Slot")]
public class GameSlotInfo : ISerializable
{
	public int                      _id;
	public long						_saveTime;
	public GameDataInfo				_gameData = new GameDataInfo();
    
	public GameSlotInfo()
	{
		_id = 0;
		// ToBinary packs the ticks together with the DateTime kind, so DateTime.FromBinary
		// restores the local time.
		_saveTime = System.DateTime.Now.ToBinary();
		_gameData = new GameDataInfo();
    }

    public GameSlotInfo(SerializationInfo info, StreamingContext context)
    {
		// The three reads share one guard; if "ID" or "Time" fails, the rest are skipped and
		// _gameData keeps the empty GameDataInfo from its field initializer.
		try
        {
			_id = (int)info.GetValue("ID", typeof(int));
			_saveTime = (long)info.GetValue("Time", typeof(long));
			_gameData = (GameDataInfo)info.GetValue("GameData", typeof(GameDataInfo));
        }
        catch
        {
            Debug.LogError("Save to deserilize GameSlotInfo");
        }
    }

    public override string ToString()
	{
		return base.ToString() + "\n" + "id: " + _id + " _saveTime: " + _saveTime + " _gameData: " + _gameData.ToString();
	}

    #region Interface Implementation

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
		info.AddValue("ID", _id, typeof(int));
		info.AddValue("Time", _saveTime, typeof(long));
        info.AddValue("GameData", _gameData, typeof(GameDataInfo));
    }
    #endregion
}
