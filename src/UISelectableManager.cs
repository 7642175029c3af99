/*
 * Tracks the one UISelectable that is highlighted, switches between mouse and non-mouse mode when
 * the input device changes, and lets the mouse wheel step the selection up and down. The mode is
 * broadcast through the static OnSelectionModeChange event and, through AutoSelect, decides
 * whether elements follow the EventSystem. When a wheel step finds no neighbour, a two-input rule
 * with timers raises OnEndOfListReached. Init subscribes, guarded by _isReady, and OnDisable
 * unsubscribes and clears the selection and the timers.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UISelectableManager : MonoBehaviour
{
    #region Selectable Manager

    private UISelectable _currentSelectable;
    /// <summary>
    /// Set by a selecting element and cleared by UpdateCurrentSelectable; while it is set, Update
    /// ignores the wheel.
    /// </summary>
    private bool _isSelecting = false;
    private bool _isReady = false;

    public UISelectable CurrentSelectable
    {
        get { return _currentSelectable; }
    }

    public void IsSelecting()
    {
        _isSelecting = true;
    }

    #endregion

    // ------------------------------------------

    #region Event System Management

    public delegate void SelectionModeEvent(bool manual);
    public static event SelectionModeEvent OnSelectionModeChange;

    private bool _usingMouse = false;

    /// <summary>
    /// True until the first selection after an enable or a menu close; elements use it to let that
    /// selection through in mouse mode and to keep it silent.
    /// </summary>
    private bool _forceFirstSelect = true;
    public bool ForceFirstSelect
    {
        get { return _forceFirstSelect; }
        set { _forceFirstSelect = value; }
    }

    // ----------------------------------------

    private void OnEnable()
    {
        Init();
    }

    // ----------------------------------------

    public void Init()
    {
        // Elements may call this before OnEnable runs; the flag prevents a second subscription,
        // and OnDisable resets it so the next enable subscribes again. The direct call applies the
        // current device at once.
        if (!_isReady)
        {
            UIMenuGroup.OnMenuClose += OnMenuClose;
            GameEventManager.OnControlDeviceTypeChanged += OnControlDeviceTypeChanged;
            OnControlDeviceTypeChanged(UnitySingleton<InputControlManager>.Instance.currentInputDeviceType);
            _isReady = true;
        }
    }

    // ----------------------------------------

    private void OnMenuClose(UIMenuGroup menu)
    {
        ForceFirstSelect = true;
        UpdateCurrentSelectable(null);
    }

    // ----------------------------------------

    private void OnDisable()
    {
        UIMenuGroup.OnMenuClose -= OnMenuClose;
        GameEventManager.OnControlDeviceTypeChanged -= OnControlDeviceTypeChanged;
        // The cooldown flag is cleared below because a stopped coroutine never resets it.
        if (_scrollCooldown != null)
        {
            StopCoroutine(_scrollCooldown);
        }
        _waitingAfterInput = false;
        ResetEndOfList();
        ForceFirstSelect = true;
        UpdateCurrentSelectable(null);
        _isReady = false;
    }

    // ----------------------------------------

    private void OnControlDeviceTypeChanged(InputControlManager.EControlInputDeviceType t)
    {
        _usingMouse = (t == InputControlManager.EControlInputDeviceType.Mouse);
        if (!_usingMouse)
        {
            // Leaving the mouse puts the tracked element back into the EventSystem, so keyboard or
            // gamepad navigation starts from it.
            UpdateEventSystem();
        }

        if (OnSelectionModeChange != null)
        {
            OnSelectionModeChange(_usingMouse);
        }
    }

    // ----------------------------------------

    public void UpdateCurrentSelectable(UISelectable newSelectable)
    {
        // The previous element is force-deselected before it is replaced, including when the new
        // value is null.
        if (_currentSelectable != null)
        {
            _currentSelectable.ForceDeselect();
        }

        _currentSelectable = newSelectable;
        _isSelecting = false;
    }

    // ----------------------------------------

    private void UpdateEventSystem()
    {
        if (CurrentSelectable != null)
        {
            EventSystem.current.SetSelectedGameObject(CurrentSelectable.gameObject);
        }
    }

    #endregion


    // ------------------------------------------

    #region Input Management


    public delegate void SelectableListEvent(bool up);
    public static event SelectableListEvent OnEndOfListReached;

    public bool IsUsingMouse
    {
        get { return _usingMouse; }
    }

    public bool AutoSelect
    {
        get { return (!_usingMouse && !UnitySingleton<UIPopupManager>.Instance.IsPopUpOpen()); }
    }

    // ---------------------------

    private bool _lastScrollDirectionIsUp = false;
    private bool _waitingAfterInput = false;
    private Coroutine _scrollCooldown;
    private bool _firstEndOfListInput = false;
    private bool _secondEndOfListInput = false;
    private Coroutine _endOfListWaitBeforeAcceptingInput;
    private float _timeBeforeSecondEndOfListEventInputAllowed = 0.5f;
    private float _timeBeforeEndOfListEventsAreEnabledBack = 1.0f;

    // ----------------------------------------

    private void Update()
    {
        // A wheel step needs no cooldown in progress, no selection in progress, a current element
        // and no popup open.
        if (!_waitingAfterInput && !_isSelecting && CurrentSelectable != null && !UnitySingleton<UIPopupManager>.Instance.IsPopUpOpen())
        {
            // Values at or above the sensitivity move up and values at or below its negation move
            // down; smaller movements do nothing.
            if (Input.GetAxis("Mouse ScrollWheel") >= Tweakables.instance.mouseKeyboardSettings.scrollSensitivity)
            {
                if (TrySelectUp())
                {
                    ScrollCooldown();
                    ResetEndOfList();
                    _lastScrollDirectionIsUp = true;
                }
                else
                {
                    HandleEndOfList(true);
                }
            }
            else if (Input.GetAxis("Mouse ScrollWheel") <= -Tweakables.instance.mouseKeyboardSettings.scrollSensitivity)
            {
                if (TrySelectDown())
                {
                    ScrollCooldown();
                    ResetEndOfList();
                    _lastScrollDirectionIsUp = false;
                }
                else
                {
                    HandleEndOfList(false);
                }
            }
        }
    }

    // ----------------------------------------

    private bool TrySelectUp()
    {
        // Only an active UISelectable neighbour counts; a neighbour of another Selectable type
        // makes the step fail.
        UISelectable selectable = CurrentSelectable.FindSelectableOnUp() as UISelectable;
        if (selectable != null && selectable.isActiveAndEnabled)
        {
            selectable.ForceSelect();
            return (true);
        }
        return (false);
    }

    // ----------------------------------------

    private bool TrySelectDown()
    {
        UISelectable selectable = CurrentSelectable.FindSelectableOnDown() as UISelectable;
        if (selectable != null && selectable.isActiveAndEnabled)
        {
            selectable.ForceSelect();
            return (true);
        }
        return (false);
    }

    // ----------------------------------------

    private void ScrollCooldown()
    {
        _waitingAfterInput = true;
        // Blocks further wheel steps until the timer ends; the guard in Update keeps two timers
        // from overlapping.
        _scrollCooldown = StartCoroutine(ScrollCooldownTimer(Tweakables.instance.mouseKeyboardSettings.timeBetweenScrolls));
    }

    // ----------------------------------------

    private IEnumerator ScrollCooldownTimer(float cooldown)
    {
        // A zero or negative cooldown still waits until the end of the frame, so there is at most
        // one step per frame.
        if (cooldown <= 0)
        {
            yield return new WaitForEndOfFrame();
        }
        else
        {
            yield return new WaitForSeconds(cooldown);
        }
        _waitingAfterInput = false;
    }

    // ----------------------------------------

    private void ResetEndOfList()
    {
        _firstEndOfListInput = false;
        _secondEndOfListInput = false;
        if (_endOfListWaitBeforeAcceptingInput != null)
        {
            StopCoroutine(_endOfListWaitBeforeAcceptingInput);
        }
        _endOfListWaitBeforeAcceptingInput = null;
    }

    // ----------------------------------------

    private void HandleEndOfList(bool up)
    {
        // First blocked step: remember its direction and open a 0.5 s window during which further
        // blocked steps are ignored.
        if (!_firstEndOfListInput && _endOfListWaitBeforeAcceptingInput == null)
        {
            _firstEndOfListInput = true;
            _lastScrollDirectionIsUp = up;

            _endOfListWaitBeforeAcceptingInput = StartCoroutine(EndOfListWaitBeforeSecondInput(_timeBeforeSecondEndOfListEventInputAllowed));
        }
        else if (!_secondEndOfListInput && _endOfListWaitBeforeAcceptingInput == null && _lastScrollDirectionIsUp == up)
        {
            // Example: wheel up at the top at 0 s arms the rule, up again at 0.3 s is ignored, and
            // up at 0.6 s raises the event. New attempts are then ignored until the 1 s timer
            // clears both flags at 1.6 s. Any successful step resets everything.
            _secondEndOfListInput = true;
            _lastScrollDirectionIsUp = !_lastScrollDirectionIsUp;

            if (OnEndOfListReached != null)
            {
                OnEndOfListReached(up);
            }

            _endOfListWaitBeforeAcceptingInput = StartCoroutine(EndOfListWaitAfterSecondInput(_timeBeforeEndOfListEventsAreEnabledBack));
        }
    }

    // ----------------------------------------

    private IEnumerator EndOfListWaitBeforeSecondInput(float wait)
    {
        yield return new WaitForSeconds(wait);

        // Only the handle is cleared, which lets a second input through while the first flag stays
        // set.
        _endOfListWaitBeforeAcceptingInput = null;
    }

    // ----------------------------------------

    private IEnumerator EndOfListWaitAfterSecondInput(float wait)
    {
        yield return new WaitForSeconds(wait);

        _firstEndOfListInput = false;
        _secondEndOfListInput = false;
        _endOfListWaitBeforeAcceptingInput = null;
    }

    #endregion
}
