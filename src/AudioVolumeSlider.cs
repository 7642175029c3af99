/*
 * Keeps one audio bus volume slider and the shared audio settings in step both ways: moving the
 * slider stores the volume for busReferences, and BusVolumeChanged events for the same bus ID move
 * the slider. The slider is filled from the settings at once if they are ready, otherwise when
 * OnSettingsReady fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioVolumeSlider : MonoBehaviour
{
	public AkRTPCReference busReferences;

	public Slider busSlider;

	private void OnEnable()
	{
		busSlider.onValueChanged.AddListener(OnSliderChanged);
		if (SettingsManager.Instance.IsReady)
		{
			OnSettingsReady();
		}
		else
		{
			SettingsManager.Instance.OnSettingsReady += OnSettingsReady;
		}
	}

	private void OnDisable()
	{
		busSlider.onValueChanged.RemoveListener(OnSliderChanged);
		if (!GlobalGameManager.IsClosing)
		{
			SettingsManager.Instance.Data._audioSettings.BusVolumeChanged -= OnBusVolumeChanged;
			SettingsManager.Instance.SaveIfChanged();
		}
	}

	private void OnSliderChanged(float value)
	{
		SettingsManager.Instance.Data._audioSettings.SetBusVolume(busReferences, value);
		SettingsManager.Instance.NotifyChange();
	}

	private void OnSettingsReady()
	{
		busSlider.value = SettingsManager.Instance.Data._audioSettings.GetBusVolume(busReferences);
		SettingsManager.Instance.OnSettingsReady -= OnSettingsReady;
		SettingsManager.Instance.Data._audioSettings.BusVolumeChanged += OnBusVolumeChanged;
	}

	private void OnBusVolumeChanged(uint bus, float volume)
	{
		// Events arrive for every bus, so only the one matching this slider's reference is
		// applied.
		if (bus == busReferences.ID)
		{
			busSlider.value = volume;
		}
	}
}
