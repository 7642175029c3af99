/*
 * ISerializable record of one slot name. New slots, and slots that fail to deserialize, get a
 * random name.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

[Serializable]
public class TestSlotData : ISerializable
{
	public string _slotName;

	public TestSlotData()
	{
		// The integer Random.Range excludes its upper bound, so names run from DATA_0 to DATA_19
		// and can repeat across slots.
		_slotName = "DATA_" + UnityEngine.Random.Range(0, 20);
	}

	public TestSlotData(SerializationInfo info, StreamingContext context)
	{
		try
		{
			_slotName = (string)info.GetValue("SlotName", typeof(string));
		}
		catch
		{
			_slotName = "DATA_" + UnityEngine.Random.Range(0, 20);
		}
	}

	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue("SlotName", _slotName, typeof(string));
	}
}
