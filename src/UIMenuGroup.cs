/*
 * Runs a menu panel's open/close lifecycle and keeps track of which panel has input focus and
 * which panel to go back to. Open activates the GameObject, which runs OnEnable and moves the
 * state to Opening. OnOpenEnd then moves it to Open and gives focus. Close moves the state to
 * Closing, and OnCloseEnd (also reached through OnDisable) sets it to Close, deactivates the panel
 * and hands focus back to the previous group. The static _currentGroup is shared by every panel.
 * Chained navigation works by handing the next panel's Open to the close callback.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using System;
using InControl;

public class UIMenuGroup : MonoBehaviour, ICancelHandler
{
    [Space]
    public float inputLayoutOpenDuration = 0.2f;
    public float inputLayoutCloseDuration = 0.1f;

    /// <summary>
    /// The setter raises Opening, Open and Closing only from the matching method, but ForceClose
    /// and InstantClose jump straight to Close.
    /// </summary>
    public enum MenuState
    {
        Close = 0,
        Opening = 1,
        Open = 2,
        Closing = 3
    }

    public delegate void UIMenuGroupDelegate(UIMenuGroup menuGroup);
    /// <summary>
    /// Static hooks raised on every Open or Close request, whatever state the panel is in.
    /// </summary>
    public static UIMenuGroupDelegate OnMenuClose = null;
    public static UIMenuGroupDelegate OnMenuOpen;

    private MenuState _currentMenuState = MenuState.Close;

    /// <summary>
    /// The panel that owns input, shared by every instance; Update only handles cancel for this
    /// one.
    /// </summary>
    public static UIMenuGroup _currentGroup;

    /// <summary>
    /// The panel to return to on Cancel or after this one finishes closing, set by the navigation
    /// methods.
    /// </summary>
    private UIMenuGroup _lastGroup;

    public static bool isEndMenuOpening = false;
    public static bool isLoadingRankings = false;

    #region events

    public event Action Opened;
    public event Action OpenStarted;
    public event Action Closed;
    public event Action CloseStarted;
    public event Action OnFocus;

    #endregion

    [Header("Automatic buttons layout")]
    public bool hasSubmitButton;
    public string overrideSubmitTextId = string.Empty;

    public bool hasCancelButton = true;
    public string overrideCancelTextId = string.Empty;
    
    public bool hasDeleteButton;
    public string overrideDeleteTextId = string.Empty;
    
    public bool hasOptionsButton;
    public string overrideOptionsTextId = string.Empty;
    
    public bool hasDetailsButton;
    public string overrideDetailsTextId = string.Empty;
    
    [Space(5)]

    public bool useSubmitSound = true;
    public AkEventReference overrideSubmitAkRef = null;

    public bool useCancelSound = true;
    public AkEventReference overrideCancelAkRef = null;

    public bool useDeleteSound;
    public AkEventReference overrideDeleteAkRef = null;

    public bool useOptionsSound;
    public AkEventReference overrideOptionsAkRef = null;

    public bool useDetailsSound;
    public AkEventReference overrideDetailsAkRef = null;

    public MenuState CurrentMenuState
    {
        get
        {
            return _currentMenuState;
        }
        private set
        {
            // Events fire before _currentMenuState is assigned, so a handler that reads
            // CurrentMenuState still sees the old state. Each one-shot callback is cleared after
            // it runs, so a callback added by Open or Close fires only once.
            if (value != _currentMenuState)
            {
                switch (value)
                {
                    case MenuState.Close:
                        Closed();
                        if (OnCloseCallback != null)
                        {
                            OnCloseCallback();
                            OnCloseCallback = null;
                        }
                        break;
                    case MenuState.Opening:
                        OpenStarted();
                        break;
                    case MenuState.Open:
                        Opened();
                        if (OnOpenCallback != null)
                        {
                            OnOpenCallback();
                            OnOpenCallback = null;
                        }
                        break;
                    case MenuState.Closing:
                        CloseStarted();
                        break;
                }
                _currentMenuState = value;
            }
        }
    }

    public static bool HasMenuInTransition
    {
        // True while either static flag is set or the current panel is between Opening and Open,
        // or between Closing and Close.
        get { return isEndMenuOpening || isLoadingRankings || (_currentGroup != null && (_currentGroup.CurrentMenuState == MenuState.Opening || _currentGroup.CurrentMenuState  == MenuState.Closing)); }
    }

    public UIMenuGroup LastGroup
    {
        get{ return _lastGroup; }
    }

    [Space(10)]
    public UnityEngine.UI.Selectable _firstSelectable;

    /// <summary>
    /// The control that had focus when this panel handed off to another one, restored by GetFocus
    /// when the panel gets focus again.
    /// </summary>
    private GameObject _lastSelectable;

    public static GUIInputModuleActionAdapter _inputModule;
    
    public bool _canOpenDebugMenu = false;
    
    private Action OnOpenCallback;
    private Action OnCloseCallback;

    public bool _unbackable = false;
    private bool _canGoBack = false;

    /// <summary>
    /// The no-op handlers keep each event non-null, so the state setter can raise events without
    /// null checks.
    /// </summary>
    public virtual void Awake()
    {
        Action openCallback = delegate { };
        OpenStarted += openCallback;

        Action closedCallback = delegate { };
        CloseStarted += closedCallback;

        Action openedCallback = delegate { };
        Opened += openedCallback;

        Action closeCallback = delegate { };
        Closed += closeCallback;
        if (_inputModule == null)
		{
            LoadInputModule();
		}
        if (	Tweakables.instance.buildParameters.IsBuildDemo() || 
				Tweakables.instance.buildParameters.IsBuildSoumission())
		{
			_canOpenDebugMenu = false;
		}
	}

    /// <summary>
    /// When no EventSystem exists yet, the lookup is put off until the first OpenStarted, and that
    /// handler then unsubscribes itself.
    /// </summary>
    public void LoadInputModule()
    {
        if (EventSystem.current != null)
        {
            _inputModule = EventSystem.current.gameObject.GetComponent<GUIInputModuleActionAdapter>();
        }
        else
        {
            OpenStarted += OnOpenStarted;
        }
    }

    private void OnOpenStarted()
    {
        OpenStarted -= OnOpenStarted;
        if (EventSystem.current != null)
        {
            _inputModule = EventSystem.current.gameObject.GetComponent<GUIInputModuleActionAdapter>();
        }
    }
	
    protected virtual void OnEnable()
    {
        OnOpenStart();
    }

    protected virtual void OnDisable()
    {
        OnCloseEnd();
    }

    public virtual void Update()
    {
        // Only the current panel, fully open and driven by an InControl input module, reacts to
        // cancel and the debug shortcut.
        if(_currentGroup == this && _currentGroup.CurrentMenuState == UIMenuGroup.MenuState.Open)
        {
        if(EventSystem.current != null)
        {
        if(EventSystem.current.currentInputModule as InControl.InControlInputModule != null)
        {
            if( UnitySingleton<InputControlManager>.Instance.GUICancelWasPressed() && CanClose() )
            {
                Cancel();

                UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Cancel);
            }

            if (_canOpenDebugMenu)
            {
                var inputDevice = (InControl.InputDevice)InputManager.ActiveDevice;
                if (inputDevice != null)
                {
                    // Fires on the frame one bumper goes down while the other is already held,
                    // whichever is pressed first.
                    if(    inputDevice.LeftBumper.IsPressed && inputDevice.RightBumper.WasPressed 
                        || inputDevice.LeftBumper.WasPressed && inputDevice.RightBumper.IsPressed )
                    {
                        UnitySingleton<DebugMenuGUI>.Instance.Open();
                    }
                }
            }
        }
        }
        }
    }

    protected virtual bool CanClose()
    {
        return true;
    }

    protected virtual void GetFocus()
    {
        if (EventSystem.current != null)
        {
            // Uses _lastSelectable when it is set or when there is no _firstSelectable. For
            // example, with nothing remembered and a first selectable assigned, it falls back to
            // that first selectable. The focus is left alone when the current selection is still
            // valid, unless a popup is open.
            GameObject focusObject = _lastSelectable != null || _firstSelectable == null ? _lastSelectable : _firstSelectable.gameObject;
            if (focusObject != null && focusObject.activeInHierarchy)
            {
                if (!_inputModule.IsCurrentSelectedValid() || UnitySingleton<UIPopupManager>.Instance.IsPopUpOpen())
                {
                    _inputModule.SetCurrentSelectedObject(focusObject);
                }
            }
        }
        if (OnFocus != null){
            OnFocus();
        }
    }

    /// <summary>
    /// Opens with no transition: activating runs OnEnable, which sets Opening, and OnOpenEnd then
    /// sets Open and focuses.
    /// </summary>
    public void ForceCompleteOpen()
    {
        if (CurrentMenuState == MenuState.Close)
        {
            gameObject.SetActive(true);
            // Subclasses or this method must call OnOpenEnd, because nothing else here moves
            // Opening to Open.
            OnOpenEnd();
        }
    }

    protected virtual void OnOpenStart()
    {
        if(CurrentMenuState == MenuState.Close)
        {
            _currentGroup = this;
            CurrentMenuState = MenuState.Opening;
        }
    }

    protected virtual void OnOpenEnd()
    {
        if (CurrentMenuState == MenuState.Opening)
        {
            CurrentMenuState = MenuState.Open;

            GetFocus();
        }
    }

    /// <summary>
    /// With record set, Cancel on this panel is allowed later. While the panel is Opening or
    /// Closing, the call does nothing apart from the OnMenuOpen hook.
    /// </summary>
    public void Open(bool record = false, Action callback = null)
    {
        if (CurrentMenuState == MenuState.Close)
        {
            if (record)
            {
                _canGoBack = true;
            }
            gameObject.SetActive(true);
            // Stored callback runs when the state reaches Open.
            OnOpenCallback += callback;
        }
        else if(CurrentMenuState == MenuState.Open)
        {
            GetFocus();
        }
        if(OnMenuOpen != null)
        {
            OnMenuOpen(this);
        }
    }

    protected virtual void OnCloseStart()
    {
        if (CurrentMenuState == MenuState.Open)
        {
            CurrentMenuState = MenuState.Closing;
        }
    }

    /// <summary>
    /// Reached from OnDisable as well as from subclasses. The previous panel gets focus back only
    /// if it is still Open, as it is after OpenOver.
    /// </summary>
    protected virtual void OnCloseEnd()
    {
        CurrentMenuState = MenuState.Close;
        gameObject.SetActive(false);

        if (_lastGroup != null && _lastGroup.CurrentMenuState == MenuState.Open)
        {
            _currentGroup = _lastGroup;
            _lastGroup.GetFocus();
        }
    }

    /// <summary>
    /// Only an Open panel starts closing; in any other state the callback is dropped, so chained
    /// Opens never happen.
    /// </summary>
    public virtual void Close(Action callback = null)
    {
        if(CurrentMenuState == MenuState.Open)
        {
            OnCloseCallback += callback;
            OnCloseStart();
        }
        if(OnMenuClose != null)
        {
            OnMenuClose(this);
        }
    }

    /// <summary>
    /// Remembers the current selection for when focus comes back. The target panel opens with
    /// record set, only once this one reaches Close, and it can then Cancel back here.
    /// </summary>
    public void CloseAndOpen(UIMenuGroup open)
    {
        if(open != null)
        {
            if (EventSystem.current != null)
            {
                _lastSelectable = EventSystem.current.currentSelectedGameObject;
            }
            open._lastGroup = this;
            Close(delegate{ open.Open(true); });
        }
    }

    public void CloseAndOpenSub(UIMenuGroup open)
    {
        if (open != null)
        {
            if (EventSystem.current != null)
            {
                _lastSelectable = EventSystem.current.currentSelectedGameObject;
            }
            
            open._lastGroup = this;
            Close(delegate { open.Open(true); });
        }
    }

    /// <summary>
    /// Opens this panel on top of the current one without closing it. Because the current one stays
    /// Open, OnCloseEnd can later give focus back to it directly.
    /// </summary>
    public void OpenOver()
    {
        if (_currentGroup == null)
        {
            Debug.LogError("[UIMenuGroup]Menu can't be opened over, because there is no current menu.");
        }
        else if (_currentGroup != this && _currentGroup.CurrentMenuState == MenuState.Open)
        {
            _currentGroup._lastSelectable = EventSystem.current.currentSelectedGameObject;
            _lastGroup = _currentGroup;
            Open(true);
        }
        else if (_currentGroup != this)
        {
            Debug.LogError("[UIMenuGroup]Menu can't be opened over, because current menu is not in state Open.");
        }
    }

    public static void Back()
    {
        if (_currentGroup != null && _currentGroup.CurrentMenuState == MenuState.Open)
        {
            _currentGroup.Cancel();
        }
    }

    /// <summary>
    /// Cancel needs an Open panel that was opened with record or FakePrevious and is not marked
    /// unbackable. With a previous panel, it closes and then reopens that panel. Without one, it
    /// clears _currentGroup and just closes.
    /// </summary>
    public void Cancel()
    {
        if (CurrentMenuState == MenuState.Open && _canGoBack && !_unbackable)
        {
            if (_lastGroup != null)
            {
                _lastSelectable = null;
                Close(delegate { _lastGroup.Open(); });
            }
            else
            {
                _currentGroup = null;
                Close(null);
            }
        }
    }

    public void OnCancel(BaseEventData data)
    {
    }

    /// <summary>
    /// Skips Closing, but the setter still raises Closed and any pending close callback if the
    /// state was not already Close. The link to the previous panel is dropped.
    /// </summary>
    public void ForceClose()
    {
        CurrentMenuState = MenuState.Close;
        _lastSelectable = null;
        _lastGroup = null;
        if (_currentGroup == this)
        {
            _currentGroup = null;
        }
        gameObject.SetActive(false);
    }

    public void ResetPrevious()
    {
        ForceClose();
    }

    /// <summary>
    /// Lets Cancel return to the given panel even though this one was not opened through the
    /// navigation methods.
    /// </summary>
    public void FakePrevious(UIMenuGroup previous)
    {
        _canGoBack = true;
        _lastGroup = previous;
    }

    public void FakePreviousOpen(UIMenuGroup previous)
    {
        _lastGroup = previous;
        Open(true);
    }

    /// <summary>
    /// Focus ownership moves to the previous panel without calling its GetFocus, and the
    /// CanvasGroup is hidden at once.
    /// </summary>
    public void InstantClose()
    {
        CurrentMenuState = MenuState.Close;
        _lastSelectable = null;
        _currentGroup = _lastGroup;
        CanvasGroup group = gameObject.GetComponent<CanvasGroup>();
        if (group != null)
            group.alpha = 0;
        gameObject.SetActive(false);
    }
}
