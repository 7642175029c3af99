/*
 * Maps the normalized brightness setting onto the brightness field of CC_BrightnessContrastGamma,
 * applying it once settings are ready and again on each change event.
 */
using UnityEngine;

[RequireComponent(typeof(CC_BrightnessContrastGamma))]
public class BrightnessAdapter : MonoBehaviour
{
    private CC_BrightnessContrastGamma _brightness;

    public float _minValue = -1.0f;
    public float _maxValue = 1.0f;

    private void Awake()
    {
        _brightness =  GetComponent<CC_BrightnessContrastGamma>();

        // When settings load later, the work waits for OnSettingsReady, which unsubscribes itself
        // so it runs only once.
        if (SettingsManager.Instance.IsReady)
        {
            OnSettingsReady();
        }
        else
        {
            SettingsManager.Instance.OnSettingsReady += OnSettingsReady;
        }
    }

    void OnDestroy()
    {
        if (!GlobalGameManager.IsClosing && SettingsManager.Instance.IsReady)
        {
            SettingsManager.Instance.Data._graphicsSettings.BrightnessChanged -= OnValueChanged;
        }
    }

    private void OnSettingsReady()
    {
        SettingsManager.Instance.OnSettingsReady -= OnSettingsReady;
        SettingsManager.Instance.Data._graphicsSettings.BrightnessChanged += OnValueChanged;
        //apply before start otherwise post explosion is overriden
        OnValueChanged(SettingsManager.Instance.Data._graphicsSettings.Brightness);
    }

    private void OnValueChanged(float value)
    {
        // Mathf.Lerp clamps value to 0..1, so with the defaults -1 and 1 a setting of 0.5 gives
        // brightness 0 and 0.75 gives 0.5.
        _brightness.brightness = Mathf.Lerp(_minValue, _maxValue, value);
    }
}
