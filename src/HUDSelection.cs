/*
 * Maps a selection counter to the display-HUD setting, where any index above 0 turns the HUD on.
 * The timer counter and the HUD position button are made interactable only while the HUD is shown,
 * both on load and on each change; either of them may be left unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDSelection : SelectionSettingsHandler
{
	public SelectionCounter _timer;

	public Button _hudPosition;

	private void OnDisable()
	{
		if (!GlobalGameManager.IsClosing)
		{
			SettingsManager.Instance.SaveIfChanged();
		}
	}

	protected override void OnSettingsReady()
	{
		bool displayHUD = SettingsManager.Instance.Data._graphicsSettings.DisplayHUD;
		_selectionCounter.CurrentIndex = (displayHUD ? 1 : 0);
		ManageTimerAndCounter(displayHUD);
		base.OnSettingsReady();
	}

	protected override void OnIndexChanged(int index)
	{
		SettingsManager.Instance.Data._graphicsSettings.DisplayHUD = index > 0;
		SettingsManager.Instance.NotifyChange();
		ManageTimerAndCounter(index > 0);
		base.OnIndexChanged(index);
	}

	private void ManageTimerAndCounter(bool interactable)
	{
		if (_timer != null)
		{
			_timer.interactable = interactable;
		}
		if (_hudPosition != null)
		{
			_hudPosition.interactable = interactable;
		}
	}
}
