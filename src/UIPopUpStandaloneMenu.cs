/*
 * Shows a popup even when no menu is open, by first opening a helper menu group with its own
 * EventSystem when needed. SetPopUp stores the popup, its texts and its callbacks, and must run
 * before Open. Open waits for the current group to finish opening, or for a closing group to close
 * and then retries, and opens the popup one frame after a group is open. When the popup's group
 * closes, it waits a frame and, if the helper menu is still current, restores the previous
 * EventSystem and force-closes the helper.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIPopUpStandaloneMenu : MonoBehaviour
{
	public UIMenuGroup _helperMenu;
    public EventSystem _eventSystem;
    /// <summary>
    /// EventSystem that was current before SetEventSystem swapped in _eventSystem, or null when
    /// _eventSystem was already current.
    /// </summary>
    public EventSystem _lastEventSystem;
    bool _lastEventSystemWasActive;

	UIPopup _popup;
	UIMenuGroup _popupMenu;
	UIPopup _savedPopup;

    string _title;
    string _message;
    string _okLabel;
    System.Action _ok;
    string _cancelLabel;
    System.Action _cancel;

    public void SetPopUp( UIPopup popup, string title, string message, string okLabel, System.Action ok, string cancelLabel, System.Action cancel )
	{
		_popup = popup;

        _title = title;
		_message = message;

        _okLabel = okLabel;
        _ok = ok;

        _cancelLabel = cancelLabel;
        _cancel = cancel;

		// The popup's own UIMenuGroup, whose Closed event later starts the cleanup.
		_popupMenu = popup.GetComponent<UIMenuGroup>();
	}

	public void Open()
	{
		// With no open group, the helper menu is opened so the popup has a group to sit on, and
		// this waits for Opened on whatever group is current after that call.
		if (UIMenuGroup._currentGroup == null || UIMenuGroup._currentGroup.CurrentMenuState == UIMenuGroup.MenuState.Close)
		{
			_helperMenu.Open(true, null);
            SetEventSystem();
            UIMenuGroup._currentGroup.Opened += OnMenuOpened;
		}
		else
		{
            if ( UIMenuGroup._currentGroup.CurrentMenuState == UIMenuGroup.MenuState.Opening )
            {
                UIMenuGroup._currentGroup.Opened += OnMenuOpened;
            }
            else if ( UIMenuGroup._currentGroup.CurrentMenuState == UIMenuGroup.MenuState.Open )
            {
                StartCoroutine( WaitAndOpenPopUp() );
            }
            else
            {
                // Any other state is treated as closing: wait for Closed, then retry Open a frame
                // later.
                UIMenuGroup._currentGroup.Closed += OnPreviousMenuClosed;
            }
		}
	}

	private void OnPreviousMenuClosed()
	{
		UIMenuGroup._currentGroup.Closed -= OnPreviousMenuClosed;
		StartCoroutine( WaitAndCheckMenuState() );
	}

	private IEnumerator WaitAndCheckMenuState()
	{
		yield return null;

		string testName = "[Standalone PopUp] Waited for menu close";
		Debug.LogWarning( testName );

		// Restart opening process
		Open();
	}

	private void OnMenuOpened()
	{
        UIMenuGroup._currentGroup.Opened -= OnMenuOpened;
        StartCoroutine(WaitAndOpenPopUp());
	}
    private IEnumerator WaitAndOpenPopUp()
    {
        // Wait one frame
        yield return null;

        // Open popup
        _popup.Open(_title, _message, _okLabel, _ok, _cancelLabel, _cancel);

        // Listen to the closed event to perform the cleanup operations
        _popupMenu.Closed += PopUpClosed;
    }

	private void PopUpClosed()
	{
		// Cleanup
		_popupMenu.Closed -= PopUpClosed;
		StartCoroutine( WaitAndCloseMenu() );
	}

	private IEnumerator WaitAndCloseMenu()
	{
        yield return null;

        // Cleanup happens only if the helper is still the current group, so a menu that has taken
        // over keeps its EventSystem. A group named DebugMenu is not force-closed.
        if (UIMenuGroup._currentGroup == _helperMenu)
        {
            ResetEventSystem();

            if (UIMenuGroup._currentGroup != null && UIMenuGroup._currentGroup.name != "DebugMenu")
            {
                UIMenuGroup._currentGroup.ForceClose();
            }
        }
	}

    void SetEventSystem()
    {
        if (EventSystem.current != null)
        {
            _lastEventSystemWasActive = EventSystem.current.isActiveAndEnabled;
            // The previous EventSystem is disabled only when it differs from ours, so the two are
            // not active together.
            if(EventSystem.current != _eventSystem)
            {
                _lastEventSystem = EventSystem.current;
                _lastEventSystem.gameObject.SetActive(false);
            }
            else
            {
                _lastEventSystem = null;
            }
        }
        else
        {
            _lastEventSystemWasActive = false;
        }

        _eventSystem.gameObject.SetActive(true);
    }

    /// <summary>
    /// Re-enables the remembered EventSystem and disables ours, then applies the active flag
    /// recorded in SetEventSystem to whichever EventSystem is now current.
    /// </summary>
    void ResetEventSystem()
    {
        // this standalone manages there event system if other event system was active
        if (_lastEventSystem != null)
        {
            _eventSystem.gameObject.SetActive(false);
            _lastEventSystem.gameObject.SetActive(true);
        }

        // Set event system previous state
        EventSystem.current.gameObject.SetActive(_lastEventSystemWasActive);
    }
}
