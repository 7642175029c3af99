/*
 * Swipe slash special defined by start and end angles, radial speed and lifespan.
 */
using UnityEngine;

public class SwipeSlashInfo : SpecialShootInfo
{

    public float startAngle;
    public float endAngle;
    public float radialSpeed;
    public float ccmRadiusRatio;
    public float lifeSpan;
}
