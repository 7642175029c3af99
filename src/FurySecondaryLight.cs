/*
 * Dims a Light from its Awake intensity toward minIntensity as the fury value goes from 0 to 1; it
 * does nothing if there is no Light.
 */
using UnityEngine;

public class FurySecondaryLight : MonoBehaviour {

    Light _light;
    float initialIntensity;
    public float minIntensity;

    void Awake()
    {
        _light = GetComponent<Light>();
        if (_light == null)
            return;

        initialIntensity = _light.intensity;
    }

    public void SetFuryIntensity(float _furyIntensity)
    {
        if (_light == null)
            return;

        // Values outside 0..1 are clamped by Mathf.Lerp.
        _light.intensity = Mathf.Lerp(initialIntensity, minIntensity, _furyIntensity);
    }
}
