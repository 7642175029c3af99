/*
 * Runs the startup chain of menus: optional launch options, title screen, "press any button", then
 * main menu. CurrentMenu's setter records which menu follows each one in _nextMenu, and OnClosed
 * advances to it. Startup waits until settings are ready, PawnStateFactory has prepared its info
 * and GlobalGameManager has reported ready. OnReady then picks the first menu: launch options on a
 * first run or when forced, the title screen on a fresh launch, or press-any-button when the scene
 * is reached again in the same session (static firstTime). Update moves the title on after
 * _timeOnTitle once the diorama is ready, closes launch options on submit and opens the main menu
 * on any input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using InControl;
using Steamworks;

public class FirstMenu : MonoBehaviour
{
    public float _timeBeforeLine = 0.5f;
    public UIMenuGroup _titleScreen;
    public UIMenuGroup _launchOptionsMenu;
    public UIMenuGroup _pressAnyButton;
    public UIMenuGroup _mainMenu;
    public UIMenuGroup _rankingMenu;
    public GameObject _uiVoiceLine;
    public bool _forceLaunchOptionsMenu;
    public GameObject _voiceLoading;

    private Image _backgroundImage;
    private bool _shouldDisplayBackgroundImage;
    private DLCState dlcStateWhenLostFocus;

    private bool UseLaunchOptionsMenu
    {
        // True while the settings still carry their first-time flag, or when the inspector forces
        // the menu.
        get { return (SettingsManager.Instance.Data._firstTime || _forceLaunchOptionsMenu); }
    }

    public float _timeOnTitle;
    /// <summary>
    /// Static, so it survives scene reloads; after the first OnReady, later visits skip both launch
    /// options and the title.
    /// </summary>
    private static bool firstTime = true;
    /// <summary>
    /// When set before this scene starts, OnReady builds the back history press-any-button → main
    /// menu → ranking instead of opening CurrentMenu, then clears the flag.
    /// </summary>
    public static bool _openRanking;
    private UIMenuGroup _currentMenu;
    private UIMenuGroup CurrentMenu
    {
        get { return _currentMenu; }
        set
        {
            if (value == _launchOptionsMenu)
            {
                // Entering launch options starts the diorama load right away and queues the title.
                // OnReady skips its own LoadDiorama in this case, so the load starts only once.
                _nextMenu = _titleScreen;
                StartCoroutine(LoadDiorama());
            }
            else if (value == _titleScreen)
            {
                _titleScreenOpen = true;
                // Start time for the title timeout checked in Update.
                _timeTitleStart = Time.timeSinceLevelLoad;
                _nextMenu = _pressAnyButton;
            }
            else if (value == _pressAnyButton)
                _nextMenu = _mainMenu;
            else
                _nextMenu = null;

            if (value == _titleScreen)
                isInTitleScreen = true;
            else
                isInTitleScreen = false;

            _currentMenu = value;
        }
    }
    private UIMenuGroup _nextMenu;
    private bool _titleScreenOpen;
    private bool _isDioramaReady;
    public DioramaLoader _dioramaLoader;
    private float _timeTitleStart;

    public static bool isInTitleScreen;

    public static bool FirstTime
    {
        get { return firstTime; }
        set { firstTime = value; }
    }

    void Awake()
    {
        isInTitleScreen = true;

        _backgroundImage = GetComponent<Image>();
        _shouldDisplayBackgroundImage = true;

        TimeManager.timeScale = 1.0f;

        // If settings are already ready, continuation waits for the end of the frame; otherwise it
        // waits for the OnSettingsReady event.
        if (SettingsManager.Instance.IsReady)
            StartCoroutine(WaitSecondFrame());
        else
            SettingsManager.Instance.OnSettingsReady += OnSettingsReady;

        _voiceLoading.SetActive(true);
        UnitySingleton<GlobalGameManager>.Instance.GlobalGameManagerReady(OnGlobalGameManagerReady);
    }

    private bool globalGameManagerReady;
    private void OnGlobalGameManagerReady() 
    {
        globalGameManagerReady = true;
    }

    void OnDestroy()
    {
        isInTitleScreen = false;
        GameEventManager.OnFocusChange -= OnFocusCheckIfDLCWasBought;
    }

    private IEnumerator WaitSecondFrame()
    {
        yield return Yielders.EndOfFrame;

        OnSettingsReady();
    }

    private void OnSettingsReady()
    {
        if (IsReady())
            OnReady();
        else
            StartCoroutine(WaitForReadiness());
    }

    private IEnumerator WaitForReadiness()
    {
        // Polls once per frame until both readiness conditions hold.
        while (!IsReady())
            yield return null;

        OnReady();
    }

    private bool IsReady()
    {
        return PawnStateFactory.prepareDictInfoDone && globalGameManagerReady;
    }

    private void OnReady()
    {
        _voiceLoading.SetActive(false);

        DLCState state = UnitySingleton<SocialManager>.Instance.GetBernardDLCState();
        // Applies the DLC boss state before any menu is opened.
        UnitySingleton<GlobalGameManager>.Instance.CheckDLCBossStates(state);

        // Focus tracking runs only in non-disc builds, so a DLC bought while the game is out of
        // focus can be detected.
        if (!Tweakables.instance.buildParameters.isDiscVersion)
            GameEventManager.OnFocusChange += OnFocusCheckIfDLCWasBought;

        if (firstTime)
        {
            if (UseLaunchOptionsMenu)
            {
                CurrentMenu = _launchOptionsMenu;
                // Clears the first-time flag in memory; Update saves the settings when launch
                // options are closed by submit.
                SettingsManager.Instance.Data._firstTime = false;
            }
            else
            {
                CurrentMenu = _titleScreen;
                StartCoroutine(PlayVoiceLine());
            }
        }
        else
        {
            // Later visits start at press-any-button and clear the background flag; the image
            // stays shown only while the diorama is not loaded.
            CurrentMenu = _pressAnyButton;
            StartCoroutine(PlayVoiceLine());
            _shouldDisplayBackgroundImage = false;
            ToggleBackgroundImageWhenNecessary();
        }

        firstTime = false;

        if (!_openRanking)
            CurrentMenu.Open(CurrentMenu != _titleScreen);
        else
        {
            _mainMenu.FakePrevious(_pressAnyButton);
            _rankingMenu.FakePreviousOpen(_mainMenu);
            _openRanking = false;
        }

        if (CurrentMenu != _launchOptionsMenu)
            StartCoroutine(LoadDiorama());
    }

    private IEnumerator LoadDiorama()
    {
        // Registers a "DIORAMA" loading thread; Update reports the loader's progress to it each
        // frame until the loader is ready and the thread is closed.
        UnitySingleton<GlobalGameManager>.Instance.AddLoadingThread("DIORAMA", 5.0f);

        while (!_dioramaLoader._isReady)
            yield return Yielders.EndOfFrame;
        
        UnitySingleton<GlobalGameManager>.Instance.CloseLoadingThread("DIORAMA");
        _isDioramaReady = true;
    }
    
    public void ToggleBackgroundImageWhenNecessary () {
        if (_backgroundImage != null)
            _backgroundImage.enabled = _shouldDisplayBackgroundImage || !_dioramaLoader._isDioramaLoaded;
    }
    
    void Update()
    {
        if (CurrentMenu == _titleScreen)
        {
            // The title closes only when the time has elapsed, it is still open, and the diorama
            // is ready. Clearing _titleScreenOpen afterwards makes this fire once.
            if (Time.timeSinceLevelLoad - _timeTitleStart >= _timeOnTitle && _titleScreenOpen && _isDioramaReady)
            {
                _shouldDisplayBackgroundImage = false;
                ToggleBackgroundImageWhenNecessary();

                CurrentMenu.Close(OnClosed);
                _titleScreenOpen = false;
            }
        }
        else if (CurrentMenu == _launchOptionsMenu && EventSystem.current != null && EventSystem.current.currentInputModule as InControlInputModule != null)
        {
            if (!UnitySingleton<UIPopupManager>.Instance.IsPopUpOpen())
            {
                if (UnitySingleton<InputControlManager>.Instance.GUISubmitWasPressed(false))
                {
                    if (UnitySingleton<InputControlManager>.Instance.GUISubmitWasPressed())
                        UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Submit);

                    CurrentMenu.Close(OnClosed);
                    SettingsManager.Instance.Save();
                    StartCoroutine(PlayVoiceLine());
                }
            }
        }
        else if (CurrentMenu == _pressAnyButton && CurrentMenu.CurrentMenuState == UIMenuGroup.MenuState.Open && UIMenuGroup._currentGroup == CurrentMenu)
        {
            if (!UnitySingleton<UIPopupManager>.Instance.IsPopUpOpen())
            {
                // Accepts any device button, any key, or a left or right mouse click.
                if (UnitySingleton<InputControlManager>.Instance.DeviceAnyButton() || Input.anyKeyDown || Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
                {
                    if (CurrentMenu == _pressAnyButton && CurrentMenu.CurrentMenuState == UIMenuGroup.MenuState.Open)
                        UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Submit);

                    CurrentMenu.CloseAndOpen(_mainMenu);
                }
            }
        }

        if (_dioramaLoader != null)
            UnitySingleton<GlobalGameManager>.Instance.UpdateLoadingThread("DIORAMA", _dioramaLoader.Progress);
    }

    private void OnClosed()
    {
        isInTitleScreen = false;

        CurrentMenu = _nextMenu;
        CurrentMenu.Open(CurrentMenu != _titleScreen);
        if (_nextMenu == null)
            enabled = false;
    }

    IEnumerator PlayVoiceLine()
    {
        yield return Yielders.WaitForSeconds(_timeBeforeLine);

        _uiVoiceLine.SetActive(true);
    }

    public bool IsMenuAllowed(UIMenuGroup menu, FirstMenusMask mask)
    {
        if (UnitySingleton<UIPopupManager>.Instance.IsPopUp(menu))
            return ((mask & FirstMenusMask.PopUp) != 0 && IsMenuAllowed(menu.LastGroup, mask));
        else if (menu == _titleScreen)
            return (mask & FirstMenusMask.Title) != 0;
        else if (menu == _launchOptionsMenu)
            return (mask & FirstMenusMask.LaunchOptions) != 0;
        else if (menu == _pressAnyButton)
            return (mask & FirstMenusMask.PressAnyButton) != 0;
        else if (menu == _mainMenu)
            return (mask & FirstMenusMask.MainMenu) != 0;
        else
            return (mask & FirstMenusMask.SubMenus) != 0;
    }

    public void ReturnToTitleMenu()
    {
        UIMenuGroup._currentGroup.CloseAndOpen(_pressAnyButton);

    }

    private void OnFocusCheckIfDLCWasBought(bool focus)
    {
        if (focus)
        {
            DLCState state = UnitySingleton<SocialManager>.Instance.GetBernardDLCState();

            if (state == DLCState.INSTALLED && dlcStateWhenLostFocus != DLCState.INSTALLED)
                UnitySingleton<GlobalGameManager>.Instance.oneMoreFightBoughtDuringSession = true;

            if (UnitySingleton<GlobalGameManager>.Instance.CheckDLCBossStates(state))
                ReturnToTitleMenu();
        }
        else
        {
            UnitySingleton<SocialManager>.Instance.debugFakeState = DLCState.NONE;
            dlcStateWhenLostFocus = UnitySingleton<SocialManager>.Instance.GetBernardDLCState();
        }
    }
}
