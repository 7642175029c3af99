/*
 * Shows or hides this object according to the current input device, testing an inspector bit mask
 * of allowed devices. It subscribes to device-type and gamepad-type change events in Start,
 * applies the current device at once and unsubscribes on destroy. For gamepads the Xbox bit is
 * tested when the gamepad type is XBox, and the PS4 bit for every other type.
 */
using UnityEngine;

public class InputDeviceTypeEnabler : MonoBehaviour
{
    [BitMask(typeof(InputDeviceMask), true)]
    public InputDeviceMask _deviceMask;

    /// <summary>
    /// Start runs only once the object is first active, so an object that starts inactive never
    /// subscribes and stays hidden.
    /// </summary>
    void Start()
    {
        GameEventManager.OnControlDeviceTypeChanged += OnControlDeviceTypeChanged;
        GameEventManager.OnInputGamepadTypeSwitched += OnInputGamepadTypeSwitched;

        OnControlDeviceTypeChanged(UnitySingleton<InputControlManager>.Instance.currentInputDeviceType);
    }

    void OnDestroy()
    {
        GameEventManager.OnInputGamepadTypeSwitched -= OnInputGamepadTypeSwitched;
        GameEventManager.OnControlDeviceTypeChanged -= OnControlDeviceTypeChanged;
    }

    private void OnControlDeviceTypeChanged(InputControlManager.EControlInputDeviceType t)
    {
        bool enabled;

        switch (t)
        {
            case InputControlManager.EControlInputDeviceType.Gamepad:
                enabled = ControlDeviceIsGamepad();
                break;
            case InputControlManager.EControlInputDeviceType.Keyboard:
                enabled = ControlDeviceIsKeyboard();
                break;
            case InputControlManager.EControlInputDeviceType.Mouse:
                enabled = ControlDeviceIsMouse();
                break;
            default:
                // Device types outside the three cases always hide the object.
                enabled = false;
                break;
        }

        // Deactivating does not remove the event handlers, so the object can switch itself back on
        // when the device changes.
        gameObject.SetActive(enabled);
    }

    void OnInputGamepadTypeSwitched()
    {
        OnControlDeviceTypeChanged(UnitySingleton<InputControlManager>.Instance.currentInputDeviceType);
    }

    bool ControlDeviceIsGamepad()
    {
        if (UnitySingleton<InputControlManager>.Instance.currentInputGamepadType == InputControlManager.EControlInputGamepadType.XBox)
        {
            return (_deviceMask & InputDeviceMask.Xbox) != 0;
        }
        else
        {
            return (_deviceMask & InputDeviceMask.PS4) != 0;
        }
    }

    bool ControlDeviceIsKeyboard()
    {
        return (_deviceMask & InputDeviceMask.Keyboard) != 0;
    }

    bool ControlDeviceIsMouse()
    {
        return (_deviceMask & InputDeviceMask.Mouse) != 0;
    }
}
