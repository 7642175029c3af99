/*
 * Special shot base with a maximum radius and a radius speed, which ShockwaveInfo extends.
 */
using UnityEngine;

public class WaveInfo : SpecialShootInfo
{
    public float maxRadius;
    public float radiusSpeed;
}
