/*
 * Offers the refresh rates available for the current resolution and stores the chosen one as the
 * preferred rate. OnResolutionChanged rebuilds the list and labels on load, on each resolution
 * change and on revert, so the entries follow the current resolution.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RefreshRateSelection : SelectionSettingsHandler
{
	private List<int> _refreshRates = new List<int>();

	protected override void OnDestroy()
	{
		SettingsManager.Instance.Data._graphicsSettings.ResolutionChanged -= OnResolutionChanged;
		base.OnDestroy();
	}

	private void OnDisable()
	{
		if (!GlobalGameManager.IsClosing)
		{
			SettingsManager.Instance.SaveIfChanged();
		}
	}

	protected override void OnSettingsReady()
	{
		OnResolutionChanged(SettingsManager.Instance.Data._graphicsSettings.CurrentResolution);
		SettingsManager.Instance.Data._graphicsSettings.ResolutionChanged += OnResolutionChanged;
		base.OnSettingsReady();
	}

	public void OnResolutionChanged(Resolution current)
	{
		_refreshRates = SettingsManager.Instance.Data._graphicsSettings.RefreshRates(current);
		// Labels are the rates with a Hz suffix, so 60 becomes 60Hz.
		_selectionCounter._values = Array.ConvertAll(_refreshRates.ToArray(), (int r) => r + "Hz");
		int rateIndex = _refreshRates.FindIndex((int r) => r == current.refreshRate);
		// When the resolution's rate is not offered, the last rate in the list becomes the
		// preferred one: for rates [50, 60, 144] and a current rate of 75, index -1 turns into 2
		// and 144 is stored.
		if (rateIndex == -1)
		{
			rateIndex = _refreshRates.Count - 1;
			SettingsManager.Instance.Data._graphicsSettings.PreferredRefreshRate = _refreshRates[rateIndex];
			SettingsManager.Instance.NotifyChange();
		}
		else
		{
			_selectionCounter.CurrentIndex = rateIndex;
			_selectionCounter.Refresh();
		}
	}

	protected override void OnIndexChanged(int index)
	{
		// Indices outside the rate list store nothing.
		if (_refreshRates != null && index < _refreshRates.Count && index >= 0)
		{
			if (RequireConfirmation)
			{
				_dataToConfirm = _refreshRates[index];
			}
			else
			{
				SettingsManager.Instance.Data._graphicsSettings.PreferredRefreshRate = _refreshRates[index];
				SettingsManager.Instance.NotifyChange();
			}
		}
		base.OnIndexChanged(index);
	}

	protected override void OnConfirmModification()
	{
		SettingsManager.Instance.Data._graphicsSettings.PreferredRefreshRate = (int)_dataToConfirm;
		SettingsManager.Instance.NotifyChange();
	}

	protected override void OnRevertModification()
	{
		OnResolutionChanged(SettingsManager.Instance.Data._graphicsSettings.CurrentResolution);
	}
}
