/*
 * Custom ISerializable record of a date string and a list of slot names. The serializer calls
 * GetObjectData to write Time and SlotNames, and calls the special constructor to read them back.
 * Any failure while reading resets both fields to today's date and an empty slot list instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

[Serializable]
public class TestGlobalData : ISerializable
{
	public string _time;

	private List<string> _slotNames;

	public TestGlobalData()
	{
		_time = DateTime.Now.ToLongDateString();
		_slotNames = new List<string>();
	}

	public TestGlobalData(SerializationInfo info, StreamingContext context)
	{
		try
		{
			_time = (string)info.GetValue("Time", typeof(string));
			// Assigning through SlotNames copies the array into a new list. A null array throws
			// there, which also falls into the catch.
			this.SlotNames = (string[])info.GetValue("SlotNames", typeof(string[]));
		}
		catch
		{
			_time = DateTime.Now.ToLongDateString();
			this.SlotNames = new string[0];
		}
	}

	public string[] SlotNames
	{
		get
		{
			// Returns a copy, so editing the array does not change the stored names; AddSlot
			// changes them.
			return _slotNames.ToArray();
		}
		set
		{
			_slotNames = new List<string>(value);
		}
	}

	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		// Saving overwrites _time with today's date before writing, so the stored Time is the save
		// date rather than the creation date.
		_time = DateTime.Now.ToLongDateString();
		info.AddValue("Time", _time, typeof(string));
		info.AddValue("SlotNames", this.SlotNames, typeof(string[]));
	}

	public void AddSlot(string slotName)
	{
		_slotNames.Add(slotName);
	}
}
