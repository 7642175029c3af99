/*
 * Holds a timed on/off flag with optional extra numbers and a string, and turns it into a
 * dictionary for saving.
 */
using System.Collections.Generic;

public class BoolEvent
{
	public float eventTime;
	public bool value;
	public float additionalValue;
    public float additionalValue2 = -1f;
    public int additionalIntValue = 65535;

    public string additionalStringValue = string.Empty;
    
	public BoolEvent(float _time, int _value, float _additionalValue = 0.5f, int _additionalIntValue = 65535, float _additionalValue2 = -1f, string _additionalStringValue = "")
	{
		eventTime = _time;
        
        // The int constructor snaps times within 0.001 of either end to exactly 0 or 1, e.g.
        // 0.9995 becomes 1; the bool constructor stores the time as given.
        if (eventTime < 0.001f)
        {
            eventTime = 0f;
        }
        else if (eventTime > 0.999f)
        {
            eventTime = 1f;
        }
        
		// Any nonzero int counts as true.
		value = _value == 0 ? false : true;
		additionalValue = _additionalValue;
		additionalIntValue = _additionalIntValue;
        additionalValue2 = _additionalValue2;
        additionalStringValue = _additionalStringValue;
	}
	
	public BoolEvent(float _time, bool _value, float _additionalValue = 0.5f, int _additionalIntValue = 65535, float _additionalValue2 = -1f, string _additionalStringValue = "")
	{
		eventTime = _time;
		value = _value;
		additionalValue = _additionalValue;
		additionalIntValue = _additionalIntValue;
        additionalValue2 = _additionalValue2;
        additionalStringValue = _additionalStringValue;
    }
	
	public Dictionary<string, object> Serialize()
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add("time", eventTime);
		data.Add("value", value);
		data.Add("add", additionalValue);
		data.Add("addI", additionalIntValue);
        
        // add2 is written only when it differs from the -1 default, so a stored -1 looks the same
        // as an absent entry.
        if (additionalValue2 != -1f)
        {
            data.Add("add2", additionalValue2);
        }
        
        // A null or empty string is left out of the dictionary.
        if (!string.IsNullOrEmpty(additionalStringValue))
        {
            data.Add("addS", additionalStringValue);
        }

		return data;
	}
}
