/*
 * Picks which practice menu to open: the list mode is stored on the level menu's PracticeMenu
 * either way, then the difficulty menu is returned, or the level menu with Medium difficulty
 * preset.
 */
using UnityEngine;
using Steamworks;
using DG.Tweening;

public class PracticeMenuHandler : MonoBehaviour
{
	public UIMenuGroup _selectDifficultyMenu;
	public UIMenuGroup _selectLevelMenu;

	public UIMenuGroup GetPracticeMenu(PracticeMenu.ListMode mode, bool showSelectDifficultyMenu)
	{
		if (showSelectDifficultyMenu)
		{
			_selectLevelMenu.GetComponent<PracticeMenu>().CurrentMode = mode;

			return _selectDifficultyMenu;
		}
		else
		{
			PracticeMenu practiceMenu = _selectLevelMenu.GetComponent<PracticeMenu>();
			practiceMenu.CurrentMode = mode;
			practiceMenu.CurrentDifficulty = GameDifficulty.Medium;

			return _selectLevelMenu;
		}
	}
}
