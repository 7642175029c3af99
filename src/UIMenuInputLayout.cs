/*
 * Shows the footer of button prompts for the current menu group: five fixed elements for submit,
 * cancel, delete, options and details, each with a label, a state colour, a platform sprite and a
 * sound. It follows UIMenuGroup open and close events, copies each group's button flags, text
 * overrides and sound overrides onto the elements, and fades the CanvasGroup in or out. A single
 * static Instance, set in Awake and OnEnable, lets the static helpers record clicks and holds,
 * answer queries, pick sprites and colours, and play sounds. Click and hold queries return false
 * unless the CanvasGroup is interactable, and it is not interactable during a fade-in or once a
 * close has begun.
 */
using UnityEngine;

public class UIMenuInputLayout : MonoBehaviour
{
    /// <summary>
    /// Visual state of one prompt element; GetElementColor maps each value to one of the four text
    /// colour fields.
    /// </summary>
    public enum EInputState
    {
        Normal,
        Highlighted,
        Pressed,
        Inactive
    }

    /// <summary>
    /// Identifies one of the five prompt elements; every switch in this class maps a value to its
    /// element, click and hold flags, default text id, default sound and sprite slot. Slots run 0
    /// to 4 in declaration order, except that gamepad submit and cancel swap slots 0 and 1 when
    /// enter is not cross.
    /// </summary>
    public enum EInputType
    {
        Submit,
        Cancel,
        Delete,
        Options,
        Details
    }

    /// <summary>
    /// Last instance to run Awake or OnEnable; every static member reads through it, and most
    /// return a neutral value or do nothing when it is null.
    /// </summary>
    protected static UIMenuInputLayout Instance;

    /// <summary>
    /// Raised at the end of OnMenuGroupOpen with the group just applied, after labels, states,
    /// sounds and the fade have been set up.
    /// </summary>
    public static UIMenuGroup.UIMenuGroupDelegate OnInputLayoutSet;

    /// <summary>
    /// Each sprite array is indexed in the slot order given by these headers, so it needs at least
    /// five entries; GetButtonSprite reads slots 0 to 4 directly.
    /// </summary>
    [Space]
    [Header("Action1 = Cross/Submit")]
    [Header("Action2 = Circle/Cancel")]
    [Header("Action3 = Square/Delete")]
    [Header("Action4 = Triangle/Options")]
    [Header("Action5 = RightTrigger/Details")]
    public Sprite[] ps4ButtonSprites;
	public Sprite[] xboxButtonSprites;
	public Sprite[] keyboardButtonSprites;
	[Space]
    public UIMenuInputElement submitElement;
    public UIMenuInputElement cancelElement;
    public UIMenuInputElement deleteElement;
    public UIMenuInputElement optionsElement;
    public UIMenuInputElement detailsElement;
    [Space]
    public Color normalTextColour;
    public Color highlightedTextColour;
    public Color pressedTextColour;
    public Color inactiveTextColour;
    [Space]
    public string defaultSubmitTextId = "UI_SELECT";
    public string defaultCancelTextId = "UI_BACK";
    public string defaultDeleteTextId = "UI_DELETE";
    public string defaultOptionsTextId = "UI_RANKINGS_FILTER";
    public string defaultDetailsTextId = "XR_GAMERCARD";
    [Space]
    public AkEventReference defaultSubmitAkRef;
    public AkEventReference defaultCancelAkRef;
    public AkEventReference defaultDeleteAkRef;
    public AkEventReference defaultOptionsAkRef;
    public AkEventReference defaultDetailsAkRef;

    private CanvasGroup canvasGroup;
    /// <summary>
    /// Seconds left in the current fade; any value at or below zero means no fade is running, and
    /// -1 is the idle value used at start and on an instant open or close.
    /// </summary>
    private float transitionTimer = -1f;
    /// <summary>
    /// Direction of the running fade: true moves alpha toward 1 and makes the layout interactable
    /// at the end, false moves it toward 0 and deactivates the object.
    /// </summary>
    private bool appearing;

    /// <summary>
    /// One-frame click flags: set by OnButtonClick, cleared in every LateUpdate and on disable.
    /// </summary>
    private bool submitClicked;
    private bool cancelClicked;
    private bool deleteClicked;
    private bool optionsClicked;
    private bool detailsClicked;

    /// <summary>
    /// Hold flags: set and cleared by OnButtonPressed and kept across frames until released or
    /// until the object is disabled.
    /// </summary>
    private bool submitPressed;
    private bool cancelPressed;
    private bool deletePressed;
    private bool optionsPressed;
    private bool detailsPressed;

    /// <summary>
    /// Set when a gamepad sprite was requested before a device was assigned; Update then refreshes
    /// all five sprites once IsButtonImageSelectionReady allows it.
    /// </summary>
    private bool checkToUpdateButtonsImages;

    /// <summary>
    /// True: last gamepad ( ever ) connected reported is PS4, false: otherwise.
    /// </summary>
    private static bool lastControlInputGamepadTypeWasPS4 = true;

    protected void Awake()
    {
        Instance = this;

        canvasGroup = GetComponent<CanvasGroup>();

        // These subscriptions live from Awake to OnDestroy rather than from OnEnable to OnDisable,
        // so the layout still hears OnMenuOpen while it is inactive and OnMenuGroupOpen can
        // reactivate it.
        UIMenuGroup.OnMenuOpen += OnMenuGroupOpen;
		UIMenuGroup.OnMenuClose += OnMenuGroupClose;

		GameEventManager.OnUpdateUILayoutButtonText += OnUpdateUILayoutButtonText;
		GameEventManager.OnUpdateUILayoutButtonState += OnUpdateUILayoutButtonState;

        submitElement.UpdateButtonSprite();
        cancelElement.UpdateButtonSprite();
        deleteElement.UpdateButtonSprite();
        optionsElement.UpdateButtonSprite();
        detailsElement.UpdateButtonSprite();

        // Catches a group that opened before this Awake ran; with no current group the footer
        // starts hidden until the next OnMenuOpen.
        if (UIMenuGroup._currentGroup != null)
        {
            OnMenuGroupOpen(UIMenuGroup._currentGroup);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    protected void OnDestroy()
    {
        UIMenuGroup.OnMenuOpen -= OnMenuGroupOpen;
        UIMenuGroup.OnMenuClose -= OnMenuGroupClose;

        GameEventManager.OnUpdateUILayoutButtonText -= OnUpdateUILayoutButtonText;
        GameEventManager.OnUpdateUILayoutButtonState -= OnUpdateUILayoutButtonState;
    }

    /// <summary>
    /// Claims the static slot again, so the most recently enabled layout is the one the static
    /// helpers use.
    /// </summary>
    private void OnEnable()
    {
        Instance = this;
    }

    /// <summary>
    /// Drops all click and hold flags so a stale press is not reported when the layout is shown
    /// again.
    /// </summary>
    private void OnDisable()
    {
        submitClicked = false;
		cancelClicked = false;
		deleteClicked = false;
		optionsClicked = false;
		detailsClicked = false;

		submitPressed = false;
		cancelPressed = false;
		deletePressed = false;
		optionsPressed = false;
		detailsPressed = false;
    }

    private void Update()
    {
        // Each frame moves alpha by the fraction of the remaining time that this frame uses, which
        // gives a linear ramp. For example, fading in over 0.5 s at 0.1 s frames: progress 0.2
        // takes alpha from 0 to 0.2, then 0.25 takes it to 0.4, then a third takes it to 0.6. On
        // the last frame progress clamps to 1, so alpha lands exactly on the end value.
        if (transitionTimer > 0f)
        {
            float progress = Time.unscaledDeltaTime / transitionTimer;
            progress = Mathf.Clamp01(progress);

            float endValue = appearing ? 1f : 0f;
            canvasGroup.alpha += progress * (endValue - canvasGroup.alpha);

            transitionTimer -= Time.unscaledDeltaTime;
            // Only when the timer runs out does the layout become interactable (fade-in) or
            // deactivate (fade-out); deactivating also runs OnDisable, which clears all flags.
            if (transitionTimer <= 0f)
            {
                if (appearing) SetElementInteractable(true);
                else gameObject.SetActive(false);
            }
        }

        // Deferred sprite refresh; the flag is cleared only after a refresh, so this retries every
        // active frame until a gamepad device is assigned or the device type is no longer gamepad.
        if (checkToUpdateButtonsImages && IsButtonImageSelectionReady())
        {
            submitElement.UpdateButtonSprite();
            cancelElement.UpdateButtonSprite();
            deleteElement.UpdateButtonSprite();
            optionsElement.UpdateButtonSprite();
            detailsElement.UpdateButtonSprite();

            checkToUpdateButtonsImages = false;
        }
    }

    /// <summary>
    /// Runs after every Update, so WasInputLayoutButtonPressed reports a click only for the rest of
    /// the frame in which it was flagged.
    /// </summary>
    private void LateUpdate()
    {
        submitClicked = false;
		cancelClicked = false;
		deleteClicked = false;
		optionsClicked = false;
		detailsClicked = false;
    }
    
    /// <summary>
    /// Applies a newly opened group: shows the object and only the elements the group asks for, and
    /// gives each shown element its label (the override if non-empty, else the default) and the
    /// Normal state.
    /// </summary>
    private void OnMenuGroupOpen(UIMenuGroup menuGroup)
    {
        gameObject.SetActive(true);

        submitElement.gameObject.SetActive(menuGroup.hasSubmitButton);
        cancelElement.gameObject.SetActive(menuGroup.hasCancelButton);
        deleteElement.gameObject.SetActive(menuGroup.hasDeleteButton);
        optionsElement.gameObject.SetActive(menuGroup.hasOptionsButton);
        detailsElement.gameObject.SetActive(menuGroup.hasDetailsButton);

        if (menuGroup.hasSubmitButton)
        {
            submitElement.SetLabel(!string.IsNullOrEmpty(menuGroup.overrideSubmitTextId)
                ? menuGroup.overrideSubmitTextId : defaultSubmitTextId);
            OnUpdateUILayoutButtonState(EInputType.Submit, EInputState.Normal);
        }

        if (menuGroup.hasCancelButton)
        {
            cancelElement.SetLabel(!string.IsNullOrEmpty(menuGroup.overrideCancelTextId)
                    ? menuGroup.overrideCancelTextId : defaultCancelTextId);
            OnUpdateUILayoutButtonState(EInputType.Cancel, EInputState.Normal);
        }

        if (menuGroup.hasDeleteButton)
        {
            deleteElement.SetLabel(!string.IsNullOrEmpty(menuGroup.overrideDeleteTextId)
                ? menuGroup.overrideDeleteTextId : defaultDeleteTextId);
            OnUpdateUILayoutButtonState(EInputType.Delete, EInputState.Normal);
        }

        if (menuGroup.hasOptionsButton)
        {
            optionsElement.SetLabel(!string.IsNullOrEmpty(menuGroup.overrideOptionsTextId)
                ? menuGroup.overrideOptionsTextId : defaultOptionsTextId);
            OnUpdateUILayoutButtonState(EInputType.Options, EInputState.Normal);
        }

        if (menuGroup.hasDetailsButton)
        {
            detailsElement.SetLabel(!string.IsNullOrEmpty(menuGroup.overrideDetailsTextId)
                ? menuGroup.overrideDetailsTextId : defaultDetailsTextId);

            OnUpdateUILayoutButtonState(EInputType.Details, EInputState.Normal);
        }

        // Sounds are set on all five elements, whether shown or not; the group's use flag is
        // passed through, and a non-empty override wins over the default.
        submitElement.SetAkEvent(menuGroup.useSubmitSound,
            !UIMenuInputElement.IsAkEventEmpty(menuGroup.overrideSubmitAkRef)
            ? menuGroup.overrideSubmitAkRef : defaultSubmitAkRef);

        cancelElement.SetAkEvent(menuGroup.useCancelSound,
            !UIMenuInputElement.IsAkEventEmpty(menuGroup.overrideCancelAkRef)
            ? menuGroup.overrideCancelAkRef : defaultCancelAkRef);

        deleteElement.SetAkEvent(menuGroup.useDeleteSound,
            !UIMenuInputElement.IsAkEventEmpty(menuGroup.overrideDeleteAkRef)
            ? menuGroup.overrideDeleteAkRef : defaultDeleteAkRef);

        optionsElement.SetAkEvent(menuGroup.useOptionsSound,
            !UIMenuInputElement.IsAkEventEmpty(menuGroup.overrideOptionsAkRef)
            ? menuGroup.overrideOptionsAkRef : defaultOptionsAkRef);

        detailsElement.SetAkEvent(menuGroup.useDetailsSound,
            !UIMenuInputElement.IsAkEventEmpty(menuGroup.overrideDetailsAkRef)
            ? menuGroup.overrideDetailsAkRef : defaultDetailsAkRef);

        // A positive open duration starts at alpha 0, not interactable, and fades in through
        // Update; zero or less shows the footer at full alpha and interactable at once.
        if (menuGroup.inputLayoutOpenDuration > 0f)
        {
            SetElementInteractable(false);
            transitionTimer = menuGroup.inputLayoutOpenDuration;
            appearing = true;
            canvasGroup.alpha = 0f;
        }
        else
        {
            transitionTimer = -1f;
            canvasGroup.alpha = 1f;
            SetElementInteractable(true);
        }

        if (OnInputLayoutSet != null)
        {
            OnInputLayoutSet(menuGroup);
        }
    }

	private void OnMenuGroupClose(UIMenuGroup menuGroup)
    {
        // Input is blocked at once, before any fade, so clicks during a fade-out are never
        // reported; with no close duration the footer hides immediately.
        SetElementInteractable(false);

        if (menuGroup.inputLayoutCloseDuration > 0f)
        {
            transitionTimer = menuGroup.inputLayoutCloseDuration;
            appearing = false;
        }
        else
        {
            transitionTimer = -1f;
            canvasGroup.alpha = 0f;
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// GameEventManager handler that changes one element's label id; an enum value with no case
    /// does nothing.
    /// </summary>
    private void OnUpdateUILayoutButtonText(EInputType inputType, string newId)
    {
        switch (inputType)
        {
            case EInputType.Submit:
                submitElement.SetLabel(newId);
                break;

            case EInputType.Cancel:
                cancelElement.SetLabel(newId);
                break;

            case EInputType.Delete:
                deleteElement.SetLabel(newId);
                break;

            case EInputType.Options:
                optionsElement.SetLabel(newId);
                break;
            case EInputType.Details:
                detailsElement.SetLabel(newId);
                break;
        }
    }

    /// <summary>
    /// Also called directly by OnMenuGroupOpen and AddButtonToInputLayout to set an element's
    /// state.
    /// </summary>
    private void OnUpdateUILayoutButtonState(EInputType inputType, EInputState inputState)
    {
        switch (inputType)
        {
            case EInputType.Submit:
                submitElement.SetState(inputState);
                break;

            case EInputType.Cancel:
                cancelElement.SetState(inputState);
                break;

            case EInputType.Delete:
                deleteElement.SetState(inputState);
                break;

            case EInputType.Options:
                optionsElement.SetState(inputState);
                break;

            case EInputType.Details:
                detailsElement.SetState(inputState);
                break;
        }
    }

    /// <summary>
    /// CanvasGroup.interactable also serves as the gate that WasInputLayoutButtonPressed and
    /// IsInputLayoutButtonPressed check.
    /// </summary>
    private void SetElementInteractable(bool interactable)
    {
        canvasGroup.interactable = interactable;
    }

    /// <summary>
    /// Records a click for the current frame whether or not the layout is interactable; that state
    /// is checked only when the flag is read.
    /// </summary>
    public static void OnButtonClick(EInputType inputType)
    {
        if (Instance != null)
        {
            switch (inputType)
            {
                case EInputType.Submit:
                    Instance.submitClicked = true;
                    break;

                case EInputType.Cancel:
                    Instance.cancelClicked = true;
                    break;

                case EInputType.Delete:
                    Instance.deleteClicked = true;
                    break;

                case EInputType.Options:
                    Instance.optionsClicked = true;
                    break;

                case EInputType.Details:
                    Instance.detailsClicked = true;
                    break;
            }
        }
    }

    /// <summary>
    /// Stores the held state as given, so a press stays reported until a call with false or until
    /// the layout is disabled.
    /// </summary>
    public static void OnButtonPressed(EInputType inputType, bool pressed)
    {
        if (Instance != null)
        {
            switch (inputType)
            {
                case EInputType.Submit:
                    Instance.submitPressed = pressed;
                    break;

                case EInputType.Cancel:
                    Instance.cancelPressed = pressed;
                    break;

                case EInputType.Delete:
                    Instance.deletePressed = pressed;
                    break;

                case EInputType.Options:
                    Instance.optionsPressed = pressed;
                    break;

                case EInputType.Details:
                    Instance.detailsPressed = pressed;
                    break;
            }
        }
    }

    /// <summary>
    /// Returns the one-frame click flag, or false when there is no instance, when the layout is not
    /// interactable (during a fade-in or after a close has begun), or when the type has no case.
    /// </summary>
    public static bool WasInputLayoutButtonPressed(EInputType inputType)
    {
        if (Instance != null && Instance.canvasGroup.interactable)
        {
            switch (inputType)
            {
                case EInputType.Submit:
                    return Instance.submitClicked;

                case EInputType.Cancel:
                    return Instance.cancelClicked;

                case EInputType.Delete:
                    return Instance.deleteClicked;

                case EInputType.Options:
                    return Instance.optionsClicked;
                case EInputType.Details:
                    return Instance.detailsClicked;
            }
        }
        return false;
    }

    /// <summary>
    /// Same gating as WasInputLayoutButtonPressed, but returns the held flag.
    /// </summary>
    public static bool IsInputLayoutButtonPressed(EInputType inputType)
    {
        if (Instance != null && Instance.canvasGroup.interactable)
        {
            switch (inputType)
            {
                case EInputType.Submit:
                    return Instance.submitPressed;

                case EInputType.Cancel:
                    return Instance.cancelPressed;

                case EInputType.Delete:
                    return Instance.deletePressed;

                case EInputType.Options:
                    return Instance.optionsPressed;

                case EInputType.Details:
                    return Instance.detailsPressed;
            }
        }
        return false;
    }

    /// <summary>
    /// Picks the prompt sprite for the active device: keyboard sprites for keyboard or mouse,
    /// otherwise the PS4 or Xbox set. For example, on Xbox with enterButtonIsCross false, Submit
    /// returns xboxButtonSprites[1] and Cancel returns xboxButtonSprites[0].
    /// </summary>
    public static Sprite GetButtonSprite(EInputType inputType)
    {
        if (Instance == null)
        {
            return null;
        }

        // Select button type: keyboard or gamepad
        if (UnitySingleton<InputControlManager>.Instance.currentInputDeviceType == InputControlManager.EControlInputDeviceType.Keyboard ||
            UnitySingleton<InputControlManager>.Instance.currentInputDeviceType == InputControlManager.EControlInputDeviceType.Mouse)
		{
			switch (inputType)
			{
				case EInputType.Submit:
					return Instance.keyboardButtonSprites[0];

				case EInputType.Cancel:
					return Instance.keyboardButtonSprites[1];

				case EInputType.Delete:
					return Instance.keyboardButtonSprites[2];

				case EInputType.Options:
					return Instance.keyboardButtonSprites[3];

				case EInputType.Details:
					return Instance.keyboardButtonSprites[4];
			}
		}
        // For gamepad, select between PS4 and xboxone
        else
        {
            if (UnitySingleton<InputControlManager>.Instance.currentInputDevice == null ||
                UnitySingleton<InputControlManager>.Instance.currentInputDevice == InControl.InputDevice.Null)
            {
                // Dinput controller gamepad plugged AND powered on  instantly => InputDevice is loaded a little later in code.
                // So when UI is set, we are at 2 controllers connected, but controlledDevice is set to null.
                // we have to wait for 1) initialization of device completed (in Update) and 2) OnActiveDeviceChanged call in InputControlManager to be effective.
                Instance.checkToUpdateButtonsImages = true;
            }
            else
            {
                // Static and shared across instances, so a later call with no device assigned
                // falls back to the last gamepad type seen, or to PS4 before any has been seen.
                lastControlInputGamepadTypeWasPS4 = UnitySingleton<InputControlManager>.Instance.currentInputGamepadType ==
                    InputControlManager.EControlInputGamepadType.PS4;
            }

            if (lastControlInputGamepadTypeWasPS4 == false)
            {
                switch (inputType)
                {
                    case EInputType.Submit:
                        return UnitySingleton<GlobalGameManager>.Instance.enterButtonIsCross ?
                            Instance.xboxButtonSprites[0] : Instance.xboxButtonSprites[1];

                    case EInputType.Cancel:
                        return UnitySingleton<GlobalGameManager>.Instance.enterButtonIsCross ?
                            Instance.xboxButtonSprites[1] : Instance.xboxButtonSprites[0];

                    case EInputType.Delete:
                        return Instance.xboxButtonSprites[2];

                    case EInputType.Options:
                        return Instance.xboxButtonSprites[3];

                    case EInputType.Details:
                        return Instance.xboxButtonSprites[4];
                }
            }
            else
            {
                switch (inputType)
                {
                    case EInputType.Submit:
                        return UnitySingleton<GlobalGameManager>.Instance.enterButtonIsCross ?
                            Instance.ps4ButtonSprites[0] : Instance.ps4ButtonSprites[1];

                    case EInputType.Cancel:
                        return UnitySingleton<GlobalGameManager>.Instance.enterButtonIsCross ?
                            Instance.ps4ButtonSprites[1] : Instance.ps4ButtonSprites[0];

                    case EInputType.Delete:
                        return Instance.ps4ButtonSprites[2];

                    case EInputType.Options:
                        return Instance.ps4ButtonSprites[3];

                    case EInputType.Details:
                        return Instance.ps4ButtonSprites[4];
                }
            }
        }

        // Reached only for an enum value that no case matches.
        return null;
    }

    /// <summary>
    /// Returns false only while the device type is gamepad and no real device is assigned;
    /// keyboard, mouse and any other type count as ready.
    /// </summary>
    static private bool IsButtonImageSelectionReady()
    {
        if(UnitySingleton<InputControlManager>.Instance.currentInputDeviceType ==
            InputControlManager.EControlInputDeviceType.Gamepad)
        {
            if (UnitySingleton<InputControlManager>.Instance.currentInputDevice == null ||
                UnitySingleton<InputControlManager>.Instance.currentInputDevice == InControl.InputDevice.Null)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Returns white when no instance exists; an unmatched state falls back to the normal colour.
    /// </summary>
    public static Color GetElementColor(EInputState state)
    {
        if (Instance == null)
        {
            return Color.white;
        }

        switch (state)
        {
            case EInputState.Inactive:
                return Instance.inactiveTextColour;

            case EInputState.Normal:
                return Instance.normalTextColour;

            case EInputState.Highlighted:
                return Instance.highlightedTextColour;

            case EInputState.Pressed:
                return Instance.pressedTextColour;

            default:
                return Instance.normalTextColour;
        }
    }

    /// <summary>
    /// Plays the element's sound, using the event and use flag last set by OnMenuGroupOpen or
    /// AddButtonToInputLayout.
    /// </summary>
    public static void PlayInputSound(EInputType inputType)
    {
        if (Instance != null)
        {
            switch (inputType)
            {
                case EInputType.Submit:
                    Instance.submitElement.PlayAkEvent();
                    break;

                case EInputType.Cancel:
                    Instance.cancelElement.PlayAkEvent();
                    break;

                case EInputType.Delete:
                    Instance.deleteElement.PlayAkEvent();
                    break;

                case EInputType.Options:
                    Instance.optionsElement.PlayAkEvent();
                    break;

                case EInputType.Details:
                    Instance.detailsElement.PlayAkEvent();
                    break;
            }
        }
    }

    /// <summary>
    /// Shows one element and sets its label, state and sound outside a group open, leaving the
    /// other elements as they are; Instance must be set. A later OnMenuGroupOpen overwrites these
    /// settings.
    /// </summary>
    public static void AddButtonToInputLayout(EInputType inputType, EInputState state, string id, bool useSound, AkEventReference akEvent)
    {
        switch (inputType)
        {
            case EInputType.Submit:
                Instance.submitElement.gameObject.SetActive(true);
                Instance.submitElement.SetLabel(id);
                break;

            case EInputType.Cancel:
                Instance.cancelElement.gameObject.SetActive(true);
                Instance.cancelElement.SetLabel(id);
                break;

            case EInputType.Delete:
                Instance.deleteElement.gameObject.SetActive(true);
                Instance.deleteElement.SetLabel(id);
                break;

            case EInputType.Options:
                Instance.optionsElement.gameObject.SetActive(true);
                Instance.optionsElement.SetLabel(id);
                break;

            case EInputType.Details:
                Instance.detailsElement.gameObject.SetActive(true);
                Instance.detailsElement.SetLabel(id);
                break;
        }

        Instance.OnUpdateUILayoutButtonState(inputType, state);

        // An empty akEvent falls back to the element's default sound, as in OnMenuGroupOpen.
        switch (inputType)
        {
            case EInputType.Submit:
                Instance.submitElement.SetAkEvent(useSound,
                    !UIMenuInputElement.IsAkEventEmpty(akEvent) ? akEvent : Instance.defaultSubmitAkRef);
                break;

            case EInputType.Cancel:
                Instance.cancelElement.SetAkEvent(useSound,
                    !UIMenuInputElement.IsAkEventEmpty(akEvent) ? akEvent : Instance.defaultCancelAkRef);
                break;

            case EInputType.Delete:
                Instance.deleteElement.SetAkEvent(useSound,
                    !UIMenuInputElement.IsAkEventEmpty(akEvent) ? akEvent : Instance.defaultDeleteAkRef);
                break;

            case EInputType.Options:
                Instance.optionsElement.SetAkEvent(useSound,
                    !UIMenuInputElement.IsAkEventEmpty(akEvent) ? akEvent : Instance.defaultOptionsAkRef);
                break;

            case EInputType.Details:
                Instance.detailsElement.SetAkEvent(useSound,
                    !UIMenuInputElement.IsAkEventEmpty(akEvent) ? akEvent : Instance.defaultDetailsAkRef);
                break;
        }
    }
}
