/*
 * Owns all player input through InControl. It builds three action sets: one for the gamepad from
 * one of three button layouts, one for keyboard and mouse from detected AZERTY or QWERTY defaults
 * with rebinds saved in PlayerPrefs laid over them, and a small set for pausing and skipping
 * cutscenes. Init must run SetControls before SetDevice, because SetDevice assigns a Device to the
 * gamepad and in-game UI sets that SetControls creates. Update and OnGUI stamp the time of the
 * latest mouse, keyboard or gamepad activity in static fields, and the newest stamp picks the set
 * that the private mcActions property routes every gameplay query to. GUI queries combine an
 * adapter passed in from outside with UIMenuInputLayout buttons, and keyboard rebinding runs
 * through listen callbacks that swap clashing bindings and save the result.
 */
using UnityEngine;
using System.Text;
using UnityEngine.Events;
using System.Collections.Generic;
using InControl;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InputControlManager : UnitySingleton<InputControlManager>
{
    public static string inputMappingFilePath = "InputMappings/defaultInputMapping";

    // ---------------------------------------------
    // Inputs management
    // ---------------------------------------------

    public class IngameUIActionSet : PlayerActionSet
    {
        /// <summary>
        /// Action set kept apart from the gameplay sets, holding only pause and cutscene skip; the
        /// constructor only creates the named actions, while SetControls adds their bindings and
        /// SetDevice sets their Device.
        /// </summary>
        public PlayerAction OpenPauseMenuAction;
        public PlayerAction SkipCutsceneAction;
        public IngameUIActionSet()
        {
            OpenPauseMenuAction = CreatePlayerAction("Open Pause Menu");
            SkipCutsceneAction = CreatePlayerAction("Skip cutscene");
        }
    }

    /// <summary>
    /// Both sets expose the same actions: SetDevice points the gamepad set at an XInput device,
    /// while the keyboard set carries keyboard and mouse bindings and is the only one the rebinding
    /// code edits or saves.
    /// </summary>
    private MCActions gamepadMcActions;
    private MCActions keyboardMcActions;    
    /// <summary>
    /// SetControls switches on this value, so it has to be set before SetControls runs for the
    /// gamepad bindings to follow it.
    /// </summary>
    private GamepadLayout gamepadLayout;

    /// <summary>
    /// Lookup from a gamepad control to the UI action it performs for each layout, filled once by
    /// SetGamepadActionsInfos; these tables are separate data from the bindings made in
    /// SetGamepadLayoutA/B/C and are kept in step with them by hand.
    /// </summary>
    private Dictionary<InputControlType, UIPadActionType> gamepadActionsLayoutA;
    private Dictionary<InputControlType, UIPadActionType> gamepadActionsLayoutB;
    private Dictionary<InputControlType, UIPadActionType> gamepadActionsLayoutC;

    /// <summary>
    /// Stays null until UpdateGUIInputModule supplies it; every GUI query checks it and then
    /// returns false or falls back to UIMenuInputLayout.
    /// </summary>
    private GUIInputModuleActionAdapter guiInputModule = null;

    public enum EControlInputDeviceType
    {
        None,
        Gamepad,
        Keyboard,
        Mouse
    }

    // Handle hypothetic multiple gamepad hardware type
    public enum EControlInputGamepadType
    {
        PS4,
        XBox
    }

    private MCActions mcActions
    {
        get
        {
            // Only the Gamepad device type selects the gamepad set; Keyboard, Mouse and None all
            // read the keyboard set.
            if (currentInputDeviceType == EControlInputDeviceType.Gamepad)
            {
                return gamepadMcActions;
            }
            return keyboardMcActions;
        }
    }

    /// <summary>
    /// Detected once in Init and read only by SetControls to choose between AZERTY and QWERTY
    /// movement keys.
    /// </summary>
    private KeyboardLayout keyboardLayout { get; set; }

	public UIPadActionType GetActionFromInput(GamepadLayout layout, InputControlType input)
	{
        // Indexes the table directly, so an input with no entry, such as LeftStickDown, throws
        // KeyNotFoundException; a layout value other than A, B or C falls through to table A.
        switch (layout)
        {
            case GamepadLayout.A:
                return gamepadActionsLayoutA[input];
            case GamepadLayout.B:
                return gamepadActionsLayoutB[input];
            case GamepadLayout.C:
                return gamepadActionsLayoutC[input];
        }

        return gamepadActionsLayoutA[input];
	}
    
    /// <summary>
    /// Real time of the latest activity for each kind of device, written by Update and OnGUI and
    /// compared in OnGUI; being static, they start at 0 and are shared rather than held per
    /// instance.
    /// </summary>
    static float keyboardTimestamp;
    static float mouseTimestamp;
    static float gamepadTimestamp;

    public InputDevice currentInputDevice
    {
        get
        {
            // Prefers the XInput device chosen by SetDevice and otherwise follows whichever device
            // InControl reports as active.
            return defaultInputDevice ?? InputManager.ActiveDevice;
        }
    }

    public void UpdateGUIInputModule(GUIInputModuleActionAdapter _guiInputModule)
    {
        // Keeps the adapter and points its actions at the XInput device when SetDevice has already
        // found one; with no such device, the adapter's Device is left as it was.
        guiInputModule = _guiInputModule;
        if (defaultInputDevice != null && guiInputModule != null) 
        {
            guiInputModule.actions.Device = defaultInputDevice;
        }
    }

    public void EnableGUIModuleInputs(bool enable)
    {
        // Does nothing while no adapter is set, so it can be called before UpdateGUIInputModule.
        if (guiInputModule != null)
        {
            guiInputModule.actions.Enabled = enable;
        }
    }

    /// <summary>
    /// Static backing field written only by Init and OnGUI; the gamepad type below follows the same
    /// pattern.
    /// </summary>
    private static EControlInputDeviceType _currentInputDeviceType;
    public EControlInputDeviceType currentInputDeviceType
    {
        get
        {
            return _currentInputDeviceType;
        }
    }

    private static EControlInputGamepadType _currentInputGamepadType;
    public EControlInputGamepadType currentInputGamepadType
    {
        get
        {
            return _currentInputGamepadType;
        }
    }

    /// <summary>
    /// None counts as neither mouse nor keyboard here.
    /// </summary>
    public bool IsUsingMouseOrKeyboard {
        get {
            return _currentInputDeviceType == EControlInputDeviceType.Mouse || _currentInputDeviceType == EControlInputDeviceType.Keyboard;
        }
    }

    public override void Init()
    {
        base.Init();
		
        keyboardLayout = KeyboardLayoutDetector.DetectKeyboardLayout();

		// Seeds the mouse trackers with the current pointer so the first Update does not count the
		// starting position as a movement; z is zeroed to match the positions Update compares.
		lastMousePosition = Input.mousePosition;
		lastMousePosition.z = 0;
		lastMajorMousePosition = lastMousePosition;
		underThresholdMouseTimestamp = Time.realtimeSinceStartup;

		Cursor.lockState = CursorLockMode.Confined;

        // Settings may finish loading after this manager; in that case OnSettingsReady reads the
        // layout later, and SetControls below builds the gamepad set from whatever value
        // gamepadLayout holds now.
        if (SettingsManager.Instance.IsReady) {
            OnSettingsReady();
        } 
        else {
            SettingsManager.Instance.OnSettingsReady += OnSettingsReady;
        }

        // SetControls creates the sets that SetDevice dereferences, so SetDevice has to come after
        // it; SetGamepadActionsInfos only fills the lookup tables.
        SetControls();
        SetGamepadActionsInfos();     
        SetDevice();

        // Starts from Keyboard and lets each listed device override it, so with several gamepads
        // the last one in the list decides the type: UnityInputDevice counts as PS4, and
        // XboxOneInputDevice and XInputDevice as XBox.
        _currentInputDeviceType = EControlInputDeviceType.Keyboard;
        if (InputManager.Devices != null)
        {
            for (int i = 0; i < InputManager.Devices.Count; i++)
            {
                if (InputManager.Devices[i] is UnityInputDevice)
                {
                    _currentInputDeviceType = EControlInputDeviceType.Gamepad;
                    _currentInputGamepadType = EControlInputGamepadType.PS4;
                }
                else if (InputManager.Devices[i] is XboxOneInputDevice)
                {
                    _currentInputDeviceType = EControlInputDeviceType.Gamepad;
                    _currentInputGamepadType = EControlInputGamepadType.XBox;
                }
                else if (InputManager.Devices[i] is XInputDevice)
                {
                    _currentInputDeviceType = EControlInputDeviceType.Gamepad;
                    _currentInputGamepadType = EControlInputGamepadType.XBox;
                }
            }
        }
        
        // Any attach or detach reruns SetDevice so the chosen XInput device follows the hardware.
        InputManager.OnDeviceAttached += OnAvailableDevicesChanged;
        InputManager.OnDeviceDetached += OnAvailableDevicesChanged;
        GameEventManager.OnFocusChange += OnFocusChanged;
    }

    private void OnDestroy()
    {
        // The layout handler is subscribed only in OnSettingsReady, so it is removed only when
        // settings exist and are ready.
        if (SettingsManager.IsAvailable && SettingsManager.Instance.IsReady)
        {
            SettingsManager.Instance.Data._inputSettings.OnGamepadLayoutChanged -= OnGamepadLayoutChanged;
        }
        InputManager.OnDeviceAttached -= OnAvailableDevicesChanged;
        InputManager.OnDeviceDetached -= OnAvailableDevicesChanged;
        GameEventManager.OnFocusChange -= OnFocusChanged;
        // Destroys the three InControl action sets currently held in the fields.
        ingameUIAction.Destroy();
        gamepadMcActions.Destroy();
        keyboardMcActions.Destroy();
    }

    void OnSettingsReady()
    {
        // Unsubscribes first so the handler acts once, whether Init calls it directly or the
        // settings event calls it.
        SettingsManager.Instance.OnSettingsReady -= OnSettingsReady;
        SettingsManager.Instance.Data._inputSettings.OnGamepadLayoutChanged += OnGamepadLayoutChanged;
        // This only stores the layout; if it runs after Init, the gamepad set already built stays
        // as it is until OnGamepadLayoutChanged calls SetControls.
        gamepadLayout = SettingsManager.Instance.Data._inputSettings.GamepadLayout;
    }

    void OnGamepadLayoutChanged(GamepadLayout layout)
    {
        // SetControls recreates all three sets, including the keyboard set, which reloads its
        // saved bindings from PlayerPrefs; SetDevice is not called here, so the new sets are given
        // the XInput device only on the next focus gain or device change.
        gamepadLayout = layout;
        SetControls();
    }

    /// <summary>
    /// Set by SetDevice to the last XInputDevice found, or null; currentInputDevice and
    /// UpdateGUIInputModule read it.
    /// </summary>
    public XInputDevice defaultInputDevice;
    private IngameUIActionSet ingameUIAction;

    void SetDevice()
    {
        // Clears every device assignment first, so the sets are left with no device when no XInput
        // device is found; the keyboard set is never given a device.
        defaultInputDevice = null;
        gamepadMcActions.Device = null;
        ingameUIAction.Device = null;
        if (guiInputModule != null)
        {
            guiInputModule.actions.Device = null;
        }
        // The device scan is skipped until GlobalGameManager exists, and all devices then stay
        // null.
        if (UnitySingleton<GlobalGameManager>.IsAvailable() && InputManager.Devices != null)
        {
            for (int i = 0; i < InputManager.Devices.Count; i++)
            {
                if (InputManager.Devices[i] is XInputDevice)
                {
                    // Only XInput devices are assigned, and when several are listed the last one
                    // overwrites the earlier ones.
                    gamepadMcActions.Device = InputManager.Devices[i];
                    ingameUIAction.Device = InputManager.Devices[i];
                    if (guiInputModule != null) 
                    {
                        guiInputModule.actions.Device = InputManager.Devices[i];
                    }
                    defaultInputDevice = (XInputDevice)InputManager.Devices[i];
                }
            }
        }
    }

    void OnFocusChanged(bool focus)
    {
        if(focus) {
            // Restore the device on focus again, otherwise it doesn't work
            SetDevice();
        }
    }

    void OnAvailableDevicesChanged(InputDevice obj) {
        SetDevice();
    }

    private void SetControls()
    {
        // Each call builds fresh sets and replaces the references in the fields; the gamepad
        // defaults come from the layout chosen below, and unknown values use layout A.
        gamepadMcActions = new MCActions();
        switch (gamepadLayout)
        {
            case GamepadLayout.A:
            default:
                SetGamepadLayoutA();
                break;
            case GamepadLayout.B:
                SetGamepadLayoutB();
                break;
            case GamepadLayout.C:
                SetGamepadLayoutC();
                break;
        }
        
        keyboardMcActions = new MCActions();

        // Qwerty Keys defaults
        if (keyboardLayout == KeyboardLayout.AZERTY) {
            keyboardMcActions.moveLeft.AddDefaultBinding(Key.Q);
            keyboardMcActions.moveRight.AddDefaultBinding(Key.D);
            keyboardMcActions.moveUp.AddDefaultBinding(Key.Z);
            keyboardMcActions.moveDown.AddDefaultBinding(Key.S);
        }
        else {
            keyboardMcActions.moveLeft.AddDefaultBinding(Key.A);
            keyboardMcActions.moveRight.AddDefaultBinding(Key.D);
            keyboardMcActions.moveUp.AddDefaultBinding(Key.W);
            keyboardMcActions.moveDown.AddDefaultBinding(Key.S);
        }
        // The mouse axes are bound only on the keyboard set here, so mouseX and mouseY read them
        // only while mcActions resolves to that set.
        keyboardMcActions.mouseLeft.AddDefaultBinding(Mouse.NegativeX);
        keyboardMcActions.mouseRight.AddDefaultBinding(Mouse.PositiveX);
        keyboardMcActions.mouseUp.AddDefaultBinding(Mouse.PositiveY);
        keyboardMcActions.mouseDown.AddDefaultBinding(Mouse.NegativeY);
        keyboardMcActions.kmContinuousShoot.AddDefaultBinding(Mouse.RightButton);
        keyboardMcActions.chargeShoot.AddDefaultBinding(Mouse.MiddleButton);
        keyboardMcActions.dodge.AddDefaultBinding(Key.Space);
        keyboardMcActions.slash.AddDefaultBinding(Mouse.LeftButton);
        keyboardMcActions.parry.AddDefaultBinding(Key.F);
        // grabQTE and the aim actions get no keyboard default here; grabQTE can still be rebound
        // through GetKeyboardMcAction.
        keyboardMcActions.genericAction4.AddDefaultBinding(Key.C);

        // Binding Listener
        keyboardMcActions.ListenOptions.AllowDuplicateBindingsPerSet = true;
        // While listening for a rebind, only keyboard keys and mouse buttons count and each action
        // is limited to one binding; duplicates are allowed at set level because OnBindingFound
        // resolves clashes itself by swapping.
        keyboardMcActions.ListenOptions.IncludeControllers = false;
        keyboardMcActions.ListenOptions.IncludeMouseButtons = true;
        keyboardMcActions.ListenOptions.IncludeModifiersAsFirstClassKeys = false;
        keyboardMcActions.ListenOptions.IncludeUnknownControllers = false;
        keyboardMcActions.ListenOptions.IncludeNonStandardControls = false;
        keyboardMcActions.ListenOptions.MaxAllowedBindings = 1;
        // These callbacks run while an action listens: OnBindingFound can refuse or swap a
        // binding, then OnBindingUpadted saves it or OnBindingRejected reports the refusal.
        keyboardMcActions.ListenOptions.OnBindingFound = OnBindingFound;
        keyboardMcActions.ListenOptions.OnBindingAdded = OnBindingUpadted;
        keyboardMcActions.ListenOptions.OnBindingRejected = OnBindingRejected;

        // Load custom bindings
        string bindings = PlayerPrefs.GetString(MC_ACTION_INPUT_BINDINGS_KEY, string.Empty);
        // Saved rebinds load after the defaults so they override them; a missing or empty entry
        // keeps the defaults.
        if (!string.IsNullOrEmpty(bindings)) 
        {
            keyboardMcActions.Load(bindings);
        }

        // Pause accepts several gamepad buttons plus Escape.
        ingameUIAction = new IngameUIActionSet();
        ingameUIAction.OpenPauseMenuAction.AddDefaultBinding(InputControlType.Start);
        ingameUIAction.OpenPauseMenuAction.AddDefaultBinding(InputControlType.Select);
        // Options is bound to pause alongside Start, Select and the touch pad.
        ingameUIAction.OpenPauseMenuAction.AddDefaultBinding(InputControlType.Options);
        ingameUIAction.OpenPauseMenuAction.AddDefaultBinding(InputControlType.TouchPadButton);
        ingameUIAction.OpenPauseMenuAction.AddDefaultBinding(Key.Escape);
        // The skip button follows the confirm face button: Action1 when
        // GlobalGameManager.enterButtonIsCross is true, Action2 otherwise, plus both Enter keys.
        ingameUIAction.SkipCutsceneAction.AddDefaultBinding(UnitySingleton<GlobalGameManager>.Instance.enterButtonIsCross ? InputControlType.Action1 : InputControlType.Action2);
        ingameUIAction.SkipCutsceneAction.AddDefaultBinding(Key.Return);
        ingameUIAction.SkipCutsceneAction.AddDefaultBinding(Key.PadEnter);
    }

    void SetGamepadActionsInfos()
    {
        // Dictionary.Add throws on a repeated key, so each control appears at most once per table;
        // LeftStickUp and RightStickUp are the only entries for the two sticks.
        gamepadActionsLayoutA = new Dictionary<InputControlType, UIPadActionType>();
        gamepadActionsLayoutA.Add(InputControlType.LeftStickUp, UIPadActionType.MOVE);
        gamepadActionsLayoutA.Add(InputControlType.RightStickUp, UIPadActionType.SHOOT);
        gamepadActionsLayoutA.Add(InputControlType.Action3, UIPadActionType.SLASH);
        gamepadActionsLayoutA.Add(InputControlType.Action4, UIPadActionType.SLASH);
        gamepadActionsLayoutA.Add(InputControlType.Action1, UIPadActionType.DODGE);
        gamepadActionsLayoutA.Add(InputControlType.LeftBumper, UIPadActionType.DODGE);
        gamepadActionsLayoutA.Add(InputControlType.LeftTrigger, UIPadActionType.DODGE);
        gamepadActionsLayoutA.Add(InputControlType.Action2, UIPadActionType.PARRY);
        gamepadActionsLayoutA.Add(InputControlType.RightTrigger, UIPadActionType.CHARGEDSHOT);
        gamepadActionsLayoutA.Add(InputControlType.RightBumper, UIPadActionType.CHARGEDSHOT);

        // Layout B differs from A only on the bumpers: RightBumper slashes instead of charging a
        // shot, and LeftBumper parries instead of dodging.
        gamepadActionsLayoutB = new Dictionary<InputControlType, UIPadActionType>();
        gamepadActionsLayoutB.Add(InputControlType.LeftStickUp, UIPadActionType.MOVE);
        gamepadActionsLayoutB.Add(InputControlType.RightStickUp, UIPadActionType.SHOOT);
        gamepadActionsLayoutB.Add(InputControlType.Action3, UIPadActionType.SLASH);
        gamepadActionsLayoutB.Add(InputControlType.Action4, UIPadActionType.SLASH);
        gamepadActionsLayoutB.Add(InputControlType.RightBumper, UIPadActionType.SLASH);
        gamepadActionsLayoutB.Add(InputControlType.Action1, UIPadActionType.DODGE);
        gamepadActionsLayoutB.Add(InputControlType.LeftTrigger, UIPadActionType.DODGE);
        gamepadActionsLayoutB.Add(InputControlType.Action2, UIPadActionType.PARRY);
        gamepadActionsLayoutB.Add(InputControlType.LeftBumper, UIPadActionType.PARRY);
        gamepadActionsLayoutB.Add(InputControlType.RightTrigger, UIPadActionType.CHARGEDSHOT);

        // Layout C exchanges Action1 and Action3 relative to A: Action1 slashes and Action3
        // dodges, the rest unchanged.
        gamepadActionsLayoutC = new Dictionary<InputControlType, UIPadActionType>();
        gamepadActionsLayoutC.Add(InputControlType.LeftStickUp, UIPadActionType.MOVE);
        gamepadActionsLayoutC.Add(InputControlType.RightStickUp, UIPadActionType.SHOOT);
        gamepadActionsLayoutC.Add(InputControlType.Action1, UIPadActionType.SLASH);
        gamepadActionsLayoutC.Add(InputControlType.Action4, UIPadActionType.SLASH);
        gamepadActionsLayoutC.Add(InputControlType.Action3, UIPadActionType.DODGE);
        gamepadActionsLayoutC.Add(InputControlType.LeftBumper, UIPadActionType.DODGE);
        gamepadActionsLayoutC.Add(InputControlType.LeftTrigger, UIPadActionType.DODGE);
        gamepadActionsLayoutC.Add(InputControlType.Action2, UIPadActionType.PARRY);
        gamepadActionsLayoutC.Add(InputControlType.RightTrigger, UIPadActionType.CHARGEDSHOT);
        gamepadActionsLayoutC.Add(InputControlType.RightBumper, UIPadActionType.CHARGEDSHOT);
    }


    #region gamepad layouts

    /// <summary>
    /// Runs on a freshly created gamepad set; one button can feed several actions, for example
    /// Action3 drives both slash and grabQTE, and Action4 both slash and genericAction4.
    /// </summary>
    private void SetGamepadLayoutA()
    {
        gamepadMcActions.moveLeft.AddDefaultBinding(InputControlType.LeftStickLeft);
        gamepadMcActions.moveRight.AddDefaultBinding(InputControlType.LeftStickRight);
        gamepadMcActions.moveUp.AddDefaultBinding(InputControlType.LeftStickUp);
        gamepadMcActions.moveDown.AddDefaultBinding(InputControlType.LeftStickDown);
        gamepadMcActions.aimLeft.AddDefaultBinding(InputControlType.RightStickLeft);
        gamepadMcActions.aimRight.AddDefaultBinding(InputControlType.RightStickRight);
        gamepadMcActions.aimUp.AddDefaultBinding(InputControlType.RightStickUp);
        gamepadMcActions.aimDown.AddDefaultBinding(InputControlType.RightStickDown);
        gamepadMcActions.slash.AddDefaultBinding(InputControlType.Action3);
        gamepadMcActions.slash.AddDefaultBinding(InputControlType.Action4);
        gamepadMcActions.dodge.AddDefaultBinding(InputControlType.Action1);
        gamepadMcActions.dodge.AddDefaultBinding(InputControlType.LeftBumper);
        gamepadMcActions.dodge.AddDefaultBinding(InputControlType.LeftTrigger);
        gamepadMcActions.parry.AddDefaultBinding(InputControlType.Action2);
        gamepadMcActions.grabQTE.AddDefaultBinding(InputControlType.Action3);
        gamepadMcActions.genericAction4.AddDefaultBinding(InputControlType.Action4);
        gamepadMcActions.chargeShoot.AddDefaultBinding(InputControlType.RightTrigger);
        gamepadMcActions.chargeShoot.AddDefaultBinding(InputControlType.RightBumper);
    }

    /// <summary>
    /// Same stick bindings as A; RightBumper joins slash and LeftBumper moves to parry, matching
    /// table B.
    /// </summary>
    private void SetGamepadLayoutB()
    {
        gamepadMcActions.moveLeft.AddDefaultBinding(InputControlType.LeftStickLeft);
        gamepadMcActions.moveRight.AddDefaultBinding(InputControlType.LeftStickRight);
        gamepadMcActions.moveUp.AddDefaultBinding(InputControlType.LeftStickUp);
        gamepadMcActions.moveDown.AddDefaultBinding(InputControlType.LeftStickDown);
        gamepadMcActions.aimLeft.AddDefaultBinding(InputControlType.RightStickLeft);
        gamepadMcActions.aimRight.AddDefaultBinding(InputControlType.RightStickRight);
        gamepadMcActions.aimUp.AddDefaultBinding(InputControlType.RightStickUp);
        gamepadMcActions.aimDown.AddDefaultBinding(InputControlType.RightStickDown);
        gamepadMcActions.slash.AddDefaultBinding(InputControlType.Action3);
        gamepadMcActions.slash.AddDefaultBinding(InputControlType.Action4);
        gamepadMcActions.slash.AddDefaultBinding(InputControlType.RightBumper);
        gamepadMcActions.dodge.AddDefaultBinding(InputControlType.Action1);
        gamepadMcActions.dodge.AddDefaultBinding(InputControlType.LeftTrigger);
        gamepadMcActions.parry.AddDefaultBinding(InputControlType.Action2);
        gamepadMcActions.parry.AddDefaultBinding(InputControlType.LeftBumper);
        gamepadMcActions.grabQTE.AddDefaultBinding(InputControlType.Action3);
        gamepadMcActions.genericAction4.AddDefaultBinding(InputControlType.Action4);
        gamepadMcActions.chargeShoot.AddDefaultBinding(InputControlType.RightTrigger);
    }

    /// <summary>
    /// Same as A with Action1 and Action3 exchanged, so grabQTE follows slash onto Action1.
    /// </summary>
    private void SetGamepadLayoutC()
    {
        gamepadMcActions.moveLeft.AddDefaultBinding(InputControlType.LeftStickLeft);
        gamepadMcActions.moveRight.AddDefaultBinding(InputControlType.LeftStickRight);
        gamepadMcActions.moveUp.AddDefaultBinding(InputControlType.LeftStickUp);
        gamepadMcActions.moveDown.AddDefaultBinding(InputControlType.LeftStickDown);
        gamepadMcActions.aimLeft.AddDefaultBinding(InputControlType.RightStickLeft);
        gamepadMcActions.aimRight.AddDefaultBinding(InputControlType.RightStickRight);
        gamepadMcActions.aimUp.AddDefaultBinding(InputControlType.RightStickUp);
        gamepadMcActions.aimDown.AddDefaultBinding(InputControlType.RightStickDown);
        gamepadMcActions.slash.AddDefaultBinding(InputControlType.Action1);
        gamepadMcActions.slash.AddDefaultBinding(InputControlType.Action4);
        gamepadMcActions.dodge.AddDefaultBinding(InputControlType.Action3);
        gamepadMcActions.dodge.AddDefaultBinding(InputControlType.LeftBumper);
        gamepadMcActions.dodge.AddDefaultBinding(InputControlType.LeftTrigger);
        gamepadMcActions.parry.AddDefaultBinding(InputControlType.Action2);
        gamepadMcActions.grabQTE.AddDefaultBinding(InputControlType.Action1);
        gamepadMcActions.genericAction4.AddDefaultBinding(InputControlType.Action4);
        gamepadMcActions.chargeShoot.AddDefaultBinding(InputControlType.RightTrigger);
        gamepadMcActions.chargeShoot.AddDefaultBinding(InputControlType.RightBumper);
    }

    #endregion gamepad layouts
    

    // ---------------------------------------------
    // Unity Input Manager update MC control
    // ---------------------------------------------
    #region unity input control

    public float MoveX()
    {
        // Every gameplay query below reads through mcActions, so it reflects the gamepad set while
        // the gamepad is the current device and the keyboard set otherwise.
        return mcActions.move.Value.x;
    }

    public float MoveY()
    {
        return mcActions.move.Value.y;
    }

    public float AimX()
    {
        return mcActions.aim.Value.x;
    }

    public float AimY()
    {
        return mcActions.aim.Value.y;
    }
         
    public float mouseX()
    {
        // The mouse bindings made in SetControls are on the keyboard set only, so these report
        // movement only when mcActions resolves to that set.
        return mcActions.mouse.Value.x;
    }

    public float mouseY()
    {
        return mcActions.mouse.Value.y;
    }

    public bool SwordWasPressed()
    {
        return mcActions.slash.WasPressed;
    }

    public bool SwordIsPressed()
    {
        return mcActions.slash.IsPressed;
    }

    public bool SwordWasReleased()
    {
        return mcActions.slash.WasReleased;
    }

    public bool DodgeWasPressed()
    {
        return mcActions.dodge.WasPressed;
    }

    public bool DodgeIsPressed()
    {
        return mcActions.dodge.IsPressed;
    }

    public bool DodgeWasReleased()
    {
        return mcActions.dodge.WasReleased;
    }

    public bool ParryWasPressed()
    {
        return mcActions.parry.WasPressed;
    }

    public bool ParryIsPressed()
    {
        return mcActions.parry.IsPressed;
    }

    public bool ParryWasReleased()
    {
        return mcActions.parry.WasReleased;
    }

    public bool Action4WasPressed()
    {
        return mcActions.genericAction4.WasPressed;
    }

    public bool Action4IsPressed()
    {
        return mcActions.genericAction4.IsPressed;
    }

    public bool Action4WasReleased()
    {
        return mcActions.genericAction4.WasReleased;
    }

    public bool ShootTriggerWasPressed()
    {
        return mcActions.chargeShoot.WasPressed;
    }

    public bool ShootTriggerIsPressed()
    {
        return mcActions.chargeShoot.IsPressed;
    }

    public bool ShootTriggerWasReleased()
    {
        return mcActions.chargeShoot.WasReleased;
    }

    /// <summary>
    /// Gets default bindings only in the gamepad layouts, so on keyboard it responds only to a
    /// rebind made or loaded for it.
    /// </summary>
    public bool grabQTEWasPressed()
    {
        return mcActions.grabQTE.WasPressed;
    }

    /// <summary>
    /// kmContinuousShoot gets its default binding, the right mouse button, only on the keyboard
    /// set.
    /// </summary>
    public bool KMContinouseShootWasPressed()
    {
        return mcActions.kmContinuousShoot.WasPressed;
    }

    public bool KMContinouseShootIsPressed()
    {
        return mcActions.kmContinuousShoot.IsPressed;
    }

    public bool KMContinouseShootWasReleased()
    {
        return mcActions.kmContinuousShoot.WasReleased;
    }

    #endregion // unity input control
    

    // ---------------------------------------------
    // GUI Input Manager update control
    // ---------------------------------------------
    #region GUI input control

    public bool GUISubmitWasPressed(bool layoutButtonPressedOnly = false)
    {
        // With layoutButtonPressedOnly true, the adapter is ignored and only the UIMenuInputLayout
        // Submit button counts; otherwise either source is enough.
        return (!layoutButtonPressedOnly && guiInputModule != null && guiInputModule.actions.Submit.WasPressed) || UIMenuInputLayout.WasInputLayoutButtonPressed(UIMenuInputLayout.EInputType.Submit);
    }

    public bool GUISubmitIsPressed()
    {
        return (guiInputModule != null && guiInputModule.actions.Submit.IsPressed) || UIMenuInputLayout.IsInputLayoutButtonPressed(UIMenuInputLayout.EInputType.Submit);
    }

    public bool GUISubmitWasReleased()
    {
        // Release checks use only the adapter; UIMenuInputLayout is not consulted for them.
        return (guiInputModule != null && guiInputModule.actions.Submit.WasReleased);
    }

    public bool GUICancelWasPressed()
    {
        return (guiInputModule != null && guiInputModule.actions.Cancel.WasPressed) || UIMenuInputLayout.WasInputLayoutButtonPressed(UIMenuInputLayout.EInputType.Cancel);
    }

    public bool GUICancelIsPressed()
    {
        return (guiInputModule != null && guiInputModule.actions.Cancel.IsPressed) || UIMenuInputLayout.IsInputLayoutButtonPressed(UIMenuInputLayout.EInputType.Cancel);
    }

    public bool GUICancelWasReleased()
    {
        return (guiInputModule != null && guiInputModule.actions.Cancel.WasReleased);
    }

    public bool GUIDeleteWasPressed()
    {
        return (guiInputModule != null && guiInputModule.actions.Delete.WasPressed) || UIMenuInputLayout.WasInputLayoutButtonPressed(UIMenuInputLayout.EInputType.Delete);
    }

    public bool GUIOptionWasPressed()
    {
        return (guiInputModule != null && guiInputModule.actions.Option.WasPressed) || UIMenuInputLayout.WasInputLayoutButtonPressed(UIMenuInputLayout.EInputType.Options);
    }

    public bool GUIDetailsWasPressed()
    {
        return (guiInputModule != null && guiInputModule.actions.Details.WasPressed) || UIMenuInputLayout.WasInputLayoutButtonPressed(UIMenuInputLayout.EInputType.Details);
    }

    public bool UIPauseWasPressed()
    {
        // The null check covers calls made before SetControls first creates the set.
        return (ingameUIAction != null && ingameUIAction.OpenPauseMenuAction.WasPressed);
    }

    public bool UISkipCutsceneWasPressed()
    {
        return (ingameUIAction != null && ingameUIAction.SkipCutsceneAction.WasPressed);
    }

    public bool GUIDirectionWasPressed(MoveDirection direction)
    {
        // Returns false when no adapter is set or the direction is not one of the four handled.
        if (guiInputModule != null)
        {
            switch (direction)
            {
                case MoveDirection.Up:
                {
                    return guiInputModule.actions.Move.Up.WasPressed;
                }
                case MoveDirection.Down:
                {
                    return guiInputModule.actions.Move.Down.WasPressed;
                }
                case MoveDirection.Left:
                {
                    return guiInputModule.actions.Move.Left.WasPressed;
                }
                case MoveDirection.Right:
                {
                    return guiInputModule.actions.Move.Right.WasPressed;
                }
            }
        }
        
        return false;
    }

    public bool GUIAnyDirectionIsPressed()
    {
        if (guiInputModule != null)
        {
            return guiInputModule.actions.Move.Up.IsPressed ||
                   guiInputModule.actions.Move.Down.IsPressed ||
                   guiInputModule.actions.Move.Left.IsPressed ||
                   guiInputModule.actions.Move.Right.IsPressed;
        }
        return false;
    }

    #endregion// GUI input control
    

    // ---------------------------------------------
    // Triggers are analogs, a part and register a
    // threshold to simulate a button press instead
    // ---------------------------------------------
    private bool TriggerWasPressed(PlayerAction triggerControl)
    {
        // Turns an analog value into button edges at a tunable threshold: with a threshold of 0.5,
        // a change from 0.3 to 0.6 is a press, 0.6 to 0.7 is held, and 0.7 to 0.4 is a release.
        float threshold = Tweakables.instance.mcSettings.triggerButtonInputThresholdValue;
        if (triggerControl.Value >= threshold && triggerControl.LastValue < threshold)
        {
            return true;
        }
        return false;
    }

    private bool TriggerIsPressed(PlayerAction triggerControl)
    {
        // Held needs both the last and the current value at or above the threshold, so the frame
        // of the press itself does not count as held.
        float threshold = Tweakables.instance.mcSettings.triggerButtonInputThresholdValue;
        if (triggerControl.Value >= threshold && triggerControl.LastValue >= threshold)
        {
            return true;
        }
        return false;
    }

    private bool TriggerWasReleased(PlayerAction triggerControl)
    {
        float threshold = Tweakables.instance.mcSettings.triggerButtonInputThresholdValue;
        if (triggerControl.Value < threshold && triggerControl.LastValue >= threshold)
        {
            return true;
        }
        return false;
    }    

    // ---------------------------------------------
    // GUI input check MC control
    // ---------------------------------------------    
    public bool AnyKeyDown()
    {
       // Reads Unity's legacy input, which covers keyboard keys and mouse buttons without going
       // through the InControl sets.
       return Input.anyKeyDown;
    }

    public bool DeviceAnyButton()
    {
       // Reads InControl's active device directly rather than defaultInputDevice.
       return InputManager.ActiveDevice.AnyButton.WasPressed;
    }
        
    /// <summary>
    /// Mouse filter state used only by Update: lastMajorMousePosition is the last point that passed
    /// the distance threshold, and underThresholdMouseTimestamp is when it was reached.
    /// </summary>
    private static Vector3 lastMousePosition;
    private static Vector3 lastMajorMousePosition;
    private static float sqrMouseMoveThreshold = 16.0F; // 4*4 pixels
    private static float mouseMoveTimeIntervalThreshold = 0.2F; // In seconds
    private static float underThresholdMouseTimestamp;

    /// <summary>
    /// Counts the mouse as used only when two moves larger than 4 pixels from the last major point
    /// come less than 0.2 seconds apart: after a quiet spell since t=1.0, a 10-pixel jump at t=5.0
    /// only records 5.0 as the reference time, and a second jump at t=5.1 then sets mouseTimestamp.
    /// Small moves never advance lastMajorMousePosition, so they add up until they exceed the
    /// distance.
    /// </summary>
    void Update()
    {
		// Record mouse movement
		Vector3 screenPos = Input.mousePosition;
		screenPos.z = 0;
		if (screenPos != lastMousePosition) {
			float sqrDist = (screenPos - lastMajorMousePosition).sqrMagnitude;
			if (sqrDist > sqrMouseMoveThreshold) {
				// Only consider mouse activity as a valid way to change device (to mouse) if several movements occur in a short time frame.
				// This is mandatory in downplay the risk of switching because of some slight mouse shift at game launch, or on Windows due to web plugin notification ("Allow webcam" etc.)
				if (Time.realtimeSinceStartup - underThresholdMouseTimestamp < mouseMoveTimeIntervalThreshold) {
					mouseTimestamp = Time.realtimeSinceStartup;
				}
				lastMajorMousePosition = screenPos;
				underThresholdMouseTimestamp = Time.realtimeSinceStartup;
			}
			lastMousePosition = screenPos;
		}
	}

    /// <summary>
    /// Unity calls OnGUI for each GUI event, which is why Event.current can be read here; only one
    /// timestamp is set per call, tested in the order gamepad, mouse button, key, so gamepad
    /// activity hides mouse or key input in the same call.
    /// </summary>
    void OnGUI()
    {
        // Record user activity timestamps
        if (currentInputDevice != null && (currentInputDevice.LastChangeTick == InputManager.CurrentTick || currentInputDevice.AnyButton.IsPressed || currentInputDevice.AnyButton.WasReleased))
        {
            gamepadTimestamp = Time.realtimeSinceStartup;
        }
        else if (Input.GetMouseButton(0) || Input.GetMouseButton(1) || Input.GetMouseButton(2))
        {
            mouseTimestamp = Time.realtimeSinceStartup;
        }
        else if (Input.anyKey && Event.current.isKey)
        {
            keyboardTimestamp = Time.realtimeSinceStartup;
        }

        // The latest stamp wins, and ties go to gamepad over mouse and mouse over keyboard; before
        // any input all three are 0, so the result is Gamepad.
        float lastUsedInputTimestamp = Mathf.Max(mouseTimestamp, Mathf.Max(keyboardTimestamp, gamepadTimestamp));
        EControlInputDeviceType newDevice = (lastUsedInputTimestamp == gamepadTimestamp ? EControlInputDeviceType.Gamepad : (lastUsedInputTimestamp == mouseTimestamp ? EControlInputDeviceType.Mouse : EControlInputDeviceType.Keyboard));
        EControlInputGamepadType newGamepadType = _currentInputGamepadType;
        // The model comes from the current device: XInputDevice counts as XBox and any other
        // device as PS4.
        if (newDevice == EControlInputDeviceType.Gamepad)
            newGamepadType = (currentInputDevice != null && currentInputDevice is XInputDevice) ? EControlInputGamepadType.XBox : EControlInputGamepadType.PS4;
        // Events fire only on change: a new device type sends InputControlDeviceTypeChanged and
        // updates the gamepad type along with it, while a model change alone on a gamepad sends
        // InputGamepadTypeSwitched.
        if (newDevice != currentInputDeviceType)
        {
            _currentInputGamepadType = newGamepadType;
            _currentInputDeviceType = newDevice;
            GameEventManager.InputControlDeviceTypeChanged(_currentInputDeviceType);
        }

        // Gamepad model switched?
        else if (newGamepadType != _currentInputGamepadType && currentInputDeviceType == EControlInputDeviceType.Gamepad)
        {
            _currentInputGamepadType = newGamepadType;
            GameEventManager.InputGamepadTypeSwitched();
        }

        CheckMouseCursorVisibility();
    }

    private void CheckMouseCursorVisibility()
    {
        // The cursor shows only for the Mouse device in a menu-like state; Unity's cursor and
        // PlayMaker's flag are written only when the wanted state differs from Cursor.visible.
        bool showCursor = (_currentInputDeviceType == EControlInputDeviceType.Mouse && IsGameInMenuWithPotentiallyVisibleCursor());
        if(showCursor != Cursor.visible) {
            PlayMakerGUI.HideCursor = !showCursor;
            Cursor.visible = showCursor;
        }
    }

    private bool IsGameInMenuWithPotentiallyVisibleCursor()
    {
        // True in the main menu, or when a GameManager exists and is on the end screen, game over,
        // pause or ranking view, or in the mothership choice state.
        return UnitySingleton<GlobalGameManager>.Instance.GlobalGameState == GlobalGameState.MainMenu
         || (UnitySingleton<GameManager>.IsAvailable() &&
             ( UnitySingleton<GameManager>.Instance.gameSubState == GameSubState.EndScreen
            || UnitySingleton<GameManager>.Instance.gameSubState == GameSubState.GameOver
            || UnitySingleton<GameManager>.Instance.gameSubState == GameSubState.Paused
            || UnitySingleton<GameManager>.Instance.gameSubState == GameSubState.RankingView
            || UnitySingleton<GameManager>.Instance.gameState == GameState.MothershipChoice)
        );
    }

    #region Setting Key/Button bindings

    /// <summary>
    /// None and Max bound the range OnBindingFound iterates, so a new bindable action goes between
    /// them and needs a case in GetKeyboardMcAction.
    /// </summary>
    public enum EBindableMCAction
    {
        None,
        Up,
        Down,
        Right,
        Left,
        Slash,
        Shoot,
        ChargedShoot,
        Dodge,
        Parry,
        GrabQTE,
        GenericAction4,
        Max
    }
    /// <summary>
    /// PlayerPrefs key read in SetControls and written after each accepted rebind or reset.
    /// </summary>
    public static string MC_ACTION_INPUT_BINDINGS_KEY = "keyboard_bindings";

    public string GetKeyboardMcActionInputBindingDescription(PlayerAction action)
    {
        // Returns an empty string for a null action, the name of the first binding when one
        // exists, and "NA" when the action has none.
        if (action == null)
        {
            return string.Empty;
        }
        foreach (BindingSource bs in action.Bindings)
        {
            return bs.Name;
        }
        return "NA";
    }

    public PlayerAction GetKeyboardMcAction(EBindableMCAction action)
    {
        // Returns null before SetControls has created the keyboard set; None or Max logs an error
        // and returns null.
        if (keyboardMcActions == null)
        {            
            return null;
        }
        switch (action)
        {
            case EBindableMCAction.ChargedShoot:
                return keyboardMcActions.chargeShoot;
            case EBindableMCAction.Dodge:
                return keyboardMcActions.dodge;
            case EBindableMCAction.Down:
                return keyboardMcActions.moveDown;
            case EBindableMCAction.GenericAction4:
                return keyboardMcActions.genericAction4;
            case EBindableMCAction.GrabQTE:
                return keyboardMcActions.grabQTE;
            case EBindableMCAction.Left:
                return keyboardMcActions.moveLeft;
            case EBindableMCAction.Parry:
                return keyboardMcActions.parry;
            case EBindableMCAction.Right:
                return keyboardMcActions.moveRight;
            case EBindableMCAction.Shoot:
                return keyboardMcActions.kmContinuousShoot;
            case EBindableMCAction.Slash:                
                return keyboardMcActions.slash;
            case EBindableMCAction.Up:
                return keyboardMcActions.moveUp;            
        }
        Debug.LogError("Error: asking for keyboard MC action " + action);
        return null;
    }

    bool OnBindingFound(PlayerAction action, BindingSource binding) {
        // Escape and LeftCommand are refused by comparing the found binding with newly built key
        // sources; returning false rejects it.
        if (binding == new KeyBindingSource(new Key[] { Key.Escape }) ||
            binding == new KeyBindingSource(new Key[] { Key.LeftCommand })) {
            return false;
        }
        // Walks every bindable action, and one already holding the found binding loses its
        // bindings and receives the listening action's current one, so the two swap. Example: with
        // moveUp on W and dodge on Space, rebinding dodge to W moves Space to moveUp, and W is
        // then added to dodge.
        for (int i = (int)EBindableMCAction.None + 1; i < (int)EBindableMCAction.Max; ++i)
        {
            var existingAction = GetKeyboardMcAction((EBindableMCAction)i);
            if (existingAction.Bindings.Contains(binding))
            {
                // Binding was already in use and must be swapped
                existingAction.ClearBindings();
                // Only the first binding is moved, and the break ends the enumeration right after
                // the collection is changed; if the listening action itself holds the binding, it
                // was just cleared, so nothing moves.
                foreach(BindingSource bindingSource in action.Bindings)
                {
                    action.RemoveBinding(bindingSource);
                    existingAction.AddBinding(bindingSource);
                    GameEventManager.UpdatePlayerActionBinding(existingAction, false);
                    break;
                }
            }
        }
            return true;
    }

    void OnBindingUpadted(PlayerAction action, BindingSource binding) {
        // Reports the accepted binding with true, then saves the whole keyboard set so SetControls
        // reloads it next time.
        GameEventManager.UpdatePlayerActionBinding(action, true);
        // Save new bindings
        PlayerPrefs.SetString(MC_ACTION_INPUT_BINDINGS_KEY, keyboardMcActions.Save());
    }

    void OnBindingRejected(PlayerAction action, BindingSource binding, BindingSourceRejectionType rejectionType) {
        // Reports the rejection with false; nothing is saved.
        GameEventManager.UpdatePlayerActionBinding(action, false);
    }

	public void ResetPlayerActionBindings() {
		if (keyboardMcActions != null)
		{
			// Resets the keyboard set to its default bindings, notifies each action with false,
			// and overwrites the saved string so the defaults also hold after SetControls reloads.
			keyboardMcActions.Reset();
			foreach (PlayerAction action in keyboardMcActions.Actions)
			{
				GameEventManager.UpdatePlayerActionBinding(action, false);
			}
			PlayerPrefs.SetString(MC_ACTION_INPUT_BINDINGS_KEY, keyboardMcActions.Save());
		}
	}
    #endregion // Setting Key/Button bindings
}
