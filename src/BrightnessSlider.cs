/*
 * Binds a slider on the same GameObject to the graphics brightness setting, reading the stored
 * value once settings are ready and writing each changed slider value back.
 */
using UnityEngine;
using UnityEngine.UI;

public class BrightnessSlider : MonoBehaviour
{
	private Slider _slider;

	private void Awake()
	{
		_slider = GetComponent<Slider>();
		if (SettingsManager.Instance.IsReady)
		{
			OnSettingsReady();
		}
		else
		{
			SettingsManager.Instance.OnSettingsReady += OnSettingsReady;
		}
	}

	private void OnSettingsReady()
	{
		SettingsManager.Instance.OnSettingsReady -= OnSettingsReady;
		_slider.value = SettingsManager.Instance.Data._graphicsSettings.Brightness;
		// The listener is added only after the stored value is loaded, so loading the brightness
		// does not write it back or mark the settings as changed.
		_slider.onValueChanged.AddListener(OnValueChanged);
	}

	private void OnDisable()
	{
		if (!GlobalGameManager.IsClosing)
		{
			SettingsManager.Instance.SaveIfChanged();
		}
	}

	private void OnDestroy()
	{
		_slider.onValueChanged.RemoveListener(OnValueChanged);
	}

	private void OnValueChanged(float value)
	{
		if (value != SettingsManager.Instance.Data._graphicsSettings.Brightness)
		{
			SettingsManager.Instance.Data._graphicsSettings.Brightness = value;
			SettingsManager.Instance.NotifyChange();
		}
	}
}
