/*
 * Posts sound events for a Selectable's submit, click, hover and arrow input, with the GameObject
 * in _akObject as emitter. The submit or click sound plays once per menu opening, and the flag is
 * reset by the menu-open event. Arrow moves choose a navigation or a value-change sound depending
 * on the Selectable's type. For sliders, flags record whether the value already sat at an end, so
 * pushing past it plays one sound and then stays quiet.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UISelectableSfx : MonoBehaviour, ISubmitHandler, IMoveHandler, IPointerEnterHandler, IPointerUpHandler
{
    public GameObject   _akObject;
    private Selectable  _selectable;

    public AkEventReference _selectEvent;
    public AkEventReference _naviguationUpDownEvent;
    public AkEventReference _valueChangedEvent;

    private bool _sliderWasAtMinValue = false;
    private bool _sliderWasAtMaxValue = false;

    private bool _submitSoundPlayed = false;
    
    private void Awake()
    {
        if (_akObject == null)
        {
            // Without an assigned emitter the sound comes from this object.
            _akObject = gameObject;
        }

        // Sliders Check
        _selectable = GetComponent<Selectable>();
        if (_selectable is Slider)
        {
            // Seeds the edge flags from the slider's value when the object loads.
            if ((_selectable as Slider).normalizedValue == 1)
                _sliderWasAtMaxValue = true;
            else if ((_selectable as Slider).normalizedValue == 0)
                _sliderWasAtMinValue = true;
        }
    }

    private void OnEnable()
    {
        UIMenuGroup.OnMenuOpen += OnMenuOpen;
        // Called directly so that the submit flag is also cleared on each enable, not only when a
        // menu opens later.
        OnMenuOpen(UIMenuGroup._currentGroup);
    }

    private void OnDisable()
    {
        UIMenuGroup.OnMenuOpen -= OnMenuOpen;
    }

    private void OnMenuOpen(UIMenuGroup menu)
    {
        _submitSoundPlayed = false;
    }

    // > on validate
    public void OnSubmit(BaseEventData eventData)
    {
        if (!_submitSoundPlayed)
        {
            _submitSoundPlayed = true;
            PlaySelectSFX();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // UISelectable elements play their own sound when selected, so this click sound is only
        // for other Selectable types.
        if (!(_selectable is UISelectable) && !_submitSoundPlayed)
        {
            _submitSoundPlayed = true;
            PlaySelectSFX();
        }

        // A value-change sound armed by PlayValueChangeOnPointerUp plays once, on the next
        // release.
        if (_playOnPointerUp)
        {
            _playOnPointerUp = false;
            PlayValueChangeSFX();
        }
    }

    // > pointer enter
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Hovering the element that the input module already has selected stays silent.
        if (UIMenuGroup._inputModule.currentSelectedGameObject != gameObject)
            PlayNavigationSFX();
    }

    // > arrow press
    public void OnMove(AxisEventData eventData)
    {
        // Up or down plays the navigation sound only if an active neighbour exists; left or right
        // plays the value sound for a SelectionCounter, or for a slider not stuck at that end.
        if ((eventData.moveDir == MoveDirection.Down && IsSelectableOnDownAvailable) || (eventData.moveDir == MoveDirection.Up && IsSelectableOnUpAvailable))
            PlayNavigationSFX();
        else if ((eventData.moveDir == MoveDirection.Left && (_selectable is SelectionCounter || (_selectable is Slider && SliderValueIsChanging(false)))) || (eventData.moveDir == MoveDirection.Right && (_selectable is SelectionCounter || (_selectable is Slider && SliderValueIsChanging(true)))))
            PlayValueChangeSFX();
    }

    // ----------------------
    // Utils

    private bool IsSelectableOnDownAvailable
    {
        get
        {
            Selectable selectable = _selectable.FindSelectableOnDown();
            if (selectable != null && selectable.isActiveAndEnabled)
                return (true);
            return (false);
        }
    }

    private bool IsSelectableOnUpAvailable
    {
        get
        {
            Selectable selectable = _selectable.FindSelectableOnUp();
            if (selectable != null && selectable.isActiveAndEnabled)
                return (true);
            return (false);
        }
    }

    private bool SliderValueIsChanging(bool increaseValue)
    {
        if (increaseValue)
        {
            if (_sliderWasAtMinValue)
                _sliderWasAtMinValue = false;
            // Example: at max with the flag already set this returns false, so repeated right
            // presses are silent; reaching max for the first time sets the flag and returns true
            // once.
            if ((_selectable as Slider).normalizedValue == 1)
            {
                if (_sliderWasAtMaxValue)
                    return (false);
                _sliderWasAtMaxValue = true;
                return (true);
            }
            return (true);
        }
        // Moving down clears the max flag, so the next push against the top plays a sound again.
        if (_sliderWasAtMaxValue)
            _sliderWasAtMaxValue = false;
        if ((_selectable as Slider).normalizedValue == 0)
        {
            if (_sliderWasAtMinValue)
                return (false);            
            _sliderWasAtMinValue = true;
            return (true);
        }
        
        return (true);
    }

    public void PlaySelectSFX()
    {
        UnitySingleton<SoundManager>.Instance.PostEvent(_selectEvent, _akObject);
    }

    public void PlayNavigationSFX()
    {
        UnitySingleton<SoundManager>.Instance.PostEvent(_naviguationUpDownEvent, _akObject);
    }

    public void PlayValueChangeSFX()
    {
        UnitySingleton<SoundManager>.Instance.PostEvent(_valueChangedEvent, _akObject);
    }

    public void PlayCancelSFX()
    {
        UIMenuInputLayout.PlayInputSound(UIMenuInputLayout.EInputType.Cancel);
    }

    private bool _playOnPointerUp = false;
    public void PlayValueChangeOnPointerUp()
    {
        // Armed only while the mouse is the active input device.
        if (UnitySingleton<InputControlManager>.Instance.currentInputDeviceType == InputControlManager.EControlInputDeviceType.Mouse)
        {
            _playOnPointerUp = true;
        }
    }
}
