/*
 * Data for a burning ground shot: charge and burn times, radii, start offset.
 */
using UnityEngine;

public class BurningGroundInfo : SpecialShootInfo
{
    public float chargeDuration;
    public float burnDuration;
    public float startRadius;
    public float endRadius;
    public Vector3 startPositionOffset;
}
