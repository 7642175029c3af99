/*
 * Singleton that routes popup requests to one of four inspector-assigned popups, chosen by
 * PopUpType. A popup is shown only when the chosen one exists and some menu group is current. The
 * Standalone type is the exception: it needs no current group and is opened through a helper. When
 * no popup can be shown, the OK action runs at once. CanOpenPopUp applies the same test.
 * IsPopUpOpen and IsPopUp report popup state and membership for other menus.
 */
using System;
using UnityEngine;

public class UIPopupManager : UnitySingleton<UIPopupManager>
{
	public enum PopUpType
	{
		Normal,
		Timed,
		Difficulty,
		Standalone
	}

	public UIPopup _popUp;

	public UIPopupTimed _popUpTimed;

	public UIPopup _difficultyPopUp;

	public UIPopup _standalonePopUp;

	public UIPopUpStandaloneMenu _standaloneHelper;

	public void OpenPopup(string title, string message, string okLabel, Action ok, string cancelLabel, Action cancel, PopUpType type = PopUpType.Normal)
	{
		UIPopup popUp = GetPopUp(type);
		if (popUp != null && (UIMenuGroup._currentGroup != null || type == PopUpType.Standalone))
		{
			if (type == PopUpType.Timed)
			{
				(popUp as UIPopupTimed).Open(title, message, okLabel, ok, cancelLabel, cancel);
			}
			else if (type == PopUpType.Standalone)
			{
				if (_standalonePopUp == null || _standaloneHelper == null)
				{
					Debug.LogError("[PopUpManager] Error, PopUpStandalone system can't be found. Please report this.");
				}
				// The helper receives the popup together with every argument, then is opened to
				// display it.
				_standaloneHelper.SetPopUp(popUp, title, message, okLabel, ok, cancelLabel, cancel);
				_standaloneHelper.Open();
			}
			else
			{
				popUp.Open(title, message, okLabel, ok, cancelLabel, cancel);
			}
		}
		else
		{
			if (popUp == null || _standaloneHelper == null)
			{
				Debug.LogError("[PopUpManager] Error, PopUpStandalone system can't be found. Please report this.");
			}
			// Example: with no current menu group, a Normal request calls ok() directly and never
			// calls cancel.
			if (ok != null)
			{
				ok();
			}
		}
	}

	private UIPopup GetPopUp(PopUpType type)
	{
		// An enum value that is not listed leaves result null, which both OpenPopup and
		// CanOpenPopUp treat as unable to open.
		UIPopup result = null;
		switch (type)
		{
		case PopUpType.Normal:
			result = _popUp;
			break;
		case PopUpType.Timed:
			result = _popUpTimed;
			break;
		case PopUpType.Difficulty:
			result = _difficultyPopUp;
			break;
		case PopUpType.Standalone:
			result = _standalonePopUp;
			break;
		}
		return result;
	}

	public bool CanOpenPopUp(PopUpType type)
	{
		return GetPopUp(type) != null && (!(UIMenuGroup._currentGroup == null) || type == PopUpType.Standalone);
	}

	public bool IsPopUpOpen()
	{
		bool isOpen = false;
		if (_popUp != null)
		{
			// A popup counts as open only while its component is active and enabled and its group
			// is Opening or Open; any other menu state counts as closed.
			isOpen |= _popUp.isActiveAndEnabled && (_popUp.GetComponent<UIMenuGroup>().CurrentMenuState == UIMenuGroup.MenuState.Open || _popUp.GetComponent<UIMenuGroup>().CurrentMenuState == UIMenuGroup.MenuState.Opening);
		}
		if (_popUpTimed != null)
		{
			isOpen |= _popUpTimed.isActiveAndEnabled && (_popUpTimed.GetComponent<UIMenuGroup>().CurrentMenuState == UIMenuGroup.MenuState.Open || _popUpTimed.GetComponent<UIMenuGroup>().CurrentMenuState == UIMenuGroup.MenuState.Opening);
		}
		if (_difficultyPopUp != null)
		{
			isOpen |= _difficultyPopUp.isActiveAndEnabled && (_difficultyPopUp.GetComponent<UIMenuGroup>().CurrentMenuState == UIMenuGroup.MenuState.Open || _difficultyPopUp.GetComponent<UIMenuGroup>().CurrentMenuState == UIMenuGroup.MenuState.Opening);
		}
		if (_standalonePopUp != null)
		{
			isOpen |= _standalonePopUp.isActiveAndEnabled && (_standalonePopUp.GetComponent<UIMenuGroup>().CurrentMenuState == UIMenuGroup.MenuState.Open || _standalonePopUp.GetComponent<UIMenuGroup>().CurrentMenuState == UIMenuGroup.MenuState.Opening);
		}
		return isOpen;
	}

	public bool IsPopUp(UIMenuGroup menu)
	{
		if (menu == null)
		{
			return false;
		}
		if ((_popUp != null && menu == _popUp.MenuGroup) || (_difficultyPopUp != null && menu == _difficultyPopUp.MenuGroup) || (_popUpTimed != null && menu == _popUpTimed.MenuGroup) || (_standalonePopUp != null && menu == _standalonePopUp.MenuGroup))
		{
			return true;
		}
		return false;
	}
}
