// Stand-in for UnityEngine: Input, KeyCode, Screen, QualitySettings, Cursor and the immediate-mode GUI.
// The devices report what the start or a test sets (Input.SetKey, SetAxis, ...): a key pressed before a frame is "down" in that frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Every key the stand-in keyboard has (the host presses them), with Unity's values.
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad5 = 261, Keypad7 = 263, KeypadEnter = 271,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, F5 = 286,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        RightCommand = 309, LeftCommand = 310,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public static class Input
    {
        // For each held key or button: the frame it went down; for released ones: the frame it went up.
        static readonly Dictionary<string, int> down = new Dictionary<string, int>(), up = new Dictionary<string, int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        static Input() { Engine.ResetHooks += () => { down.Clear(); up.Clear(); axes.Clear(); mousePosition = Vector3.zero; }; }

        public static Vector3 mousePosition { get; set; }

        // ---- the host's part: what the devices report ----
        /// <summary>Presses or releases a key (a mouse button is KeyCode.Mouse0..2).</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            Set("key:" + key, pressed);
            Event.last = new Event { type = pressed ? EventType.KeyDown : EventType.KeyUp, keyCode = key, isMouse = key >= KeyCode.Mouse0 };
        }
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        static void Set(string id, bool pressed)
        {
            int next = Time.frameCount + 1;
            if (pressed && !down.ContainsKey(id)) { down[id] = next; up.Remove(id); }
            else if (!pressed && down.Remove(id)) up[id] = next;
        }

        static bool Held(string id) => down.TryGetValue(id, out var f) && f <= Time.frameCount;
        static bool Down(string id) => down.TryGetValue(id, out var f) && f == Time.frameCount;
        static bool Up(string id) => up.TryGetValue(id, out var f) && f == Time.frameCount;

        public static bool GetKey(KeyCode key) => Held("key:" + key);
        public static bool GetKeyDown(KeyCode key) => Down("key:" + key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        /// <summary>
        /// A button name that was never set reads as not held here. Unity throws an
        /// ArgumentException for a button missing from the input settings.
        /// </summary>
        public static bool GetButton(string buttonName) => Held("button:" + buttonName);
        public static bool GetButtonUp(string buttonName) => Up("button:" + buttonName);
        /// <summary>
        /// An axis that was never set gives 0 here. Unity throws an ArgumentException for an axis
        /// missing from the input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;

        // Keys and mouse buttons only, as Unity counts them (not the virtual buttons).
        public static bool anyKey { get { foreach (var id in down.Keys) if (id.StartsWith("key:") && Held(id)) return true; return false; } }
        public static bool anyKeyDown { get { foreach (var id in down.Keys) if (id.StartsWith("key:") && Down(id)) return true; return false; } }
    }

    public enum EventType { KeyDown = 4, KeyUp = 5, Ignore = 11 }

    public class Event
    {
        internal static Event last = new Event { type = EventType.Ignore };
        /// <summary>The last input event the devices reported.</summary>
        public static Event current => last;
        public EventType type { get; set; }
        public KeyCode keyCode { get; set; }
        internal bool isMouse;
        public bool isKey => !isMouse && (type == EventType.KeyDown || type == EventType.KeyUp);
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    public static class Screen
    {
        static Resolution[] modes = { Mode(1280, 720), Mode(1600, 900), Mode(1920, 1080) };
        static Resolution Mode(int w, int h) => new Resolution { width = w, height = h, refreshRate = 60 };
        static Screen() { Engine.ResetHooks += () => { width = 1920; height = 1080; fullScreen = true; }; }

        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        /// <summary>The display's modes (the host may set others).</summary>
        public static Resolution[] resolutions { get { return (Resolution[])modes.Clone(); } set { modes = value; } }
        /// <summary>
        /// This stub always returns the last listed mode, while Unity reports the desktop's actual
        /// mode.
        /// </summary>
        public static Resolution currentResolution => modes[modes.Length - 1];

        /// <summary>
        /// Width, height and fullScreen change at once here, while Unity applies a resolution
        /// change only when the current frame ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; fullScreen = fullscreen; }
        /// <summary>
        /// This stub ignores the preferred refresh rate, unlike Unity, which asks the display for
        /// it.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen, int preferredRefreshRate) => SetResolution(w, h, fullscreen);
    }

    public static class QualitySettings
    {
        static int level = 5;
        /// <summary>The quality levels of the project settings (Unity's default list).</summary>
        public static string[] names { get; set; } = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        public static int vSyncCount { get; set; } = 1;
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = Mathf.Clamp(index, 0, names.Length - 1);
    }

    public enum CursorLockMode { None = 0, Locked = 1, Confined = 2 }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    public class GUIStyle
    {
        public string name { get; set; }
    }

    public class GUISkin
    {
        readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
        public GUIStyle GetStyle(string styleName)
        {
            if (!styles.TryGetValue(styleName, out var s)) styles[styleName] = s = new GUIStyle { name = styleName };
            return s;
        }
    }

    /// <summary>Immediate-mode GUI: nothing is drawn and no button is ever clicked.</summary>
    public static class GUI
    {
        public static GUISkin skin { get; set; } = new GUISkin();
        public static Color color { get; set; } = Color.white;
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static bool Button(Rect position, string text) => false;
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void Label(string text) { }
        public static void Box(string text) { }
        public static bool Button(string text) => false;
    }
}
