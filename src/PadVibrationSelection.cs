/*
 * Maps a two-entry selection counter to the gamepad vibration setting, index 1 meaning on.
 */
using UnityEngine;

public class PadVibrationSelection : SelectionSettingsHandler
{
	private void OnDisable()
	{
		if (!GlobalGameManager.IsClosing)
		{
			SettingsManager.Instance.SaveIfChanged();
		}
	}

	protected override void OnSettingsReady()
	{
		_selectionCounter.CurrentIndex = (SettingsManager.Instance.Data._inputSettings.Vibration ? 1 : 0);
		base.OnSettingsReady();
	}

	protected override void OnIndexChanged(int index)
	{
		SettingsManager.Instance.Data._inputSettings.Vibration = index == 1;
		SettingsManager.Instance.NotifyChange();
		// Switching vibration on plays the configured activation feedback at once, so the player
		// can feel the choice.
		if (index == 1)
		{
			UnitySingleton<VibrationManager>.Instance.PlayUnscaledVibration(Tweakables.instance.vibrationSettings._activateVibrationFeedback);
		}
		base.OnIndexChanged(index);
	}
}
