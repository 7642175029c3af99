using UnityEngine;

/// <summary>
/// Wiggle image effect (speed, scale) with a distance fog blending fogColor1 to fogColor2 between
/// fogStart and fogEnd.
/// </summary>
public class CC_Duels_Wiggle_and_Fog : CC_Base
{
    public float speed = 1f;
    public float scale = 12f;
    public float fogStart;
    public float fogEnd = 100f;
    public Color fogColor1 = Color.white;
    public Color fogColor2 = Color.white;
}
