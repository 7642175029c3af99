/*
 * Shootable property that carries shockwave settings: prefab, radius limits, charge timing, color,
 * height and warning options, with ring warning and default warning enabled by default.
 */
using UnityEngine;

public class ShockwaveClusterPropertyInfo : ShootablePropertyInfo
{
    public GameObject prefab;
    public float maxRadius;
    public float radiusSpeed;
    public float maxWidth;
    public float chargeRadius;
    public float chargeDuration;
    public Color color;
    public float height;
    public VFXShockwave.WarningType warningType = VFXShockwave.WarningType.Ring;
    public bool showDefaultWarning = true;
    /// <summary>
    /// customProperties sits next to this flag, which starts false.
    /// </summary>
    public bool useCustomHitProperties = false;
    public HitProperties customProperties;
    public bool showPlainWarning = false;
    public bool showRingWarning = false;
}
