// Stand-in for UnityEngine: Time (a fixed step per frame), Debug (to the console), Application, PlayerPrefs (a file).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;
        static float fixedAccumulated;
        internal static bool inFixedStep;

        /// <summary>The frame's time; inside FixedUpdate, the fixed step's time (as in Unity).</summary>
        public static float time => inFixedStep ? fixedTime : frameTime;
        static float frameTime;
        public static float deltaTime => inFixedStep ? fixedDeltaTime : scaledDelta;
        static float scaledDelta;
        public static float unscaledDeltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// This advances only by the step each frame is given, unlike Unity, where it is wall-clock
        /// time since startup.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeSinceLevelLoad => time - levelLoadTime;
        public static float fixedTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 1f / 60f;
        /// <summary>
        /// No smoothing is done here, unlike Unity, which averages recent frame times.
        /// </summary>
        public static float smoothDeltaTime => scaledDelta;
        public static int frameCount { get; private set; }
        static float levelLoadTime;

        public static float timeScale
        {
            get { return scale; }
            set
            {
                if (value < 0f || value > 100f) { Debug.LogError("Time.timeScale is out of range. The value must be between 0.0 and 100.0."); return; }
                scale = value;
            }
        }

        internal static void ResetClock()
        {
            scale = 1f; frameTime = 0f; scaledDelta = 0f; unscaledDeltaTime = 0f; unscaledTime = 0f;
            fixedTime = 0f; fixedAccumulated = 0f; frameCount = 0; levelLoadTime = 0f; inFixedStep = false;
            fixedDeltaTime = 1f / 60f;
        }

        internal static void BeginFrame(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            unscaledTime += step;
            scaledDelta = step * scale;
            frameTime += scaledDelta;
        }

        internal static bool NextFixedStep()
        {
            if (fixedTime + fixedDeltaTime > frameTime + 1e-6f) { inFixedStep = false; return false; }
            fixedTime += fixedDeltaTime;
            inFixedStep = true;
            return true;
        }

        internal static void LevelLoaded() { levelLoadTime = frameTime; }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        /// <summary>Where the log goes; the start prints it, a test may read it.</summary>
        public static Action<LogType, string> Sink = (type, text) =>
            Console.WriteLine(type == LogType.Log ? text : "[" + type + "] " + text);


        static void Write(LogType type, object message) => Sink?.Invoke(type, message?.ToString() ?? "Null");

        public static void Log(object message) => Write(LogType.Log, message);
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogError(object message, Object context) => Write(LogType.Error, message);
        public static void LogException(Exception exception) => Write(LogType.Exception, exception);
        public static void LogException(Exception exception, Object context) => Write(LogType.Exception, exception);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void Break() { }
        public static void ClearDeveloperConsole() { }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17, PS4 = 25, XboxOne = 27, Switch = 32
    }

    public static class Application
    {
        static string persistentPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");

        public static bool isPlaying => true;
        public static bool isEditor => false;
        /// <summary>
        /// This is fixed whatever the operating system, unlike Unity, which reports the platform
        /// the player actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
        public static string persistentDataPath { get { Directory.CreateDirectory(persistentPath); return persistentPath; } set { persistentPath = value; } }

        public static void Quit()
        {
            if (Engine.QuitRequested) return;
            Engine.QuitRequested = true;
            Engine.Broadcast("OnApplicationQuit", null);
        }

        /// <summary>
        /// This does nothing here, whereas Unity writes a screenshot image to the file.
        /// </summary>
        public static void CaptureScreenshot(string filename, int superSize) { }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        internal static void Reload() { values = null; }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (!File.Exists(FilePath)) return values;
                foreach (var line in File.ReadAllLines(FilePath))
                {
                    var p = line.Split(new[] { '\t' }, 2);
                    if (p.Length == 2) values[Unescape(p[0])] = Unescape(p[1]);
                }
                return values;
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(kv => Escape(kv.Key) + "\t" + Escape(kv.Value)));
        }

        /// <summary>
        /// Every change is written to the file at once here, unlike Unity, which writes PlayerPrefs
        /// to disk only on Save or when the application quits.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = value ?? ""; Save(); }
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
    }
}
