/*
 * Shockwave special that adds width, charge timing, color, height, a start offset and warning
 * options to WaveInfo's radius fields.
 */
using UnityEngine;

public class ShockwaveInfo : WaveInfo
{
    public float maxWidth;

    public float chargeRadius;
    public float chargeDuration;

    public Color color;
    public float height;
    public Vector3 startPositionOffset;

    public VFXShockwave.WarningType warningType = VFXShockwave.WarningType.Ring;
    public bool showDefaultWarning = true;

    public bool showPlainWarning = false;
    public bool showRingWarning = false;
}
