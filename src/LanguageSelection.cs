using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The counter labels come from the localization language list, so an index matches its position in
/// that list.
/// </summary>
public class LanguageSelection : SelectionSettingsHandler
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
		List<string> list = new List<string>(UnitySingleton<LocalizationManager>.Instance.Languages);
		_selectionCounter._values = list.ToArray();
		_selectionCounter.Refresh();
		int num = 0;
		// Linear search for the saved language; if it is not found the first language is used.
		for (num = 0; num < UnitySingleton<LocalizationManager>.Instance.Languages.Count && !(UnitySingleton<LocalizationManager>.Instance.Languages[num] == SettingsManager.Instance.Data._graphicsSettings.Language); num++)
		{
		}
		if (num == UnitySingleton<LocalizationManager>.Instance.Languages.Count)
		{
			num = 0;
		}
		_selectionCounter.CurrentIndex = num;
		base.OnSettingsReady();
	}

	protected override void OnIndexChanged(int index)
	{
		SettingsManager.Instance.Data._graphicsSettings.Language = UnitySingleton<LocalizationManager>.Instance.Languages[index];
		SettingsManager.Instance.NotifyChange();
		base.OnIndexChanged(index);
	}
}
