/*
 * Labels the current NPC difficulty in the current language. The label is rebuilt when the
 * difficulty changes or when the language changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class NPCDifficultyHUD : MonoBehaviour
{
	public Text _text;

	private GameDifficulty _currentDifficulty;

	private void Start()
	{
		UnitySingleton<GameManager>.Instance.OnDifficultyChanged += SetDifficulty;
		UnitySingleton<LocalizationManager>.Instance.LanguageChanged += SetLanguage;
		// Applies the current difficulty at start instead of waiting for the first change event.
		SetDifficulty(UnitySingleton<GameManager>.Instance.CurrentDifficulty);
	}

	private void OnDestroy()
	{
		// GameManager may already be gone at teardown, and the localization listener is left in
		// place while the game is closing.
		if (UnitySingleton<GameManager>.IsAvailable())
		{
			UnitySingleton<GameManager>.Instance.OnDifficultyChanged -= SetDifficulty;
		}
		if (!GlobalGameManager.IsClosing)
		{
			UnitySingleton<LocalizationManager>.Instance.LanguageChanged -= SetLanguage;
		}
	}

	private void SetDifficulty(GameDifficulty difficulty)
	{
		_currentDifficulty = difficulty;
		UpdateText();
	}

	private void SetLanguage(string language)
	{
		UpdateText();
	}

	private void UpdateText()
	{
		switch (_currentDifficulty)
		{
		case GameDifficulty.Easy:
			_text.text = UnitySingleton<LocalizationManager>.Instance.GetText("UI_FILTER_DIFFICULTY_EASY");
			break;
		case GameDifficulty.Hard:
			_text.text = UnitySingleton<LocalizationManager>.Instance.GetText("UI_FILTER_DIFFICULTY_HARD");
			break;
		// Any difficulty other than Easy or Hard shows an empty label.
		default:
			_text.text = string.Empty;
			break;
		}
	}
}
