/*
 * Adds a prompt for one input to a menu's on-screen input layout and raises a UnityEvent when that
 * input is pressed. It runs only on the Windows player or the Windows editor with the Windows bit
 * set in its platform mask; otherwise it deactivates its own object on enable. While enabled, it
 * listens for layouts being set and adds its button only to the layout of its configured menu.
 * Each frame it polls the GUI input matching the chosen type, plays that input's sound and then
 * invokes the event.
 */
using UnityEngine;
using UnityEngine.Events;
using InControl;
using UnityEngine.EventSystems;

public class UIAddInputLayoutButton : MonoBehaviour
{
    [System.Serializable]
    public class InputAction : UnityEvent {}

    public UIMenuGroup _menu;

    [BitMask(typeof(PlatformMask))]
    public PlatformMask _platformMask;

    public UIMenuInputLayout.EInputType _input;
    public string _textId;

    public bool _useButtonSound;
    public AkEventReference _overrideSound;

    public InputAction OnInputPressed;

    private void OnEnable()
    {
        if (IsActiveOnPlatform())
        {
            // Subscribed only while enabled, and OnDisable removes it, so a disabled button does
            // not add itself to a layout.
            UIMenuInputLayout.OnInputLayoutSet += AddButton;
        }
        else
            gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        UIMenuInputLayout.OnInputLayoutSet -= AddButton;
    }

    void AddButton(UIMenuGroup currentMenu)
    {
        if (_menu == currentMenu)
            UIMenuInputLayout.AddButtonToInputLayout(_input, UIMenuInputLayout.EInputState.Normal, _textId, _useButtonSound, _overrideSound);
    }

    private void Update()
    {
        // Presses are ignored when another input module is active or a popup is open.
        if (isActiveAndEnabled && EventSystem.current.currentInputModule as InControlInputModule != null && !UIPopupManager.Instance.IsPopUpOpen())
        {
            if (InputWasPressed() && OnInputPressed != null)
            {
                UIMenuInputLayout.PlayInputSound(_input);
                OnInputPressed.Invoke();
            }
        }
    }

    private bool InputWasPressed()
    {
        switch (_input)
        {
            case UIMenuInputLayout.EInputType.Submit:
                return InputControlManager.Instance.GUISubmitWasPressed(false);
            case UIMenuInputLayout.EInputType.Cancel:
                return InputControlManager.Instance.GUICancelWasPressed();
            case UIMenuInputLayout.EInputType.Delete:
                return InputControlManager.Instance.GUIDeleteWasPressed();
            case UIMenuInputLayout.EInputType.Options:
                return InputControlManager.Instance.GUIOptionWasPressed();
            case UIMenuInputLayout.EInputType.Details:
                return InputControlManager.Instance.GUIDetailsWasPressed();
            default:
                // Input types with no mapping here never count as pressed.
                return false;
        }
    }

    private bool IsActiveOnPlatform()
    {
        // True when the mask includes Windows and the game runs on Windows.
        return (_platformMask & PlatformMask.Windows) != 0
            && (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor);
    }
}
