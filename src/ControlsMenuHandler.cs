/*
 * Exposes three controls menu groups, but GetControlsMenu always returns the PC one.
 */
using UnityEngine;

public class ControlsMenuHandler : MonoBehaviour
{
    public UIMenuGroup _ps4ControlsMenu;
    public UIMenuGroup _xboxControlsMenu;
    public UIMenuGroup _pcControlsMenu;

    public UIMenuGroup GetControlsMenu()
    {
        return _pcControlsMenu;
    }
}
