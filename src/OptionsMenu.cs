/*
 * Opens the controls menu supplied by the handler in place of the current menu group.
 */
using UnityEngine;

public class OptionsMenu : MonoBehaviour
{
	public ControlsMenuHandler _controlsMenu;

	public void OpenControlsMenu()
	{
		UIMenuGroup._currentGroup.CloseAndOpen(_controlsMenu.GetControlsMenu());
	}
}
