/*
 * A Selectable that keeps its highlight in step with a UISelectableManager on its grandparent, not
 * only with the EventSystem. A pointer release inside the element and a Select call both go
 * through SelectThis, which registers the element with the manager, and the manager
 * force-deselects the one it held before. OnSelect follows the EventSystem only while the manager
 * allows auto selection. Two presses within the configured delay raise OnDoubleClick, and
 * subclasses react through the empty OnSelected, OnDeselected and OnDoubleClick hooks.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UISelectable : Selectable
{
    private UISelectableManager _uiSelectableManager = null;
    private bool _isReady = false;

    private bool _scrollingFound;
    private UIScrollingElement _scrollingElement;

    private bool _sfxFound;
    private UISelectableSfx _sfx;

    private bool _isInside = false;
    private bool _wasPressed = false;
    private Coroutine _doubleClickCoroutine;

    protected override void Start()
    {
        base.Start();

        if (!_isReady)
        {
            Init();
        }
    }

    private void Init()
    {
        if (_uiSelectableManager == null)
        {
            // The manager must sit two levels up; its Init is called here because this element may
            // start before the manager has been enabled.
            _uiSelectableManager = transform.parent.parent.GetComponent<UISelectableManager>();
            _uiSelectableManager.Init();
        }

        _scrollingElement = GetComponent<UIScrollingElement>();
        _scrollingFound = _scrollingElement != null;

        _sfx = GetComponent<UISelectableSfx>();
        _sfxFound = _sfx != null;

        _isReady = true;
    }

    // ----------------------------------------

    protected override void OnDestroy()
    {
        if (_doubleClickCoroutine != null)
        {
            StopCoroutine(_doubleClickCoroutine);
        }
        base.OnDestroy();
    }

    // ----------------------------------------

    public override void OnPointerEnter(PointerEventData eventData)
    {
        _isInside = true;

        // Hover triggers are skipped for the current selection so that it keeps its Highlighted
        // state.
        if (_uiSelectableManager.CurrentSelectable != this)
        {
            UpdateAnimator("Hovered");
        }
    }

    // ----------------------------------------

    public override void OnPointerExit(PointerEventData eventData)
    {
        _isInside = false;

        if (_uiSelectableManager.CurrentSelectable != this)
        {
            UpdateAnimator("Normal");
        }
    }

    // ----------------------------------------

    public override void OnPointerDown(PointerEventData eventData)
    {
        // A second press while the timer still runs cancels the timer and counts as a double
        // click; otherwise the press arms the timer.
        if (_wasPressed)
        {
            if (_doubleClickCoroutine != null)
            {
                StopCoroutine(_doubleClickCoroutine);
            }
            _doubleClickCoroutine = null;
            _wasPressed = false;
            OnDoubleClick();
        }
        else
        {
            _wasPressed = true;
            _doubleClickCoroutine = StartCoroutine(ResetClickAfterDoubleClickDelay());
        }
    }

    // ----------------------------------------

    public override void OnPointerUp(PointerEventData eventData)
    {
        // Selection happens on release and only if the pointer is still over the element, so
        // dragging off cancels it.
        if (_isInside)
        {
            ForceSelect();
        }
    }

    // ----------------------------------------

    public override void Select()
    {
        base.Select();

        // base.Select moves the EventSystem selection; the manager is updated only when it doesn't
        // already hold this element.
        if (_uiSelectableManager.CurrentSelectable != this)
        {
            ForceSelect();
        }
    }

    // ----------------------------------------

    public override void OnSelect(BaseEventData eventData)
    {
        if (!_isReady)
        {
            Init();
        }

        // With keyboard or gamepad and no popup open, the element follows the EventSystem. In
        // mouse mode only the first selection after the flag is reset goes through.
        if (_uiSelectableManager.AutoSelect)
        {
            if (_uiSelectableManager.ForceFirstSelect)
            {
                _uiSelectableManager.ForceFirstSelect = false;
            }

            _uiSelectableManager.UpdateCurrentSelectable(this);
            base.OnSelect(eventData);
            OnSelected();
        }
        else if (_uiSelectableManager.ForceFirstSelect)
        {
            ForceSelect();
        }
    }

    // ----------------------------------------

    public override void OnDeselect(BaseEventData eventData)
    {
        if (_uiSelectableManager.AutoSelect)
        {
            base.OnDeselect(eventData);

            OnDeselected();
        }
    }

    // ----------------------------------------

    public void ForceSelect()
    {
        SelectThis(true);
    }

    // ----------------------------------------

    public void ForceDeselect()
    {
        DeselectThis(true);
    }

    // ----------------------------------------

    private void SelectThis(bool force = false)
    {
        if (_uiSelectableManager.CurrentSelectable != this)
        {
            // Marks the manager busy, so its wheel handling waits until UpdateCurrentSelectable
            // below clears the flag.
            _uiSelectableManager.IsSelecting();

            UpdateAnimator("Highlighted");

            // The first selection after the flag is reset is silent; later ones play the
            // value-change sound.
            if (_uiSelectableManager.ForceFirstSelect)
            {
                _uiSelectableManager.ForceFirstSelect = false;
            }
            else if (_sfxFound)
            {
                _sfx.PlayValueChangeSFX();
            }

            if (_scrollingFound)
            {
                _scrollingElement.ForceSelect(true);
            }
            _uiSelectableManager.UpdateCurrentSelectable(this);

            OnSelected();
        }
    }

    // ----------------------------------------

    private void DeselectThis(bool force = false)
    {
        if (force)
        {
            UpdateAnimator("Normal");
            OnDeselected();
        }
    }

    // ----------------------------------------

    protected virtual void OnSelected()
    {

    }

    // ----------------------------------------

    protected virtual void OnDeselected()
    {

    }

    // ----------------------------------------

    private void UpdateAnimator(string name, bool value = true)
    {
        // Clears pending triggers during a layer-0 transition so a queued trigger doesn't fire
        // after the new state.
        if (animator.IsInTransition(0))
        {
            animator.ResetTrigger("Normal");
            animator.ResetTrigger("Highlighted");
            animator.ResetTrigger("Hovered");
        }
        animator.SetTrigger(name);
    }

    // ----------------------------------------

    private IEnumerator ResetClickAfterDoubleClickDelay()
    {
        // Clearing the flag after the delay makes a late second press count as a new first press.
        yield return new WaitForSeconds(Tweakables.instance.mouseKeyboardSettings.doubleClickDelay);

        _wasPressed = false;
        _doubleClickCoroutine = null;
    }

    // ----------------------------------------

    protected virtual void OnDoubleClick()
    {

    }
}
