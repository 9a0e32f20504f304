// Stand-in for the engine's platform services: Time, Input (fed by the host), Touch, KeyCode, Screen,
// Application (paths from settings), PlayerPrefs (kept in a file), Debug (printed to EngineHost.Out).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>1/60 s a frame scaled by timeScale; frames run as fast as they can.</summary>
    public static class Time
    {
        /// <summary>
        /// Frames advance by this fixed step rather than by measured time, so deltaTime is always
        /// this value times timeScale, unlike Unity, where it follows the real frame time.
        /// </summary>
        public const float FrameStep = 1f / 60f;
        internal static float m_time, m_unscaledTime, m_levelTime, m_delta;
        internal static int m_frameCount;
        static float m_timeScale = 1f;

        public static float deltaTime => m_delta;
        /// <summary>
        /// Always the fixed 1/60 s step, whatever the real elapsed time, unlike Unity, which
        /// measures it.
        /// </summary>
        public static float unscaledDeltaTime => FrameStep;
        public static float time => m_time;
        public static float unscaledTime => m_unscaledTime;
        public static float timeSinceLevelLoad => m_levelTime;
        public static int frameCount => m_frameCount;
        public static float timeScale { get => m_timeScale; set => m_timeScale = value < 0 ? 0 : value; }

        internal static void Reset() { m_time = m_unscaledTime = m_levelTime = m_delta = 0; m_frameCount = 0; m_timeScale = 1f; }
        internal static void Step()
        {
            m_frameCount++;
            m_delta = FrameStep * m_timeScale;
            m_time += m_delta;
            m_levelTime += m_delta;
            m_unscaledTime += FrameStep;
        }
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public enum TouchType { Direct = 0, Indirect = 1, Stylus = 2 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
        public float radius { get; set; }
        public TouchType type { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
        Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127,
        Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265,
        KeypadEnter = 271,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
    }

    /// <summary>Input as the host feeds it: the pointer is the mouse (button 0); there are no touches.</summary>
    public static class Input
    {
        internal static Vector2 m_mouse;
        internal static bool m_held, m_down, m_up;
        internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition => new Vector3(m_mouse.x, m_mouse.y, 0);
        /// <summary>
        /// Only button 0 is ever reported; buttons 1 and 2 always read false here, unlike Unity,
        /// which reports every mouse button.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && m_held;
        public static bool GetMouseButtonDown(int button) => button == 0 && m_down;
        public static bool GetMouseButtonUp(int button) => button == 0 && m_up;
        public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static int touchCount => 0;
        public static bool touchSupported => false;
        public static bool multiTouchEnabled { get; set; }
        public static Touch[] touches => new Touch[0];
        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");

        internal static void Reset()
        {
            m_mouse = Vector2.zero; m_held = m_down = m_up = false;
            keysHeld.Clear(); keysDown.Clear(); keysUp.Clear();
        }
        /// <summary>Clears the one-frame flags after a frame.</summary>
        internal static void EndFrame() { if (m_up) { EngineHost.pointerOverUI = false; } m_down = m_up = false; keysDown.Clear(); keysUp.Clear(); }
    }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    /// <summary>The portrait screen: 640 x 1136.</summary>
    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 640 x 1136, unlike Unity, which reports the real display or window
        /// resolution.
        /// </summary>
        public const int Width = 640, Height = 1136;
        public static int width => Width;
        public static int height => Height;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17,
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        static string Setting(string name, string fallback)
        {
            var v = Environment.GetEnvironmentVariable(name);
            // The folder comes from an environment variable or the home folder and is created on
            // each read, unlike Unity, which uses a fixed per-platform location.
            if (string.IsNullOrEmpty(v)) v = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".zenmevo", fallback);
            Directory.CreateDirectory(v);
            return v;
        }
        /// <summary>ZENMEVO_DATA, default ~/.zenmevo/data.</summary>
        public static string persistentDataPath => Setting("ZENMEVO_DATA", "data");
        /// <summary>ZENMEVO_CACHE, default ~/.zenmevo/cache.</summary>
        public static string temporaryCachePath => Setting("ZENMEVO_CACHE", "cache");
        /// <summary>
        /// These values are fixed: the platform is always LinuxPlayer and the network always reads
        /// unreachable, unlike Unity, which reports the real ones.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string version => "1.0.0";
        public static NetworkReachability internetReachability => NetworkReachability.NotReachable;
        /// <summary>
        /// The URL is only printed, never opened, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) { EngineHost.Out.WriteLine("OpenURL: " + url); }
        public static event Action<string, string, LogType> logMessageReceived;
        internal static void RaiseLog(string message, string stack, LogType type) => logMessageReceived?.Invoke(message, stack, type);
    }

    /// <summary>Kept in the file PlayerPrefs.txt under persistentDataPath (one "key\ttype\tvalue" a line).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                var path = FilePath;
                if (values != null && loadedFrom == path) return values;
                values = new Dictionary<string, object>();
                loadedFrom = path;
                if (File.Exists(path))
                {
                    foreach (var line in File.ReadAllLines(path, Encoding.UTF8))
                    {
                        var p = line.Split('\t');
                        if (p.Length < 3) continue;
                        var key = Unescape(p[0]); var val = Unescape(p[2]);
                        if (p[1] == "i") values[key] = int.Parse(val, CultureInfo.InvariantCulture);
                        else if (p[1] == "f") values[key] = float.Parse(val, CultureInfo.InvariantCulture);
                        else values[key] = val;
                    }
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
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        internal static void Forget() { values = null; loadedFrom = null; }

        /// <summary>
        /// The whole file is rewritten on every set, unlike Unity, which writes on Save or on quit.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Values[key] = value; Save(); }
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Values)
            {
                string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(Escape(kv.Key)).Append('\t').Append(t).Append('\t').Append(Escape(v)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
        }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    /// <summary>Prints to EngineHost.Out.</summary>
    public static class Debug
    {
        public static void Log(object message) => Write(LogType.Log, "", message);
        public static void LogWarning(object message) => Write(LogType.Warning, "warning: ", message);
        public static void LogError(object message) => Write(LogType.Error, "error: ", message);
        public static void LogException(Exception exception) => Engine.Report(exception);

        static void Write(LogType type, string prefix, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            EngineHost.Out.WriteLine(prefix + text);
            // An empty stack trace goes to logMessageReceived, unlike Unity, which passes the call
            // stack.
            Application.RaiseLog(text, "", type);
        }
    }
}
