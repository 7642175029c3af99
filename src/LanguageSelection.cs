/*
 * Fills the selection counter with the localization manager's languages and selects the stored
 * language, then stores the language at each new index.
 */
using System.Collections.Generic;
using UnityEngine;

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
		List<string> languages = new List<string>(UnitySingleton<LocalizationManager>.Instance.Languages);
		_selectionCounter._values = languages.ToArray();
		_selectionCounter.Refresh();
		int languageIndex = 0;
		// This is a linear search for the stored language: for languages [a, b, c] and stored b it
		// stops at 1. If nothing matches it ends at Count, which falls back to index 0.
		for (languageIndex = 0; languageIndex < UnitySingleton<LocalizationManager>.Instance.Languages.Count && !(UnitySingleton<LocalizationManager>.Instance.Languages[languageIndex] == SettingsManager.Instance.Data._graphicsSettings.Language); languageIndex++)
		{
		}
		if (languageIndex == UnitySingleton<LocalizationManager>.Instance.Languages.Count)
		{
			languageIndex = 0;
		}
		_selectionCounter.CurrentIndex = languageIndex;
		base.OnSettingsReady();
	}

	protected override void OnIndexChanged(int index)
	{
		SettingsManager.Instance.Data._graphicsSettings.Language = UnitySingleton<LocalizationManager>.Instance.Languages[index];
		SettingsManager.Instance.NotifyChange();
		base.OnIndexChanged(index);
	}
}
