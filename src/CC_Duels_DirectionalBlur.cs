using UnityEngine;

/// <summary>
/// Directional blur image effect: amount of blur along direction, sampled quality times.
/// </summary>
public class CC_Duels_DirectionalBlur : CC_Base
{
    public int quality = 2;
    public float amount = 1f;
    public Vector2 direction = Vector2.one;
}
