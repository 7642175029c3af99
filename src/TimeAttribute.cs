using UnityEngine;

/// <summary>
/// for use on static floats, not serializable.
/// Show it as a time in second.
/// </summary>
public class TimeAttribute : PropertyAttribute
{
    /// <summary>
    /// Marker only; the inspector drawer decides how the value is displayed.
    /// </summary>
    public TimeAttribute()
    { }
}
