/*
 * Exposes a light color, an intensity limited to 0–8 and a shadow strength limited to 0–1 for
 * inspector editing.
 */
using UnityEngine;

public class MainDirectionalLightAnimator : MonoBehaviour
{
    public Color color = Color.white;
    [Range(0f, 8f)]
    public float intensity = 1f;
    [Range(0f, 1f)]
    public float shadowStrength = 1f;



    void Update()
    {
        if (!Application.isPlaying) return;

        if (MainDirectionalLightManager.Instance)
        {
        }

    }
}
