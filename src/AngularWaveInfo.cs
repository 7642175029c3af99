/*
 * Plain data for a special shot: radius growth and cap, width, angle, start angle, stay time,
 * optional rotation, start offsets and an optional custom colour.
 */
using UnityEngine;

public class AngularWaveInfo : SpecialShootInfo
{
    public float radiusSpeed;
    public float maxRadius;
    public float width;
    public float angle;
    public float startAngle;
    public float stayDuration;
    public bool rotate;
    public bool clockwise;
    public float rotationSpeed;
    public float rotationStartTime;
    public float startOffset;
    public float startXOffset;
    public bool useCustomColor;
    public Color customColor;
}
