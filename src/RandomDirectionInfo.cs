/*
 * Plain data for a shootable property: a gap-time range, a width and an integer angle range.
 */
using UnityEngine;

public class RandomDirectionInfo : ShootablePropertyInfo
{
    public float startGapTime;

    public float endGapTime;

    public float width;

    public int startAngle;

    public int endAngle;
}
