/*
 * Decides which main menu buttons are visible from save and unlock state, sets the initial focus,
 * and routes game, practice, DLC and quit choices to the global game manager or to other menu
 * groups. On every enable it asks the global game manager to call back when ready, and only then
 * configures the buttons. It also listens for the achievement event that reveals the speedrun
 * buttons. Starting a game takes two steps. NewGame stores the mode and a target slot in fields,
 * then a difficulty callback reads those fields to start play.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
	public GameObject _continueButton;

	public GameObject _newGameButton;

	public GameObject _rankingButton;

	public GameObject _practiceButton;

	public GameObject _speedrunButton;

	public GameObject _creditsButton;

	public GameObject _extraDLC;

	public FirstMenu _firstMenu;

	public UIMenuGroup _difficultyMenu;

	public UIMenuGroup _simpleDifficultyMenu;

	public PracticeMenuHandler _practiceMenuHandler;

	public UIMenuGroup _speedrunMenu;

	public UIMenuGroup _buyDLCMenu;

	private UIMenuGroup _mainMenu;

	public Button _loadGameButton;

	public GridLayoutGroup _grid;

	public int paddingTop;

	public EventSystem _eventSystem;

	/// <summary>
	/// Mode from the last NewGame call; the difficulty callbacks branch on it.
	/// </summary>
	private GameMode _gameMode;

	/// <summary>
	/// Slot the next run is written to: a free slot in story mode, otherwise a new GameSlotInfo
	/// with ID -1.
	/// </summary>
	private GameSlotInfo _tempSlot;

	private void OnEnable()
	{
		_mainMenu = GetComponent<UIMenuGroup>();
		_mainMenu.Opened += OnOpened;
		GameEventManager.OnAchievementEvent += OnAchievementEvent;
		OnOpenStarted();
	}

	private void OnDisable()
	{
		_mainMenu.Opened -= OnOpened;
		GameEventManager.OnAchievementEvent -= OnAchievementEvent;
	}

	private void OnDestroy()
	{
	}

	private void OnOpened()
	{
		StartCoroutine(DelaySelection());
	}

	private void OnOpenStarted()
	{
		UnitySingleton<GlobalGameManager>.Instance.GlobalGameManagerReady(OnAllSlotsLoaded);
	}

	private void OnAllSlotsLoaded()
	{
		// Counts the visible buttons, starting at 3 for the entries that are always present. For
		// example, with continue, load, practice, speedrun, ranking, credits and DLC all shown,
		// the count is 10. That is one over nine, so the top padding shrinks by one cell height
		// plus spacing.
		int shownButtons = 2;
		shownButtons++;
		UnitySingleton<GlobalGameManager>.Instance.SelectCurrentSlot();
		// Continue needs a current slot that is not free, has a non-empty current level, and whose
		// level still exists in the level list.
		bool showButton = UnitySingleton<GlobalGameManager>.Instance.CurrentGameSlot != null && !UnitySingleton<GlobalGameManager>.Instance.IsFreeSlot(UnitySingleton<GlobalGameManager>.Instance.CurrentGameSlot._id) && !string.IsNullOrEmpty(UnitySingleton<GlobalGameManager>.Instance.CurrentGameSlot._gameData._currentLevel) && UnitySingleton<GlobalGameManager>.Instance._levels.Exist(UnitySingleton<GlobalGameManager>.Instance.CurrentGameSlot._gameData._currentLevel);
		_continueButton.SetActive(showButton);
		shownButtons += (showButton ? 1 : 0);
		showButton = UnitySingleton<GlobalGameManager>.Instance.GlobalGameData.AllGameSlot.Length > 0;
		_loadGameButton.gameObject.SetActive(showButton);
		shownButtons += (showButton ? 1 : 0);
		showButton = UnitySingleton<GlobalGameManager>.Instance.GlobalGameData.IsPracticeAvailable();
		_practiceButton.gameObject.SetActive(showButton);
		shownButtons += (showButton ? 1 : 0);
		showButton = UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._speedrunUnlocked;
		_speedrunButton.gameObject.SetActive(showButton);
		shownButtons += (showButton ? 1 : 0);
		showButton = UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._speedrunUnlocked;
		_rankingButton.gameObject.SetActive(showButton);
		shownButtons += (showButton ? 1 : 0);
		// The credits button is optional. When it is assigned, it shows outside demo builds once a
		// speedrun or the story has been finished.
		if ((bool)_creditsButton)
		{
			float bestTime;
			int bestPercent;
			GameRanking.Rank bestRank;
			showButton = !Tweakables.instance.buildParameters.IsBuildDemo() && (UnitySingleton<GlobalGameManager>.Instance.HasFinishedSpeedrun(out bestTime, out bestPercent) || UnitySingleton<GlobalGameManager>.Instance.HasFinishedStory(out bestRank, false));
			_creditsButton.gameObject.SetActive(showButton);
			shownButtons += (showButton ? 1 : 0);
		}
		DLCState bernardDLCState = UnitySingleton<SocialManager>.Instance.GetBernardDLCState();
		// When CheckDLCBossStates returns true, the menu returns to the title screen, and the DLC
		// button is neither toggled nor counted.
		if (UnitySingleton<GlobalGameManager>.Instance.CheckDLCBossStates(bernardDLCState))
		{
			_firstMenu.ReturnToTitleMenu();
		}
		else
		{
			_extraDLC.gameObject.SetActive(bernardDLCState != DLCState.UNAVAILABLE);
			shownButtons += ((bernardDLCState != DLCState.UNAVAILABLE) ? 1 : 0);
		}
		shownButtons = Mathf.Max(0, shownButtons - 9);
		// Each button beyond nine lowers the grid by one cell height plus spacing, truncated to an
		// int.
		_grid.padding.top = paddingTop - shownButtons * (int)(_grid.cellSize.y + _grid.spacing.y);
	}

	private IEnumerator DelaySelection()
	{
		yield return new WaitForEndOfFrame();
		// An existing active selection is kept. Otherwise focus goes to Continue when it is
		// visible, or else to New Game.
		if (_eventSystem.currentSelectedGameObject == null || !_eventSystem.currentSelectedGameObject.activeInHierarchy)
		{
			if (_continueButton.activeInHierarchy)
			{
				_eventSystem.SetSelectedGameObject(_continueButton);
			}
			else
			{
				_eventSystem.SetSelectedGameObject(_newGameButton);
			}
		}
	}

	public void Continue()
	{
		UnitySingleton<GlobalGameManager>.Instance.Continue();
	}

	public void NewGame()
	{
		NewGame(GameMode.Story);
	}

	public void NewSpeedrun()
	{
		NewGame(GameMode.Speedrun);
	}

	public void NewGamePlus()
	{
		NewGame(GameMode.NewGamePlus);
	}

	private void NewGame(GameMode gameMode)
	{
		_gameMode = gameMode;
		if (gameMode == GameMode.Story)
		{
			if (UnitySingleton<GlobalGameManager>.Instance.GlobalGameData.FreeSlotAvailable())
			{
				int id;
				// Finds the lowest slot ID that IsFreeSlot reports free, stopping at SLOT_COUNT.
				for (id = 0; id < GlobalGameDataInfo.SLOT_COUNT && !UnitySingleton<GlobalGameManager>.Instance.IsFreeSlot(id); id++)
				{
				}
				_tempSlot = UnitySingleton<GlobalGameManager>.Instance.GetGameSlot(id);
				SelectDifficulty();
			}
			else
			{
				UnitySingleton<UIPopupManager>.Instance.OpenPopup("PU_NEWGAME_TITLE", "PU_NEWGAME_NOSLOT_DESC", "PU_OK", null, null, null, UIPopupManager.PopUpType.Normal);
			}
			return;
		}
		_tempSlot = new GameSlotInfo();
		_tempSlot._id = -1;
		SelectDifficulty();
	}

	private void SelectDifficulty()
	{
		// Only story mode opens the difficulty menu; other modes go straight to the
		// medium-difficulty path.
		if (_gameMode == GameMode.Story)
		{
			_difficultyMenu.GetComponent<DifficultyMenu>().HandleFurier(UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._speedrunUnlocked);
			UIMenuGroup._currentGroup.CloseAndOpen(_difficultyMenu);
		}
		else
		{
			OnFurySelected();
		}
	}

	private void OnEraseSelected()
	{
		UnitySingleton<GlobalGameManager>.Instance.DeleteGameSlot(UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._currentGameSlot);
		SelectDifficulty();
	}

	private void OnNewSlotSelected()
	{
		int id;
		for (id = 0; id < GlobalGameDataInfo.SLOT_COUNT && !UnitySingleton<GlobalGameManager>.Instance.IsFreeSlot(id); id++)
		{
		}
		GameSlotInfo gameSlot = UnitySingleton<GlobalGameManager>.Instance.GetGameSlot(id);
		UnitySingleton<GlobalGameManager>.Instance.SelectGameSlot(gameSlot);
		SelectDifficulty();
	}

	/// <summary>
	/// Hard difficulty: story mode selects the pending slot and starts a new game, and every other
	/// mode starts a speedrun.
	/// </summary>
	public void OnFurierSelected()
	{
		if (_gameMode == GameMode.Story)
		{
			UnitySingleton<GlobalGameManager>.Instance.SelectGameSlot(_tempSlot);
			UnitySingleton<GlobalGameManager>.Instance.NewGame(_gameMode, GameDifficulty.Hard);
		}
		else
		{
			UnitySingleton<GlobalGameManager>.Instance.StartSpeedrun(GameDifficulty.Hard);
		}
	}

	/// <summary>
	/// Medium difficulty: this branch tests for Speedrun, so story and new game plus both start a
	/// new game on the pending slot.
	/// </summary>
	public void OnFurySelected()
	{
		if (_gameMode != GameMode.Speedrun)
		{
			UnitySingleton<GlobalGameManager>.Instance.SelectGameSlot(_tempSlot);
			UnitySingleton<GlobalGameManager>.Instance.NewGame(_gameMode, GameDifficulty.Medium);
		}
		else
		{
			UnitySingleton<GlobalGameManager>.Instance.StartSpeedrun(GameDifficulty.Medium);
		}
	}

	public void OnWalkSelected()
	{
		if (_gameMode == GameMode.Story)
		{
			UnitySingleton<GlobalGameManager>.Instance.SelectGameSlot(_tempSlot);
			UnitySingleton<GlobalGameManager>.Instance.NewGame(_gameMode, GameDifficulty.Easy);
		}
		else
		{
			UnitySingleton<GlobalGameManager>.Instance.StartSpeedrun(GameDifficulty.Easy);
		}
	}

	public void OpenPracticeMenu()
	{
		UIMenuGroup._currentGroup.CloseAndOpen(_practiceMenuHandler.GetPracticeMenu(PracticeMenu.ListMode.Practice, UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._speedrunUnlocked));
	}

	private void OpenExtraMenu()
	{
		UIMenuGroup._currentGroup.CloseAndOpen(_practiceMenuHandler.GetPracticeMenu(PracticeMenu.ListMode.Extra, true));
	}

	private void OpenBuyDLCMenu()
	{
		UIMenuGroup._currentGroup.CloseAndOpen(_buyDLCMenu);
	}

	public void OpenDLCMenu()
	{
		// INSTALLED opens the extras list unless CheckDLCBossStates sends the player to the title
		// screen. AVAILABLE opens the purchase menu. Any other state disables the DLC button and
		// moves focus to the selectable above it.
		switch (UnitySingleton<SocialManager>.Instance.GetBernardDLCState())
		{
		case DLCState.INSTALLED:
			if (UnitySingleton<GlobalGameManager>.Instance.CheckDLCBossStates(DLCState.INSTALLED))
			{
				_firstMenu.ReturnToTitleMenu();
			}
			else
			{
				OpenExtraMenu();
			}
			break;
		case DLCState.AVAILABLE:
			OpenBuyDLCMenu();
			break;
		case DLCState.UNAVAILABLE:
		default:
			Debug.LogWarning("DLC Bernard is unavailable, button shouldn't be enabled", null);
			Button dlcButton = _extraDLC.GetComponent<Button>();
			dlcButton.interactable = false;
			EventSystem.current.SetSelectedGameObject(dlcButton.FindSelectableOnUp().gameObject);
			break;
		}
	}

	public void OpenSpeedrunMenu()
	{
		UIMenuGroup._currentGroup.CloseAndOpen(_speedrunMenu);
	}

	public void ExitGame()
	{
		UnitySingleton<UIPopupManager>.Instance.OpenPopup("PU_NEWGAME_TITLE", "PU_QUIT_DESC", "PU_OK", QuitApplication, "PU_CANCEL", null, UIPopupManager.PopUpType.Normal);
	}

	private void QuitApplication()
	{
		Application.Quit();
	}

	private void OnAchievementEvent(AchievementEvent.EAchievementEvent aEvent)
	{
		// MainMenuNORRELIACode raises this event before setting _speedrunUnlocked, so the flag is
		// still false here on the first unlock and the buttons appear at once.
		if (aEvent == AchievementEvent.EAchievementEvent.NORRELIACode && !UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._speedrunUnlocked)
		{
			_speedrunButton.gameObject.SetActive(true);
			_rankingButton.gameObject.SetActive(true);
		}
	}
}
