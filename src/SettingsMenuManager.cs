/*
 * Drives a settings menu in which changes that need confirmation lock the menu until the player
 * applies or reverts them. When a handler reports such a change, the menu becomes unbackable and
 * the input layout enables Submit and relabels Cancel. Update then turns Submit, Cancel and Delete
 * presses into apply, revert or restore-defaults flows, each of which goes through a popup.
 * Applying a resolution change opens a timed popup whose cancel path puts back the earlier display
 * values. Confirming or reverting unlocks the menu, and _requestType decides whether unlocking
 * also closes it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

public class SettingsMenuManager : MonoBehaviour
{
	/// <summary>
	/// Holds the flow that ran last. ShouldReturn reads it when the menu unlocks, and only Apply or
	/// None closes the menu.
	/// </summary>
	public enum SettingRequestType
	{
		None,
		Apply,
		Revert,
		CancelApply,
		ReturnToDefault
	};
	
	[SerializeField]
	public UIMenuGroup _menu;

	/// <summary>
	/// Enables the Delete flow that restores defaults.
	/// </summary>
	public bool _defaultOptionsAvailable;
    /// <summary>
    /// Enables locking and the Submit/Cancel apply and revert flows.
    /// </summary>
    public bool _lockableMenu;
    /// <summary>
    /// Controls whose SelectionSettingsHandler components are checked, confirmed, reverted or
    /// restored. Every loop skips the inactive ones.
    /// </summary>
    public Selectable[] _valuesToManage;
    /// <summary>
    /// When set, confirm, revert and restore all reset the player action bindings first.
    /// </summary>
    public bool resetKeyboardBindings;
    /// <summary>
    /// May be left unset. ConfirmApply then looks both selections up among the children.
    /// </summary>
    public FullScreenSelection _fullscreenSelection;
    public ResolutionSelection _resolutionSelection;

    /// <summary>
    /// True only while the cancel path of the timed popup reverts values by hand, so the change
    /// events fired by those reverts don't lock the menu again.
    /// </summary>
    bool _isManuallyModifyingThings = false;
    /// <summary>
    /// True while confirmable changes are pending. It is kept in step with _menu._unbackable by
    /// LockMenu and UnlockMenu.
    /// </summary>
    bool _menuLocked;
    SettingRequestType _requestType;

    /// <summary>
    /// Listens to open and close only while enabled. OnDisable removes the same handlers.
    /// </summary>
    void OnEnable()
	{
        _menu.Opened += OnOpened;
        _menu.CloseStarted += OnCloseStarted;
	}
	
	void OnDisable()
    {
        _menu.Opened -= OnOpened;
        _menu.CloseStarted -= OnCloseStarted;
    }

    void OnOpened()
    {
        // The confirmation event is listened to only while a lockable menu is open. Submit starts
        // inactive unless the menu is already locked.
        if (_lockableMenu)
        {
            SelectionSettingsHandler.OnSettingNeedingConfirmationModified += OnSettingsModified;

            if(_menuLocked == false) GameEventManager.UpdateUILayoutButtonState(UIMenuInputLayout.EInputType.Submit, UIMenuInputLayout.EInputState.Inactive);
        }
    }

    void OnCloseStarted()
    {
        if (_lockableMenu)
        {
            SelectionSettingsHandler.OnSettingNeedingConfirmationModified -= OnSettingsModified;
        }
    }
	
	void Update()
	{
        // While any popup is open, no menu flow starts from these inputs.
        if (UnitySingleton<UIPopupManager>.Instance.IsPopUpOpen())
        {
            return;
        }

        // Submit applies and Cancel reverts only when an active handler reports a pending change.
        if (_lockableMenu && UnitySingleton<InputControlManager>.Instance.GUISubmitWasPressed(false) && HasPendingModifications())
        {
            UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Submit);
            _requestType = SettingRequestType.Apply;
            ConfirmApply();
        }

        if (_lockableMenu && UnitySingleton<InputControlManager>.Instance.GUICancelWasPressed() && HasPendingModifications())
        {
            UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Cancel);
            _requestType = SettingRequestType.Revert;
            ConfirmRevert();
        }

        // Restoring defaults needs neither a lockable menu nor pending changes.
        if (_defaultOptionsAvailable && UnitySingleton<InputControlManager>.Instance.GUIDeleteWasPressed())
        {
            UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Delete);
            ConfirmRestore();
        }
    }

    void OnSettingsModified(SelectionSettingsHandler settingModified)
    {
        // Ignores the changes made by the manual revert in ConfirmApply's cancel path.
        if (!_isManuallyModifyingThings)
        {
            LockMenu();
        }
    }

    /// <summary>
    /// Returns true at the first active control whose handler has a pending modification. A null or
    /// empty list gives false.
    /// </summary>
    bool HasPendingModifications()
    {
        if (_valuesToManage != null && _valuesToManage.Length > 0)
        {
            foreach (Selectable selE in _valuesToManage)
            {
                if (!selE.gameObject.activeInHierarchy)
                {
                    continue;
                }
				
                SelectionSettingsHandler handler = selE.GetComponent<SelectionSettingsHandler>();
                if (handler != null)
                {
                    if (handler.HasPendingModification)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    void LockMenu()
    {
        // Does nothing when already locked, so repeated changes start no extra layout coroutine.
        if (_menuLocked == false)
        {
            StartCoroutine(WaitThenUpdateLayoutElements(true));
            _menu._unbackable = true;
            _menuLocked = true;
        }
    }

    void UnlockMenu()
    {
        if (_menuLocked)
        {
            StartCoroutine(WaitThenUpdateLayoutElements(false));
            _menu._unbackable = false;
            _menuLocked = false;

            // Unlocking after Revert, CancelApply or ReturnToDefault keeps the menu open. Any
            // other request type backs out of it through _menu.Cancel.
            if (ShouldReturn())
            {
                ReturnToPreviousMenu();
            }
        }
    }

    IEnumerator WaitThenUpdateLayoutElements(bool lockMenu)
    {
        // Wait end of frame so the input layout change don't get overwridden
        yield return Yielders.EndOfFrame;
        UpdateLayoutElements(lockMenu);
    }

    void UpdateLayoutElements(bool lockMenu)
    {
        // Cancel is enabled to refuse input change
        // Submit is only enabled when some changes are pending
        if (lockMenu)
        {
            GameEventManager.UpdateUILayoutButtonText(UIMenuInputLayout.EInputType.Cancel, "PU_CANCEL");
            GameEventManager.UpdateUILayoutButtonState(UIMenuInputLayout.EInputType.Submit, UIMenuInputLayout.EInputState.Normal);
        }
        else
        {
            GameEventManager.UpdateUILayoutButtonText(UIMenuInputLayout.EInputType.Cancel, "UI_BACK");
            GameEventManager.UpdateUILayoutButtonState(UIMenuInputLayout.EInputType.Submit, UIMenuInputLayout.EInputState.Inactive);
        }
    }

    void PopUpCanceled()
    {
        // Reapplies the layout for the unchanged lock state at the end of the frame, after a popup
        // was dismissed with cancel.
        StartCoroutine(WaitThenUpdateLayoutElements(_menuLocked));
    }

    bool ShouldReturn()
    {
        return _requestType != SettingRequestType.ReturnToDefault && _requestType != SettingRequestType.CancelApply && _requestType != SettingRequestType.Revert;
    }

    void ReturnToPreviousMenu()
    {
        _menu.Cancel();
    }

    /// <summary>
    /// When a resolution change is pending, the resolution and fullscreen selections are confirmed
    /// at once, and a timed popup then asks whether to keep them. OK runs ConfirmOptions. Cancel
    /// puts back the saved display values and reverts the other handlers. Without a pending
    /// resolution change, values are confirmed directly.
    /// </summary>
    void ConfirmApply()
    {
        // if we manipulate some graphic settings, we need a special flow for those two
        // because the popup is here to make sure we didn't break the display
        if (_resolutionSelection == null)
        {
            _resolutionSelection = GetComponentInChildren<ResolutionSelection>();
        }
        if (_resolutionSelection != null && _resolutionSelection.HasPendingModification)
        {
            // These are read before ConfirmModification runs. The cancel lambda captures them, so
            // it restores the values from before this apply.
            bool validFullscreen = SettingsManager.Instance.Data._graphicsSettings.FullScreen;
            Vector2 validResolution = SettingsManager.Instance.Data._graphicsSettings.PreferredResolution;
            int validRefreshRate = SettingsManager.Instance.Data._graphicsSettings.PreferredRefreshRate;

            if (_fullscreenSelection == null)
            {
                _fullscreenSelection = GetComponentInChildren<FullScreenSelection>();
            }
            if (_resolutionSelection == null)
            {
                _resolutionSelection = GetComponentInChildren<ResolutionSelection>();
            }

            _resolutionSelection.ConfirmModification();
            // A FullScreenSelection must exist, either assigned or among the children, whenever a
            // resolution change is pending.
            _fullscreenSelection.ConfirmModification();

            UnitySingleton<UIPopupManager>.Instance.OpenPopup("UI_MAINMENU", "PU_CONFIRM_DESC", "PU_OK", ConfirmOptions, "PU_CANCEL", () =>
            {
                // CancelApply keeps the menu open when RevertOptions unlocks it. ManualRevert runs
                // after RevertOptions, so the saved display values are the ones that remain.
                _requestType = SettingRequestType.CancelApply;
                _isManuallyModifyingThings = true;
                RevertOptions();
                _fullscreenSelection.ManualRevert(validFullscreen);
                _resolutionSelection.ManualRevert(validResolution, validRefreshRate);
                _isManuallyModifyingThings = false;
                PopUpCanceled();
            }, UIPopupManager.PopUpType.Timed);
        }
        else
        {
            ConfirmOptions();
        }
    }

    void ConfirmRevert()
    {
        // OK reverts all active handlers and unlocks the menu. Cancel leaves the lock in place.
        UnitySingleton<UIPopupManager>.Instance.OpenPopup("UI_MAINMENU", "PU_REVERT_DESC", "PU_OK", RevertOptions, "PU_CANCEL", PopUpCanceled, UIPopupManager.PopUpType.Normal);
    }

    /// <summary>
    /// Confirms each active control's handler, then unlocks. With Apply set as the request type,
    /// this also closes the menu.
    /// </summary>
    void ConfirmOptions()
    {
		// Reset keys
		if(resetKeyboardBindings)
            UnitySingleton<InputControlManager>.Instance.ResetPlayerActionBindings();

        // Accept the value modification
        if (_valuesToManage != null && _valuesToManage.Length > 0)
        {
            foreach (Selectable selE in _valuesToManage)
            {
                if (!selE.gameObject.activeInHierarchy)
                {
                    continue;
                }

                SelectionSettingsHandler handler = selE.GetComponent<SelectionSettingsHandler>();
                if (handler != null)
                {
                    handler.ConfirmModification();
                }
            }
        }

        UnlockMenu();
    }

    /// <summary>
    /// Works like ConfirmOptions but calls RevertModification. The request type set before it keeps
    /// the menu open.
    /// </summary>
    void RevertOptions()
    {
        // Reset keys
        if (resetKeyboardBindings)
            UnitySingleton<InputControlManager>.Instance.ResetPlayerActionBindings();

        // Revert the value modification
        if (_valuesToManage != null && _valuesToManage.Length > 0)
        {
            foreach (Selectable selE in _valuesToManage)
            {
                if (!selE.gameObject.activeInHierarchy)
                {
                    continue;
                }

                SelectionSettingsHandler handler = selE.GetComponent<SelectionSettingsHandler>();
                if (handler != null)
                {
                    handler.RevertModification();
                }
            }
        }

        UnlockMenu();
    }

    void ConfirmRestore()
    {
        UnitySingleton<UIPopupManager>.Instance.OpenPopup("UI_MAINMENU", "PU_DEFAULT_DESC", "PU_OK", RestoreOptions, "PU_CANCEL", PopUpCanceled, UIPopupManager.PopUpType.Normal);
    }

    /// <summary>
    /// Restores defaults for each active control and stops at the first step that handles it:
    /// sliders first, then handlers that claim the restore, then SelectionCounter. The restored
    /// values are then applied one frame later.
    /// </summary>
    void RestoreOptions()
    {
        // Reset keys
        if (resetKeyboardBindings)
            UnitySingleton<InputControlManager>.Instance.ResetPlayerActionBindings();

        // Restore default value for each selection
        if (_valuesToManage != null && _valuesToManage.Length > 0)
        {
            foreach (Selectable selE in _valuesToManage)
            {
				if (!selE.gameObject.activeInHierarchy)
				{
					continue;
				}
				
				if (HandleSliderValues(selE))
				{
					continue;
				}
				
				if (FindSpecialComponents(selE))
				{
					continue;
				}
				
				// Reached only for a non-slider control on which no handler returned true from
				// OnRestoreDefault.
				if (selE is SelectionCounter)
				{
					(selE as SelectionCounter).RestoreDefault();
                }
            }
        }

        StartCoroutine(OnValuesRestoredToDefault());
    }

    /// <summary>
    /// Any Slider counts as handled. A HUDPositionSlider restores its own default, and any other
    /// slider is set to the middle (normalizedValue 0.5).
    /// </summary>
    bool HandleSliderValues(Selectable s)
    {
        if (s is Slider)
        {
            HUDPositionSlider slider = s.GetComponent<HUDPositionSlider>();

            if (slider != null)
            {
                slider.RestoreDefault();
            }
            else
            {
                (s as Slider).normalizedValue = 0.5f;
            }

            return true;
        }

        return false;
    }

	bool FindSpecialComponents(Selectable s)
	{
		bool specialValuesFound = false;
		
		SelectionSettingsHandler[] specialComponentFound = s.GetComponents<SelectionSettingsHandler>();
		for (int j = 0; j < specialComponentFound.Length; ++j)
        {
			// Because || short-circuits, handlers after the first one that returns true are not
			// called.
			specialValuesFound = specialValuesFound || specialComponentFound[j].OnRestoreDefault();
        }
		
		return specialValuesFound;
	}

    /// <summary>
    /// With a lockable menu, the restored values go through the apply flow as ReturnToDefault. That
    /// goes through the timed popup if the resolution changed, and the menu stays open.
    /// Non-lockable menus stop after restoring.
    /// </summary>
    IEnumerator OnValuesRestoredToDefault()
    {
        yield return new WaitForEndOfFrame();
		
		if (_lockableMenu)
		{
            _requestType = SettingRequestType.ReturnToDefault;
            ConfirmApply();
        }
    }
}
