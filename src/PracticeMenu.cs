/*
 * Controls the practice and extra level lists. Setting the difficulty or the mode updates the
 * list, the reward menu and the localized labels together. While the menu is open with a selection
 * and no popup, Update maps submit, delete and option presses to the selected level view. Those
 * presses submit the view, toggle its details or open a reward screen.
 */
using System;
using InControl;
using UnityEngine;
using UnityEngine.EventSystems;

public class PracticeMenu : MonoBehaviour
{
	private UIMenuGroup _menu;

	public RewardMenu _rewardMenu;

	public PracticeList _practiceList;

	public UILocalizeText _titleText;

	public UILocalizeText _difficultyText;

	public EventSystem _eventSystem;

	public UIScrollingHandler _uiScrollingHandler;

	private GameDifficulty _currentDifficulty;

	private ListMode _currentMode;

	public GameDifficulty CurrentDifficulty
	{
		get
		{
			return _currentDifficulty;
		}
		set
		{
			_currentDifficulty = value;
			// Pushes the value to the list and the reward menu; any difficulty other than Hard
			// shows the normal label.
			_practiceList.CurrentDifficulty = value;
			_rewardMenu.CurrentDifficulty = value;
			if (value == GameDifficulty.Hard)
			{
				_difficultyText.ChangeID("UI_FILTER_DIFFICULTY_HARD");
			}
			else
			{
				_difficultyText.ChangeID("UI_FILTER_DIFFICULTY_NORMAL");
			}
		}
	}

	public ListMode CurrentMode
	{
		get
		{
			return _currentMode;
		}
		set
		{
			_currentMode = value;
			_practiceList.CurrentMode = value;
			_titleText.ChangeID((value != ListMode.Practice) ? "UI_EXTRA" : "UI_PRACTICE");
		}
	}

	private void Awake()
	{
		_menu = GetComponent<UIMenuGroup>();
	}

	public void SetDifficulty(string difficulty)
	{
		// Takes an enum name such as "Hard"; a name that does not parse makes Enum.Parse throw.
		CurrentDifficulty = (GameDifficulty)(int)Enum.Parse(typeof(GameDifficulty), difficulty);
	}

	private void Update()
	{
		// Returns early unless the menu is active, fully open and has a current selection, and no
		// popup is shown.
		if (!base.isActiveAndEnabled || EventSystem.current == null || _eventSystem.currentSelectedGameObject == null || _menu.CurrentMenuState != UIMenuGroup.MenuState.Open || UnitySingleton<UIPopupManager>.Instance.IsPopUpOpen())
		{
			return;
		}
		if (UnitySingleton<InputControlManager>.Instance.GUISubmitWasPressed(true))
		{
			LevelView levelView = _uiScrollingHandler.GetSelected() as LevelView;
			if (levelView != null)
			{
				UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Submit);
				levelView.OnSubmit(null);
			}
		}
		if (UnitySingleton<InputControlManager>.Instance.GUIDeleteWasPressed())
		{
			LevelView levelView2 = _uiScrollingHandler.GetSelected() as LevelView;
			// Delete toggles details, but only on views that have data.
			if (levelView2 != null && levelView2.HasData)
			{
				UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Delete);
				SwitchLevelViewDetails(levelView2);
			}
		}
		// Option opens the reward screen unless it is already showing.
		if (UnitySingleton<InputControlManager>.Instance.GUIOptionWasPressed() && !_rewardMenu.gameObject.activeInHierarchy)
		{
			LevelView levelView3 = _uiScrollingHandler.GetSelected() as LevelView;
			if (levelView3 != null)
			{
				UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Options);
				OpenRewardMenu(levelView3);
			}
		}
	}

	private void OpenRewardMenu(LevelView levelView)
	{
		// Records in the list which level's artwork is open before switching menus.
		_practiceList.artworkOpened = true;
		_practiceList._artworkLevel = levelView;
		GetComponent<UIAnimatorMenuGroup>().CloseAndOpen(_rewardMenu.gameObject.GetComponent<UIAnimatorMenuGroup>());
		PracticeData practiceData = UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._unlockedLevels[levelView._levelID];
		// With no statistics for the view's difficulty, the reward shows rank NONE; otherwise the
		// stored statistics for that difficulty are passed.
		if (!practiceData._statistics.ContainsKey(levelView._gameDifficulty))
		{
			_rewardMenu.SetReward(levelView._levelID, GameRanking.Rank.NONE);
		}
		else
		{
			_rewardMenu.SetReward(levelView._levelID, practiceData._statistics[levelView._gameDifficulty], levelView._gameDifficulty);
		}
	}

	private void SwitchLevelViewDetails(LevelView levelView)
	{
		levelView.SwitchDetails();
	}

	[Serializable]
	public enum ListMode
	{
		Practice = 0,
		Extra = 1
	}
}
