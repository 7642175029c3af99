/*
 * Runs the title engagement screen. Start opens the press-any-button group and flags a pending
 * popup when the global manager has one queued; Update shows that popup once the current group is
 * open, and otherwise waits for any key, mouse button or controller button. A press plays the
 * submit sound once and starts LoadMainMenu, which closes the group, shows the loading indicator,
 * reloads settings and global data, and loads the menu scene asynchronously. A static flag is set
 * in Awake and cleared in OnDestroy.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using Users;

public class EngagementMenu : MonoBehaviour
{
    /// <summary>
    /// Seconds the empty screen stays open before switching to the press-any-button group.
    /// </summary>
    private const float kTimeToWait             = 2f;
    public UIMenuGroup _emptyScreen             = null;
    public UIMenuGroup _pressAnyButton          = null;
    public GameObject _loadingVoice				= null;

    private UIMenuGroup _currentMenu            = null;
    private UIMenuGroup CurrentMenu {
        get {
            return _currentMenu;
        }
        set {
            _currentMenu                        = value;
        }
    }

    private bool _shouldDisplayPopup            = false;
    public bool _debugForcePopUp                = false;

    private bool _loadingMainMenu               = false;
    private bool _keyPressed                    = false;
    /// <summary>
    /// Static, so once cleared it stays false for later instances of this menu.
    /// </summary>
    private static bool firstTime               = true;
    private float _timer                        = 0;

    public static bool isInEngagementScreen     = false;

    private void Awake()
    {
        isInEngagementScreen                    = true;

        // The debug flag queues a profile-change popup once the global manager reports ready.
        if (_debugForcePopUp)
        {
            GlobalGameManager.Instance.GlobalGameManagerReady(ForcePopUp);
        }
    }

    private void ForcePopUp()
    {
        GlobalGameManager.Instance.PopupType    = EngagementPopupType.ProfileChange;
        _shouldDisplayPopup                     = true;
    }

    private void Start()
    {
        CurrentMenu                             = _pressAnyButton;
        CurrentMenu.Open(true);
        if (GlobalGameManager.IsAvailable() && GlobalGameManager.Instance.PopupType != EngagementPopupType.None)
        {
            _shouldDisplayPopup                 = true;
        }
    }

    private void OnDestroy()
    {
        isInEngagementScreen = false;
    }

    private void Update()
    {
        if (_shouldDisplayPopup && CurrentMenu.CurrentMenuState == UIMenuGroup.MenuState.Open)
        {
            if (GlobalGameManager.IsAvailable())
            {
                if (GlobalGameManager.Instance.PopupType == EngagementPopupType.ProfileChange)
                {
                    UIPopupManager.Instance.OpenPopup("Profile changed", "XR_PROFILE_DISCONNECTED_MSG", "PU_OK", OpenPressAnyButtonMenu, string.Empty, null, UIPopupManager.PopUpType.Normal);
                }
                // The popup type is consumed here so it shows once; only ProfileChange opens a
                // popup, any other type is just cleared.
                GlobalGameManager.Instance.PopupType    = EngagementPopupType.None;
            }
            _shouldDisplayPopup                         = false;
        }

        if (!UIPopupManager.Instance.IsPopUpOpen())
        {
            if (CurrentMenu == _pressAnyButton)
            {
                if (InControl.InputManager.ActiveDevice.AnyButtonWasPressed || Input.anyKeyDown || Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
                {
                    // _keyPressed blocks repeat presses once loading has started.
                    if (!_keyPressed)
                    {
                        OnAnyKeyPressed();
                    }
                }
            }
            else if (CurrentMenu == _emptyScreen && firstTime && CurrentMenu.CurrentMenuState == UIMenuGroup.MenuState.Open)
            {
                // Accumulates smoothDeltaTime, e.g. at 60 fps about 120 frames reach the 2 s wait.
                _timer                              += Time.smoothDeltaTime;
                if(_timer >= kTimeToWait)
                {
                    CurrentMenu.CloseAndOpen(_pressAnyButton);
                    CurrentMenu                     = _pressAnyButton;
					firstTime                       = false;
					_loadingVoice.SetActive(false);
				}
            }
        }
    }

    private void OpenPressAnyButtonMenu()
    {
        CurrentMenu.CloseAndOpen(_pressAnyButton);
        CurrentMenu                                 = _pressAnyButton;
    }

    private void OnAnyKeyPressed()
    {
        _keyPressed                                 = true;
        UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Submit);

        StartCoroutine(LoadMainMenu());
    }

    private void OnXboxOneUserChange(User currentUser)
    {
        // Both handlers remove both subscriptions first, so at most one of them acts per
        // subscription; a null user or a load already under way re-arms the key press.
        XboxOneUserManager.Instance.OnXboxOneUserChange     -= OnXboxOneUserChange;
        XboxOneUserManager.Instance.OnXboxOneUserDidntChange-= OnXboxOneUserDidntChange;
        if (!_loadingMainMenu && currentUser != null)
        {
            _loadingMainMenu = true;
            StartCoroutine(LoadMainMenu());
        }
        else
        {
            _keyPressed                                     = false;
        }
    }

    private void OnXboxOneUserDidntChange(User currentUser)
    {
        XboxOneUserManager.Instance.OnXboxOneUserChange     -= OnXboxOneUserChange;
        XboxOneUserManager.Instance.OnXboxOneUserDidntChange-= OnXboxOneUserDidntChange;
        if (!_loadingMainMenu && currentUser != null)
        {
            _loadingMainMenu = true;
            StartCoroutine(LoadMainMenu());
        }
        else
        {
            _keyPressed                                     = false;
        }
    }

    private void SetCurrentMenu()
    {
        CurrentMenu                                         = _pressAnyButton;
        _pressAnyButton.Open(true);
    }

    private IEnumerator LoadMainMenu()
    {
        // Closes the group and shows the indicator, then yields one frame before reloading
        // settings and global data.
        CurrentMenu.Close();
        _loadingVoice.SetActive(true);

        yield return null;

        if (SettingsManager.IsAvailable)
        {
            SettingsManager.Instance.Reload();
        }

        if (GlobalGameManager.IsAvailable())
        {
            GlobalGameManager.Instance.Reload();
        }

        FirstMenu.FirstTime                                 = true;

        // Single mode unloads the current scene; when this object goes with it, OnDestroy clears
        // isInEngagementScreen.
        AsyncOperation operation                            = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("ScenesMenu", UnityEngine.SceneManagement.LoadSceneMode.Single);

        while (!operation.isDone) {
            yield return new WaitForEndOfFrame();
        }

        yield return operation;
    }
}
