/*
 * Toggles one selectable and, each frame while the InControl input module is active, no popup is
 * open and the current menu group is open, turns a GUI submit press into a click on the currently
 * selected Button.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DifficultyMenu : MonoBehaviour
{
    public Selectable _furier;

    /// <summary>
    /// Does nothing when no selectable is assigned.
    /// </summary>
    public void HandleFurier(bool activateButton)
    {
        if (_furier != null)
        {
            _furier.interactable = activateButton;
        }
    }

    public void Update()
    {
        if (EventSystem.current.currentInputModule is InControl.InControlInputModule && !UIPopupManager.Instance.IsPopUpOpen() && UIMenuGroup._currentGroup.CurrentMenuState == UIMenuGroup.MenuState.Open)
        {
            if (InputControlManager.Instance.GUISubmitWasPressed(true) && EventSystem.current.currentSelectedGameObject != null)
            {
                UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Submit);
                Button _button = EventSystem.current.currentSelectedGameObject.GetComponent<Button>();
                if (_button != null)
                {
                    _button.onClick.Invoke();
                }
            }
        }
    }
}
