/*
 * One selectable row of a debug menu that shows a DebugCommand's name, keyboard shortcut, bind
 * icon and activation hint, and reacts to navigation, pointer, submit and bind events. Selection
 * and hover set the focus and highlight flags, which toggle the hint text and focus image.
 * Activation and binding are passed to DebugMenuGUI.Instance, which also supplies the focus
 * colours. Init must run before any handler that reads debugCommand; OnEnable skips its refresh
 * while the command is still null. OnActive flashes the activated colour, and a coroutine reverts
 * it after a real-time delay.
 */
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class DebugCommandGUI : Selectable, ISubmitHandler, IPointerClickHandler, IBindHandler
{
    #region Attributes
    public Text commandNameText;
    public Text activableText;
    public Text keyboardShortcutText;
    public Image focusImage;
    public Image bindableImage;

    /// <summary>
    /// Backing flags for highLight and isFocus. Their setters also toggle the matching image or
    /// text, so assign through the properties to keep the visuals in step.
    /// </summary>
    bool _highLight = false;
    bool _isFocus;
    /// <summary>
    /// Seconds of unscaled time the activated colour stays before WaitAndResetActiveFlag restores
    /// the focus colour.
    /// </summary>
    const float activeFeedbackTime = 0.7f;
    #endregion

    #region Properties
    public RectTransform rectTransform { get; set; }
    public int index { get; set; }
    public bool highLight
    {
        get { return _highLight; }
        set
        {
            _highLight = value;
            focusImage.enabled = value;
        }
    }
    public bool isFocus
    {
        get { return _isFocus; }
        private set
        {
            _isFocus = value;
            activableText.enabled = value;
        }
    }
    public bool show
    {
        get
        {
            // True only when all five elements are enabled, including the focus image and
            // activation hint, which the setter below ties to highLight and isFocus.
            return commandNameText.enabled && activableText.enabled && focusImage.enabled && bindableImage.enabled && keyboardShortcutText.enabled;
        }
        set
        {
            commandNameText.enabled = value;
            bindableImage.enabled = value;
            keyboardShortcutText.enabled = value;
            // Showing the row restores the hint and focus image from the current focus and
            // highlight state instead of forcing them on.
            activableText.enabled = value ? isFocus : false;
            focusImage.enabled = value ? highLight : false;
        }
    }

    public DebugCommand debugCommand;
    #endregion

    #region MonoBehaviour
    protected override void Awake()
    {
        base.Awake();
        rectTransform = GetComponent<RectTransform>();
    }
    #endregion

    public void Init(DebugCommand assignedDebugCommand)
    {
        debugCommand = assignedDebugCommand;
        commandNameText.text = debugCommand.GetDisplayName();
        // KeyCode.None means no shortcut, so the label stays empty rather than reading "None".
        keyboardShortcutText.text = assignedDebugCommand.keyboardShortcut != KeyCode.None ? assignedDebugCommand.keyboardShortcut.ToString() : string.Empty;
        // A bindable command starts with an empty, fully transparent icon until OnBind supplies a
        // sprite. A non-bindable one is shown opaque with whatever sprite the image already holds.
        if (debugCommand.Bindable())
        {
            bindableImage.sprite = null;
            bindableImage.color = new Color(1f, 1f, 1f, 0f);
        }
        else
        {
            bindableImage.color = new Color(1f, 1f, 1f, 1f);
        }

        if (debugCommand.Activable())
        {
            activableText.text = "Press X to activate";
        }
        else
        {
            activableText.text = string.Empty;
        }

        // The hint stays hidden until selection or hover sets isFocus.
        activableText.enabled = false;
    }

    void Update()
    {
        if (isFocus)
        {
            Color color = focusImage.color;
            // Pulses alpha between 0.3 and 0.45: at unscaledTime 0 it is 0.3 + 0.15 = 0.45, and it
            // falls to 0.3 when 1.4t reaches π/2, about 1.12 s. Unscaled time keeps the pulse
            // running while the game is paused.
            color.a = 0.3f + Mathf.Abs(0.15f * Mathf.Cos(Time.unscaledTime * 1.4f));
            focusImage.color = color;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (debugCommand != null)
        {
            // A command that is enabled reappears highlighted in the enabled colour. Others get
            // the original focus colour, but their image stays hidden.
            highLight = debugCommand.IsEnabled();
            if (highLight)
            {
                focusImage.color = DebugMenuGUI.Instance.enabledCommandColor;
            }
            else
            {
                focusImage.color = DebugMenuGUI.Instance.originalFocusColor;
            }

            commandNameText.text = debugCommand.GetDisplayName();
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Stops a pending WaitAndResetActiveFlag so it does not change the colour after the row is
        // hidden.
        StopAllCoroutines();
    }

    #region Listeners
    public void OnSubmit(BaseEventData eventData)
    {
        if (eventData.selectedObject == gameObject)
        {
            if (debugCommand.Activable())
            {
                DebugMenuGUI.Instance.ActiveCommand(this);
            }

            // Re-reads the display name after every submit on this row, whether or not the command
            // was activated.
            commandNameText.text = debugCommand.GetDisplayName();
        }
    }

    public override void OnDeselect(BaseEventData eventData)
    {
        base.OnDeselect(eventData);
        if (eventData.selectedObject == gameObject)
        {
            // Leaving an enabled command keeps its highlight but switches it to the enabled
            // colour; any other command loses the highlight.
            if (!debugCommand.IsEnabled())
            {
                highLight = false;
            }
            else
            {
                focusImage.color = DebugMenuGUI.Instance.enabledCommandColor;
            }

            isFocus = false;
        }
    }

    public override void OnSelect(BaseEventData eventData)
    {
        base.OnSelect(eventData);
        if (eventData.selectedObject == gameObject)
        {
            isFocus = true;
            // The colour is set before highLight turns the image on, so the image appears in the
            // focus colour rather than the enabled one.
            focusImage.color = DebugMenuGUI.Instance.originalFocusColor;
            highLight = true;
            DebugMenuGUI.Instance.OnSelectionChanged(index);
        }
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
        if (eventData.selectedObject == gameObject)
        {
            highLight = true;
            isFocus = true;
            focusImage.color = DebugMenuGUI.Instance.originalFocusColor;
            DebugMenuGUI.Instance.OnSelectionChanged(index);
        }
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
        if (eventData.selectedObject == gameObject)
        {
            if (!debugCommand.IsEnabled())
            {
                highLight = false;
            }
            else
            {
                focusImage.color = DebugMenuGUI.Instance.enabledCommandColor;
            }

            isFocus = false;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.selectedObject == gameObject)
        {
            if (debugCommand.Activable())
            {
                DebugMenuGUI.Instance.ActiveCommand(this);
            }
        }
    }

    public void OnBind(BindEventData eventData)
    {
        if (eventData.selectedObject == gameObject)
        {
            if (debugCommand.Bindable())
            {
                DebugMenuGUI.Instance.BindCommand(this, eventData.input);
            }
        }
    }
    public void OnBind(Sprite bindImage)
    {
        bindableImage.sprite = bindImage;
        bindableImage.color = new Color(1f, 1f, 1f, 1f);
    }

    public void OnUnBind()
    {
        bindableImage.sprite = null;
        bindableImage.color = new Color(1f, 1f, 1f, 0f);
    }

    public void OnActive()
    {
        // Unity cannot start a coroutine on an inactive object, so the flash is skipped while the
        // row is hidden.
        if (gameObject.activeInHierarchy)
        {
            focusImage.color = DebugMenuGUI.Instance.activedFocusColor;
            StartCoroutine(WaitAndResetActiveFlag());
        }
    }

    IEnumerator WaitAndResetActiveFlag()
    {
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(activeFeedbackTime));
        // If focus moved away during the delay, the colour is left as the deselect or exit handler
        // set it.
        if (isFocus)
        {
            focusImage.color = DebugMenuGUI.Instance.originalFocusColor;
        }
    }
    #endregion
}
