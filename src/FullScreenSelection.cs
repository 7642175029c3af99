/*
 * Maps a two-entry selection counter to the fullscreen setting, index 1 meaning fullscreen and 0
 * windowed. When confirmation is required, the chosen bool waits in _dataToConfirm until
 * OnConfirmModification stores it, or until OnRevertModification resets the counter from the
 * stored value; otherwise it is stored at once. _fullscreen caches the last known value so Update
 * can detect changes made elsewhere and move the counter to match.
 */
using UnityEngine;

public class FullScreenSelection : SelectionSettingsHandler
{
	private bool _fullscreen;

	public void ManualRevert(bool fullscreen)
	{
		Ready = false;
		SettingsManager.Instance.Data._graphicsSettings.FullScreen = fullscreen;
		_selectionCounter.CurrentIndex = (fullscreen ? 1 : 0);
		_dataToConfirm = null;
		Ready = true;
	}

	protected override void OnSettingsReady()
	{
		_fullscreen = SettingsManager.Instance.Data._graphicsSettings.FullScreen;
		_selectionCounter.CurrentIndex = (_fullscreen ? 1 : 0);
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
		if (RequireConfirmation)
		{
			_dataToConfirm = index == 1;
		}
		else
		{
			SettingsManager.Instance.Data._graphicsSettings.FullScreen = index == 1;
			_fullscreen = SettingsManager.Instance.Data._graphicsSettings.FullScreen;
			SettingsManager.Instance.NotifyChange();
		}
		base.OnIndexChanged(index);
	}

	private void Update()
	{
		if (_fullscreen != SettingsManager.Instance.Data._graphicsSettings.FullScreen)
		{
			_fullscreen = SettingsManager.Instance.Data._graphicsSettings.FullScreen;
			_selectionCounter.CurrentIndex = (_fullscreen ? 1 : 0);
		}
	}

	protected override void OnConfirmModification()
	{
		// The cast assumes OnIndexChanged put a bool in _dataToConfirm beforehand.
		SettingsManager.Instance.Data._graphicsSettings.FullScreen = (bool)_dataToConfirm;
		_fullscreen = SettingsManager.Instance.Data._graphicsSettings.FullScreen;
		SettingsManager.Instance.NotifyChange();
	}

	protected override void OnRevertModification()
	{
		_selectionCounter.CurrentIndex = (SettingsManager.Instance.Data._graphicsSettings.FullScreen ? 1 : 0);
	}
}
