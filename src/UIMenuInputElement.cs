/*
 * Drives one on-screen input hint button, such as submit or cancel, for the menu input layout. It
 * keeps the hint's sprite in step with the active control device. It turns pointer events into
 * Normal, Highlighted, Pressed or Inactive states and colours, and forwards presses and clicks to
 * UIMenuInputLayout. A click is reported only when the pointer is released inside the button. It
 * can also post an optional sound event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIMenuInputElement : MonoBehaviour
{
	public UIMenuInputLayout.EInputType inputType;

	public Image buttonImage;
	public Text text;

    /// <summary>
    /// Gates PlayAkEvent separately from eventRef, so SetAkEvent(false) mutes the button while
    /// keeping the reference.
    /// </summary>
    private bool useEvent;
	public AkEventReference eventRef;

	private UIMenuInputLayout.EInputState currentState = UIMenuInputLayout.EInputState.Normal;

	private UILocalizeText localizeText;

    /// <summary>
    /// isPressed tracks a press that started here; isInside tracks whether the pointer is over the
    /// button. Both are cleared on enable and disable so no press survives a hide.
    /// </summary>
    bool isPressed = false;
    bool isInside = false;

	void Awake()
	{
		InitializeLocalizeText();
	}

	/// <summary>
	/// Finds the localizer on the text object or adds one. It is called again from SetLabel because
	/// SetLabel may run before Awake.
	/// </summary>
	void InitializeLocalizeText()
	{
		if (localizeText == null)
		{
			localizeText = text.GetComponent<UILocalizeText>();
			if( localizeText == null ){
				localizeText = text.gameObject.AddComponent<UILocalizeText>();
			}
		}
	}

	public void OnEnable()
	{
		UpdateButtonSprite();
        isPressed = false;
        isInside = false;
        // Subscriptions are paired with the removals in OnDisable, so re-enabling does not add
        // duplicate handlers.
        GameEventManager.OnControlDeviceTypeChanged += OnControlDeviceTypeChanged;
		GameEventManager.OnInputGamepadTypeSwitched += OnInputGamepadTypeSwitched;
		SetState(UIMenuInputLayout.EInputState.Normal);
	}

	public void OnDisable()
	{
		GameEventManager.OnControlDeviceTypeChanged -= OnControlDeviceTypeChanged;
		GameEventManager.OnInputGamepadTypeSwitched -= OnInputGamepadTypeSwitched;
        if (isPressed)
        {
            isPressed = false;
        }
        isInside = false;
	}

	void OnControlDeviceTypeChanged(InputControlManager.EControlInputDeviceType obj)
	{
		UpdateButtonSprite();
	}

	void OnInputGamepadTypeSwitched()
	{
		UpdateButtonSprite();
	}

	public void UpdateButtonSprite()
	{
		Sprite sprite = UIMenuInputLayout.GetButtonSprite(inputType);

		// Keeps the current sprite when the layout has none for this input type.
		if (sprite != null)
		{
			buttonImage.sprite = sprite;
		}
	}

	public void SetLabel(string newKey)
	{
		InitializeLocalizeText();
		localizeText.ChangeID(newKey);
	}

	public void SetState(UIMenuInputLayout.EInputState newState)
	{
		if (newState != currentState)
		{
			// A request for Normal while the pointer is still over the button becomes Highlighted,
			// so the hover look survives a reset.
			if (newState == UIMenuInputLayout.EInputState.Normal && isInside)
			{
				newState = UIMenuInputLayout.EInputState.Highlighted;
			}

			currentState = newState;
			
			text.color = UIMenuInputLayout.GetElementColor(newState);

            // Going Inactive drops any press in progress, so a later OnPointerUp reports neither
            // release nor click.
            if (newState == UIMenuInputLayout.EInputState.Inactive)
            {
                isPressed = false;
            }
		}
	}

	public void PlaySoundOnMouseEnter()
	{
	}

    public void OnPointerDown()
    {
        isInside = true;
		if (currentState != UIMenuInputLayout.EInputState.Inactive)
		{
            isPressed = true;
			UIMenuInputLayout.OnButtonPressed(inputType, true);
			SetState(UIMenuInputLayout.EInputState.Pressed);
		}
    }

    /// <summary>
    /// The release is always reported for a press that began here. The click fires only if the
    /// pointer is still inside, so dragging off before releasing cancels the click.
    /// </summary>
    public void OnPointerUp()
    {
        if(isPressed)
        {
			UIMenuInputLayout.OnButtonPressed(inputType, false);
			if( isInside ) {
				UIMenuInputLayout.OnButtonClick(inputType);
			}
        }

        isPressed = false;

		if (currentState != UIMenuInputLayout.EInputState.Inactive && !isInside)
		{
			SetState(UIMenuInputLayout.EInputState.Normal);
		}
    }

    public void OnPointerEnter()
    {
        isInside = true;
        if (currentState != UIMenuInputLayout.EInputState.Inactive)
		{
			SetState(UIMenuInputLayout.EInputState.Highlighted);
		}
    }

    public void OnPointerExit()
    {
        isInside = false;
        if (currentState != UIMenuInputLayout.EInputState.Inactive)
		{
			SetState(UIMenuInputLayout.EInputState.Normal);
		}
    }

	public void SetAkEvent(bool usable, AkEventReference e = null)
    {
        this.useEvent = usable;
        if (usable)
        {
            this.eventRef = e;
        }
    }

    public void PlayAkEvent()
    {
        // Posts only when the sound manager exists and is ready, the button is enabled for sound
        // and the reference has a nonzero ID. The event is posted on the parent object.
        if (UnitySingleton<SoundManager>.IsAvailable() && UnitySingleton<SoundManager>.Instance.IsReady && this.useEvent && this.eventRef != null && this.eventRef.ID != 0)
        {
            UnitySingleton<SoundManager>.Instance.PostEvent(this.eventRef, this.transform.parent.gameObject);
        }
    }
	
	public static bool IsAkEventEmpty(AkEventReference e)
	{
		return (e == null || e.ID == 0);
	}
}
