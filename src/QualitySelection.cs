/*
 * Lists one entry per Unity quality level and keeps the counter index equal to the stored quality
 * index, holding the choice for confirmation when required.
 */
using System.Collections.Generic;
using UnityEngine;

public class QualitySelection : SelectionSettingsHandler
{
	protected override void OnSettingsReady()
	{
		List<string> list = new List<string>();
		for (int i = 0; i < QualitySettings.names.Length; i++)
		{
			// Entries are localization keys rather than level names; three quality levels give
			// keys ending in 0, 1 and 2.
			list.Add("UI_PC_QUALITY_" + i);
		}
		_selectionCounter._values = list.ToArray();
		_selectionCounter.Refresh();
		_selectionCounter.CurrentIndex = SettingsManager.Instance.Data._graphicsSettings.CurrentQuality;
		base.OnSettingsReady();
	}

	protected override void OnIndexChanged(int index)
	{
		// Out-of-range indices store nothing but still reach the base handler.
		if (index >= 0 && index < QualitySettings.names.Length)
		{
			if (RequireConfirmation)
			{
				_dataToConfirm = index;
			}
			else
			{
				SettingsManager.Instance.Data._graphicsSettings.CurrentQuality = index;
			}
		}
		base.OnIndexChanged(index);
	}

	protected override void OnConfirmModification()
	{
		SettingsManager.Instance.Data._graphicsSettings.CurrentQuality = (int)_dataToConfirm;
	}

	protected override void OnRevertModification()
	{
		_selectionCounter.CurrentIndex = SettingsManager.Instance.Data._graphicsSettings.CurrentQuality;
	}
}
