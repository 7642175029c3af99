/*
 * Binds a slider to the radial sensitivity setting and shows the slider's GameObject only while
 * the reticle mode is Radial. Once settings are ready it loads the stored value, starts listening
 * to slider and reticle mode changes, and applies the current mode at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class RadialSensitivitySlider : MonoBehaviour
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
		SettingsManager.Instance.Data._inputSettings.OnReticleModeChanged += OnReticleModeChanged;
		_slider.value = SettingsManager.Instance.Data._inputSettings.RadialSensitivity;
		_slider.onValueChanged.AddListener(OnValueChanged);
		OnReticleModeChanged(SettingsManager.Instance.Data._inputSettings.ReticleMode);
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
		// Unsubscribing here rather than in OnDisable matters because OnReticleModeChanged
		// deactivates this object; listening only while enabled would miss the switch back to
		// Radial.
		SettingsManager.Instance.Data._inputSettings.OnReticleModeChanged -= OnReticleModeChanged;
		_slider.onValueChanged.RemoveListener(OnValueChanged);
	}

	private void OnReticleModeChanged(ReticleControlType reticleMode)
	{
		if (reticleMode == ReticleControlType.Radial)
		{
			base.gameObject.SetActive(true);
		}
		else
		{
			base.gameObject.SetActive(false);
		}
	}

	private void OnValueChanged(float value)
	{
		if (value != SettingsManager.Instance.Data._inputSettings.RadialSensitivity)
		{
			SettingsManager.Instance.Data._inputSettings.RadialSensitivity = value;
			SettingsManager.Instance.NotifyChange();
		}
	}
}
