/*
 * Shows the game-over screen as a singleton switched on and off through its enabled flag.
 * OnUltimateGameOver enables it, and OnEnable starts the DelayMenu sequence. OnGameReset or
 * Restart disables it; OnDisable stops the sequence and hides the menu, and it unpauses the game
 * and resumes audio only if the menu had finished opening. The sequence waits out the freeze
 * delay, requests a time-scale change, waits the rest of the game-over delay, fades, then opens
 * and pauses the menu before revealing the buttons a second later. Difficulty change, main menu
 * and speedrun restart sit behind confirmation popups.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using InControl;

public class GameOverMenu : UnitySingleton<GameOverMenu>
{
	private Canvas _canvas;
	public UIMenuGroup _menu;
	public GameObject _difficultyMenuButton;
	public UIMenuGroup _changeDifficultyMenu;
	public EventSystem _eventSystem;
	public GameObject _buttons;
	public CanvasGroup _furiCanvasGroup;
	public CanvasGroup _lineCanvasGroup;

	public UIVoiceLineGameOver _voice;
	public bool _isOpen;
	[SerializeField]
	private float _fadeOut = 0.5f;
	[SerializeField]
	private float _stayOut = 0.2f;
	[SerializeField]
	private float _fadeIn = 0.5f;

	public override void Init() 
	{
		base.Init();
		_canvas = GetComponentInChildren<Canvas>();

		// Stays disabled until OnGameOverEnter; each enable replays the whole game-over sequence
		// from OnEnable.
		enabled = false;
		GameEventManager.OnUltimateGameOver += OnGameOverEnter;
		GameEventManager.OnGameReset += OnGameOverExit;
	}

	void OnDestroy() 
	{
		GameEventManager.OnUltimateGameOver -= OnGameOverEnter;
		GameEventManager.OnGameReset -= OnGameOverExit;
	}

	private void OnEnable() 
	{
		StartCoroutine(DelayMenu());
	}

	private IEnumerator DelayMenu() {
		yield return new WaitForSeconds(Tweakables.instance.gameStateSettings._gameOverFreeze.delay);

		GameEventManager.RequestTimeScaleChange(Tweakables.instance.gameStateSettings._gameOverFreeze.timeScale, Tweakables.instance.gameStateSettings._gameOverFreeze.duration);

		// The second wait is the total game-over delay minus the freeze delay, so the total is
		// measured from the start. For example, a delay of 1.5 with a freeze delay of 0.3 waits
		// 0.3 and then 1.2.
		yield return new WaitForSeconds(Tweakables.instance.gameStateSettings._gameOverDelay - Tweakables.instance.gameStateSettings._gameOverFreeze.delay);

		UnitySingleton<CameraFade>.Instance.FadeOutIn(_fadeOut, _stayOut, _fadeIn, Color.black, iTween.EaseType.linear, iTween.EaseType.linear);
		// Waits for the fade-out, so the menu opens while the screen is black.
		yield return new WaitForSeconds(_fadeOut);
		
		OpenGameOverMenu();
		
		// Wait on second for focusing buttons or non-eligible menu elements will break navigation
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1.0f));

		_buttons.gameObject.SetActive(true);

		// Check if in any way allowed to change difficulty
		if (_difficultyMenuButton != null)
		{
			// The difficulty button is shown only with a game slot whose difficulty was never
			// changed, is currently Medium, and is in Story mode.
			if( UnitySingleton<GlobalGameManager>.Instance.CurrentGameSlot == null )
			{
				_difficultyMenuButton.SetActive( false );				
			}
			else
			{
				_difficultyMenuButton.SetActive(!UnitySingleton<GlobalGameManager>.Instance.CurrentGameSlot._gameData._difficultyChanged
												&&
												UnitySingleton<GlobalGameManager>.Instance.CurrentGameSlot._gameData._gameDifficulty == GameDifficulty.Medium
												&&
												UnitySingleton<GlobalGameManager>.Instance.CurrentGameMode == GameMode.Story);
			}
		}

		// Gives focus to the first Button found under _buttons.
		_eventSystem.SetSelectedGameObject(_buttons.GetComponentInChildren<Button>().gameObject);

		// Set only at the very end; OnDisable reads it to decide whether to undo the pause and
		// resume audio.
		_isOpen = true;
	}

	private void OpenGameOverMenu() 
	{
		_eventSystem.gameObject.SetActive(true);
		_menu.Open(false);

		UnitySingleton<GlobalGameManager>.Instance.Save();

		_buttons.gameObject.SetActive(false);

		_canvas.enabled = true;
		_menu.gameObject.SetActive(true);

		GameEventManager.GamePause(true);

		// Stop audio
		UnitySingleton<SoundManager>.Instance.PostEvent(AK.EVENTS.PAUSE_ALL, gameObject);
	}

	private void OnDisable() 
	{
		StopAllCoroutines();
		// Captured before it is cleared, for the unpause check below.
		bool wasOpen = _isOpen;
		_isOpen = false;

		_canvas.enabled = false;
        _menu.Close(null);

		_eventSystem.SetSelectedGameObject(null, new BaseEventData(_eventSystem));
		_eventSystem.gameObject.SetActive(false);

		if (wasOpen)
		{
			GameEventManager.GamePause(false);
			
			if (UnitySingleton<SoundManager>.IsAvailable())
				UnitySingleton<SoundManager>.Instance.PostEvent(AK.EVENTS.RESUME_ALL, gameObject);
		}
	}

	private void OnGameOverEnter() 
	{
		enabled = true;
	}

	private void OnGameOverExit() 
	{
		enabled = false;
		// Resets the voice flag so the next game over can play its line again.
		_voice._soundPlayed = false;
	}

	#region MenuButtonsFunctions
	#region Change Difficulty
	public void OpenChangeDifficultyMenu() 
	{
		_changeDifficultyMenu.GetComponent<DifficultyMenu>().HandleFurier(UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._speedrunUnlocked);
		UIMenuGroup._currentGroup.CloseAndOpen(_changeDifficultyMenu);
	}

	public void OnChangeDifficultyPopUp(string nextDifficulty) 
	{
		// Confirm action: restores the faded canvas groups, closes the open groups and applies the
		// chosen difficulty. Cancel (b) only restores the alphas.
		Action a = () => 
		{
			_furiCanvasGroup.alpha = 1.0f;
			_lineCanvasGroup.alpha = 1.0f;

			if (UIMenuGroup._currentGroup != null)
				UIMenuGroup._currentGroup.ForceClose();

			_menu.Close(null);
			UnitySingleton<GameManager>.Instance.CurrentDifficulty = (GameDifficulty)Enum.Parse(typeof(GameDifficulty), nextDifficulty);
		};

		Action b = () => 
		{
			_furiCanvasGroup.alpha = 1.0f;
			_lineCanvasGroup.alpha = 1.0f;
		};

		// A popup appears only when the choice differs from the current difficulty. Enum.Parse
		// throws if the string is not a GameDifficulty name.
		if (UnitySingleton<GameManager>.Instance.CurrentDifficulty != (GameDifficulty)Enum.Parse(typeof(GameDifficulty), nextDifficulty))
		{
			_furiCanvasGroup.alpha = 0.0f;
			_lineCanvasGroup.alpha = 0.0f;

			string lowerDesc = "PU_CHANGEDIFFICULTY_LOWER_DESC";
			string higherDesc = "PU_CHANGEDIFFICULTY_HIGHER_DESC";

			// Easy gets the "lower" description; any other differing choice gets the "higher" one.
			if (nextDifficulty == GameDifficulty.Easy.ToString())
				UnitySingleton<UIPopupManager>.Instance.OpenPopup("PU_DIFFICULTY_TITLE", lowerDesc, "PU_CHANGE", a, "PU_CANCEL", b, UIPopupManager.PopUpType.Difficulty);
			else
				UnitySingleton<UIPopupManager>.Instance.OpenPopup("PU_DIFFICULTY_TITLE", higherDesc, "PU_CHANGE", a, "PU_CANCEL", b, UIPopupManager.PopUpType.Difficulty);
		}
	}
	#endregion

	public void ConfirmGoToMainMenu() 
	{
		UnitySingleton<UIPopupManager>.Instance.OpenPopup("UI_MAINMENU", "PU_MAINMENU_DESC", "UI_QUIT", GoToMainMenu, "PU_CANCEL", null, UIPopupManager.PopUpType.Normal);
	}

	private void GoToMainMenu() 
	{
		UnitySingleton<GlobalGameManager>.Instance.GoToMainMenu();
	}

	public void ConfirmRestartSpeedrun()
	{
		UnitySingleton<UIPopupManager>.Instance.OpenPopup("UI_RESTART_SPEEDRUN", "PU_RESTARTSPEEDRUN_DESC", "UI_RESTART", RestartSpeedrun, "PU_CANCEL", null, UIPopupManager.PopUpType.Normal);
	}

	private void RestartSpeedrun()
	{
		UnitySingleton<GlobalGameManager>.Instance.StartSpeedrun(UnitySingleton<GameManager>.Instance.CurrentDifficulty);
	}
	#endregion

	public void Restart() 
	{
		// Acts only when the menu is fully open; disabling first runs the OnDisable cleanup before
		// the game is reset.
		if (_menu.CurrentMenuState == UIMenuGroup.MenuState.Open) 
		{
			enabled = false;
			UnitySingleton<GameManager>.Instance.Reset();
		}
	}
}
