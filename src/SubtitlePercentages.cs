/*
 * Asset holding ten subtitle event slots and ten minimum-time values; FormerlySerializedAs loads
 * data saved as _percentages into _minTime.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class SubtitlePercentages : ScriptableObject
{
    public AkEventReference[] _subtitleEvents = new AkEventReference[10];
    [FormerlySerializedAs("_percentages")]
    public float[] _minTime = new float[10];
}
