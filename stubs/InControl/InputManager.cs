// Stand-in for InControl: the input manager, devices and controls. The devices are the host's part:
// a keyboard, a mouse and gamepads whose keys, buttons and sticks the start or a test sets
// (InputManager.SetKey/SetMouseButton/SetMouseMotion, InputDevice.SetControl, InputManager.AttachDevice).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace InControl
{
    /// <summary>
    /// InputControlType holds only some of InControl's control types. The InputDevice constructor
    /// and Controls compare against LeftStickX, so every type listed before it becomes a button or
    /// stick direction on a pad. Any new axis type must therefore go after LeftStickX, and any new
    /// button before it.
    /// </summary>
    public enum InputControlType
    {
        None, LeftStickUp, LeftStickDown, LeftStickLeft, LeftStickRight, LeftStickButton,
        RightStickUp, RightStickDown, RightStickLeft, RightStickRight, RightStickButton,
        DPadUp, DPadDown, DPadLeft, DPadRight, LeftTrigger, RightTrigger, LeftBumper, RightBumper,
        Action1, Action2, Action3, Action4, Start, Select, TouchPadButton,
        LeftStickX, LeftStickY, RightStickX, RightStickY, DPadX, DPadY, TouchPadXAxis, TouchPadYAxis, Options
    }

    public enum Key
    {
        None, LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt, LeftCommand, RightCommand,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Key0, Key1, Key2, Key3, Key4, Key5, Key6, Key7, Key8, Key9,
        Space, Return, PadEnter, Escape, Backspace, Tab, UpArrow, DownArrow, LeftArrow, RightArrow
    }

    public enum Mouse { None, LeftButton, RightButton, MiddleButton, NegativeX, PositiveX, NegativeY, PositiveY }

    /// <summary>One axis with a button state: pressed while the value's magnitude is over StateThreshold.</summary>
    public class OneAxisInputControl
    {
        public float StateThreshold = 0.5f;
        float value, lastValue;
        /// <summary>Reading a control samples the devices first, once a frame.</summary>
        public float Value { get { InputManager.Update(); return value; } }
        public float LastValue { get { InputManager.Update(); return lastValue; } }
        public bool IsPressed => State(Value);
        bool LastState => State(LastValue);
        public bool WasPressed => IsPressed && !LastState;
        public bool WasReleased => !IsPressed && LastState;
        bool State(float v) => Math.Abs(v) > StateThreshold;

        /// <summary>Moves the current value to LastValue and takes the new one; tells whether it changed.</summary>
        internal bool Commit(float v) { lastValue = value; value = v; return v != lastValue; }

        public static implicit operator bool(OneAxisInputControl c) => c != null && c.IsPressed;
    }

    public class InputControl : OneAxisInputControl
    {
        public static readonly InputControl Null = new InputControl(InputControlType.None);
        public InputControlType Target { get; }
        internal float raw;
        public InputControl(InputControlType target) { Target = target; }
    }

    public class TwoAxisInputControl
    {
        public float StateThreshold = 0.5f;
        float x, y;
        public float X { get { InputManager.Update(); return x; } }
        public float Y { get { InputManager.Update(); return y; } }
        public Vector2 Vector => new Vector2(X, Y);
        public Vector2 Value => Vector;
        public readonly OneAxisInputControl Up = new OneAxisInputControl(), Down = new OneAxisInputControl(),
            Left = new OneAxisInputControl(), Right = new OneAxisInputControl();
        public bool IsPressed => Math.Max(Math.Abs(X), Math.Abs(Y)) > StateThreshold;

        internal void Set(float x, float y)
        {
            this.x = x; this.y = y;
            Up.Commit(Math.Max(0f, y)); Down.Commit(Math.Max(0f, -y));
            Left.Commit(Math.Max(0f, -x)); Right.Commit(Math.Max(0f, x));
        }

        /// <summary>Takes the other control's axes for this frame.</summary>
        public void Filter(TwoAxisInputControl other, float deltaTime) => Set(other.X, other.Y);

        public static implicit operator Vector2(TwoAxisInputControl c) => c.Vector;
    }

    public class InputDevice
    {
        public static readonly InputDevice Null = new InputDevice("None", false);
        static readonly InputControlType[] buttons = {
            InputControlType.Action1, InputControlType.Action2, InputControlType.Action3, InputControlType.Action4,
            InputControlType.LeftBumper, InputControlType.RightBumper, InputControlType.LeftTrigger, InputControlType.RightTrigger,
            InputControlType.Start, InputControlType.Select, InputControlType.LeftStickButton, InputControlType.RightStickButton,
            InputControlType.TouchPadButton };

        readonly Dictionary<InputControlType, InputControl> controls = new Dictionary<InputControlType, InputControl>();
        readonly List<InputControl> controlList = new List<InputControl>();

        public string Name { get; }
        // A pad's controls are its buttons and stick directions: the X/Y axes are worked out from the directions.
        public ReadOnlyCollection<InputControl> Controls => controlList.FindAll(c => c.Target < InputControlType.LeftStickX || c.Target > InputControlType.DPadY).AsReadOnly();
        ulong lastChangeTick;
        public ulong LastChangeTick { get { InputManager.Update(); return lastChangeTick; } }
        public readonly OneAxisInputControl AnyButton = new OneAxisInputControl();
        public bool AnyButtonWasPressed => AnyButton.WasPressed;
        public readonly TwoAxisInputControl LeftStick = new TwoAxisInputControl(), RightStick = new TwoAxisInputControl(),
            DPad = new TwoAxisInputControl(), Direction = new TwoAxisInputControl();
        /// <summary>Motor speeds last asked through Vibrate.</summary>
        public float LeftMotor { get; private set; }
        public float RightMotor { get; private set; }

        public InputDevice(string name, bool gamepad = true)
        {
            Name = name;
            if (!gamepad) return;
            // The buttons and the stick and d-pad directions; the axes are read through LeftStick, RightStick and DPad.
            foreach (InputControlType t in Enum.GetValues(typeof(InputControlType)))
                if (t != InputControlType.None && t < InputControlType.LeftStickX)
                {
                    var c = new InputControl(t);
                    controls[t] = c;
                    controlList.Add(c);
                }
        }

        public bool HasControl(InputControlType type) => controls.ContainsKey(type);
        public InputControl GetControl(InputControlType type) => controls.TryGetValue(type, out var c) ? c : InputControl.Null;

        /// <summary>Host: sets what a control reports from the next input update (stick directions and triggers 0..1, buttons 0 or 1).</summary>
        public void SetControl(InputControlType type, float value) { if (controls.TryGetValue(type, out var c)) c.raw = value; }
        public void SetControl(InputControlType type, bool pressed) => SetControl(type, pressed ? 1f : 0f);

        public InputControl Action1 => GetControl(InputControlType.Action1);
        public InputControl LeftBumper => GetControl(InputControlType.LeftBumper);
        public InputControl RightBumper => GetControl(InputControlType.RightBumper);
        public InputControl DPadUp => GetControl(InputControlType.DPadUp);
        public InputControl DPadDown => GetControl(InputControlType.DPadDown);
        public InputControl DPadLeft => GetControl(InputControlType.DPadLeft);
        public InputControl DPadRight => GetControl(InputControlType.DPadRight);

        public void Vibrate(float intensity) => Vibrate(intensity, intensity);
        /// <summary>
        /// In this stub Vibrate only records the two speeds for LeftMotor and RightMotor.
        /// InControl's hardware devices, such as XInputDevice, pass the speeds on to the
        /// controller's motors.
        /// </summary>
        public void Vibrate(float leftMotor, float rightMotor) { LeftMotor = leftMotor; RightMotor = rightMotor; }

        float Raw(InputControlType t) => controls.TryGetValue(t, out var c) ? c.raw : 0f;

        /// <summary>Takes the values the host set. Tells whether any control changed.</summary>
        internal bool Update(ulong tick)
        {
            if (controls.Count == 0) return false;
            bool changed = false;
            foreach (var c in controlList) changed |= c.Commit(c.raw);
            bool any = false;
            foreach (var t in buttons) any |= GetControl(t).IsPressed;
            AnyButton.Commit(any ? 1f : 0f);
            LeftStick.Set(Axis(InputControlType.LeftStickRight, InputControlType.LeftStickLeft), Axis(InputControlType.LeftStickUp, InputControlType.LeftStickDown));
            RightStick.Set(Axis(InputControlType.RightStickRight, InputControlType.RightStickLeft), Axis(InputControlType.RightStickUp, InputControlType.RightStickDown));
            DPad.Set(Axis(InputControlType.DPadRight, InputControlType.DPadLeft), Axis(InputControlType.DPadUp, InputControlType.DPadDown));
            Direction.Set(Larger(DPad.X, LeftStick.X), Larger(DPad.Y, LeftStick.Y));
            if (changed) lastChangeTick = tick;
            return changed;
        }

        float Axis(InputControlType positive, InputControlType negative) => Raw(positive) - Raw(negative);

        internal static float Larger(float a, float b) => Math.Abs(a) >= Math.Abs(b) ? a : b;
    }

    /// <summary>A controller read through Unity's joystick input (a PS4 pad on desktop).</summary>
    public class UnityInputDevice : InputDevice { public UnityInputDevice() : base("Wireless Controller") { } }
    public class XInputDevice : InputDevice { public XInputDevice() : base("XInput Controller") { } }
    public class XboxOneInputDevice : InputDevice { public XboxOneInputDevice() : base("Xbox One Controller") { } }

    public static class InputManager
    {
        static readonly List<InputDevice> devices = new List<InputDevice>();
        internal static readonly List<PlayerActionSet> sets = new List<PlayerActionSet>();
        static readonly HashSet<Key> keys = new HashSet<Key>();
        static readonly HashSet<Mouse> mouseButtons = new HashSet<Mouse>();
        static Vector2 mouseMotion;
        static int lastFrame = -1;
        static InputDevice activeDevice = InputDevice.Null;
        static ulong tick;

        public static event Action<InputDevice> OnDeviceAttached, OnDeviceDetached;

        static InputManager()
        {
            Engine.ResetHooks += () =>
            {
                devices.Clear(); sets.Clear(); keys.Clear(); mouseButtons.Clear();
                mouseMotion = Vector2.zero; lastFrame = -1; tick = 0; activeDevice = InputDevice.Null;
                OnDeviceAttached = OnDeviceDetached = null;
            };
            Engine.FrameHooks += Update;
        }

        public static ulong CurrentTick { get { Update(); return tick; } }
        public static ReadOnlyCollection<InputDevice> Devices { get { Update(); return devices.AsReadOnly(); } }
        /// <summary>The device used last; InputDevice.Null while none is attached.</summary>
        public static InputDevice ActiveDevice { get { Update(); return activeDevice; } }

        public static void AttachDevice(InputDevice device)
        {
            if (devices.Contains(device)) return;
            devices.Add(device);
            OnDeviceAttached?.Invoke(device);
            if (activeDevice == InputDevice.Null) SetActive(device);
        }

        static void SetActive(InputDevice device)
        {
            activeDevice = device;
        }

        /// <summary>Host: keyboard and mouse state, read by the bindings from the next input update. The same
        /// keyboard and mouse report to UnityEngine.Input too (for the keys it names).</summary>
        public static void SetKey(Key key, bool down)
        {
            if (down) keys.Add(key); else keys.Remove(key);
            string name = key == Key.PadEnter ? "KeypadEnter" : key >= Key.Key0 && key <= Key.Key9 ? "Alpha" + (key - Key.Key0) : key.ToString();
            if (Enum.TryParse(name, out KeyCode code)) Input.SetKey(code, down);
        }

        public static void SetMouseButton(Mouse button, bool down)
        {
            if (down) mouseButtons.Add(button); else mouseButtons.Remove(button);
            if (button <= Mouse.MiddleButton && button != Mouse.None) Input.SetKey(KeyCode.Mouse0 + (button - Mouse.LeftButton), down);
        }
        public static void SetMouseMotion(float dx, float dy) => mouseMotion = new Vector2(dx, dy);

        internal static bool KeyDown(Key key) => keys.Contains(key);
        internal static IEnumerable<Key> KeysDown => keys;
        internal static IEnumerable<Mouse> MouseButtonsDown => mouseButtons;
        internal static float MouseValue(Mouse m)
        {
            switch (m)
            {
                case Mouse.NegativeX: return Math.Max(0f, -mouseMotion.x);
                case Mouse.PositiveX: return Math.Max(0f, mouseMotion.x);
                case Mouse.NegativeY: return Math.Max(0f, -mouseMotion.y);
                case Mouse.PositiveY: return Math.Max(0f, mouseMotion.y);
                default: return mouseButtons.Contains(m) ? 1f : 0f;
            }
        }

        /// <summary>Samples the devices and updates the action sets, once a frame (on the frame's first read).</summary>
        internal static void Update()
        {
            if (lastFrame == Time.frameCount) return;
            lastFrame = Time.frameCount;
            tick++;
            InputDevice used = null;
            foreach (var d in devices.ToArray())
                if (d.Update(tick) && used == null) used = d;
            if (used != null && used != activeDevice) SetActive(used);
            foreach (var s in sets.ToArray()) s.Update(activeDevice);
        }
    }

    /// <summary>The component that runs InControl in a scene: it samples input every frame.</summary>
    public class InControlManager : MonoBehaviour
    {
        void Update() => InputManager.Update();
    }
}
