/*
 * Maps a two-entry selection counter to the display-hits setting, index 1 meaning shown, and saves
 * pending settings when disabled unless the game is closing.
 */
using UnityEngine;

public class HitsAndKoSelection : SelectionSettingsHandler
{
	protected override void OnSettingsReady()
	{
		_selectionCounter.CurrentIndex = (SettingsManager.Instance.Data._graphicsSettings.DisplayHits ? 1 : 0);
		base.OnSettingsReady();
	}

	private void OnDisable()
	{
		if (!GlobalGameManager.IsClosing)
		{
			SettingsManager.Instance.SaveIfChanged();
		}
	}

	protected override void OnIndexChanged(int index)
	{
		SettingsManager.Instance.Data._graphicsSettings.DisplayHits = index == 1;
		SettingsManager.Instance.NotifyChange();
		base.OnIndexChanged(index);
	}
}
