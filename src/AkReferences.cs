/*
 * Serializable references to Wwise objects, each with a name, a numeric ID and a 16-byte GUID
 * array. Each concrete class reports its Wwise type through GetAkType. The group-based kinds,
 * State and Switch, add a group ID and a group GUID. ClearEvent resets the identifiers and leaves
 * name as it is.
 */
using UnityEngine;
using UnityEngine.Serialization;

[System.Serializable]
public abstract class AkReference
{
	[SerializeField] private int id = 0;
    public string name;

    /// <summary>
    /// The ID is stored as a serialized int and cast both ways, so in C#'s default unchecked
    /// context the bits round-trip: setting 4000000000 stores -294967296 and reads back 4000000000.
    /// </summary>
    public uint ID
    {
        get
        {
            return (uint)id;
        }
        set
        {
            id = (int)value;
        }
    }
    public abstract string GetAkType();
	public byte[] valueGuid = new byte[16];

	public virtual void ClearEvent()
	{
		valueGuid = new byte[16];
		id = 0;
	}
}

[System.Serializable]
public abstract class AkGroupReference : AkReference
{
	[SerializeField] private int groupId = 0;
	public byte[] groupGuid = new byte[16];

	public override void ClearEvent()
	{
		base.ClearEvent();
		groupGuid = new byte[16];
		groupId = 0;
	}

	public uint GroupID
	{
		get
		{
			return (uint)groupId;
		}

		set
		{
			groupId = (int)value;
		}
	}
}

[System.Serializable]
public class AkEventReference : AkReference
{
    public override string GetAkType()
    {
        return "Event";
    }
    /// <summary>
    /// The copy carries name and ID only; the new instance starts with its own zeroed GUID array.
    /// </summary>
    public AkEventReference Copy()
    {
        return new AkEventReference { name = name, ID = ID };
    }
}

[System.Serializable]
public class AkAuxBusReference : AkReference
{
    public override string GetAkType()
    {
        return "AuxBus";
    }
}

[System.Serializable]
public class AkRTPCReference : AkReference
{
    public override string GetAkType()
    {
        return "RTPC";
    }
}

[System.Serializable]
public class AkBankReference : AkReference
{
    public override string GetAkType()
    {
        return "SoundBank";
    }
}

[System.Serializable]
public class AkStateReference : AkGroupReference
{
    public override string GetAkType()
    {
        return "State";
    }
}

[System.Serializable]
public class AkSwitchReference : AkGroupReference
{
    public override string GetAkType()
    {
        return "Switch";
    }
}
