using UnityEngine;

/// <summary>
/// Challenger's boost state glow; intensity 0 is off and 1 is full, written to each renderer's material.
/// </summary>
public class VFXChallengerBoost : MonoBehaviour
{
    public Renderer[] renderers;
    private float _intensity;

    public float intensity
    {
        get { return _intensity; }
        set
        {
            _intensity = value;
            if (renderers == null) return;
            foreach (Renderer r in renderers)
            {
                if (r != null) r.material.SetFloat("_Intensity", value);
            }
        }
    }
}
