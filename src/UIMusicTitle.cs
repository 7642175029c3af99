/*
 * Shows a localized "TRACK_LABEL" line that names the current level's artist, and refreshes it
 * when the language changes. The LanguageChanged subscription is made only after the global game
 * manager reports ready. It is removed on disable unless the game is closing or the localization
 * manager is no longer available.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UIMusicTitle))]
public class UIMusicTitle : MonoBehaviour
{
	public Text _musicTitle;

	private void OnEnable()
	{
		UnitySingleton<GlobalGameManager>.Instance.GlobalGameManagerReady(OnGlobalGameManagerReady);
	}

	private void OnGlobalGameManagerReady()
	{
		UnitySingleton<LocalizationManager>.Instance.LanguageChanged += SetText;
		SetText(UnitySingleton<LocalizationManager>.Instance.CurrentLanaguage);
	}

	private void OnDisable()
	{
		if (!GlobalGameManager.IsClosing && UnitySingleton<LocalizationManager>.IsAvailable())
		{
			UnitySingleton<LocalizationManager>.Instance.LanguageChanged -= SetText;
		}
	}

	public void SetText(string language)
	{
		// Nothing is written when there is no current game data, no localization manager, or a
		// CurrentGameMode of 0, so the text keeps its previous content.
		if (UnitySingleton<GlobalGameManager>.Instance.CurrentGameData != null && UnitySingleton<LocalizationManager>.IsAvailable() && UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode != 0)
		{
			string arg = null;
			if (Tweakables.instance.buildParameters.IsBuildDemo())
			{
				// Demo builds show "?" in place of the artist's name.
				arg = "?";
			}
			else
			{
				arg = UnitySingleton<LocalizationManager>.Instance.GetText(UnitySingleton<GlobalGameManager>.Instance._levels[UnitySingleton<GlobalGameManager>.Instance.CurrentGameData._currentLevel]._artistId, language);
			}
			// The localized TRACK_LABEL text is a format string that receives the artist text as
			// {0}.
			_musicTitle.text = string.Format(UnitySingleton<LocalizationManager>.Instance.GetText("TRACK_LABEL", language), arg);
		}
	}
}
