// Stand-in for the engine's global services (UnityEngine): time, screen, input, saved prefs,
// levels, logging, device facts, quality, audio pause, gizmos and web requests. The host sets what
// a device would (screen size, input); Application records what the scripts ask of the host. Own
// code, written from the scripts' calls.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Time, screen and input values are fields the host fills in, with the screen fixed at a
    /// writable 1280 by 800 rather than read-only device values as in Unity, and PlayerPrefs holds
    /// its values in a dictionary in memory only, so unlike Unity nothing is saved between runs.
    /// </summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
        internal static int frameCount;
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 800;
    }

    public enum KeyCode { Return, Escape, LeftArrow, RightArrow }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Touch(TouchPhase phase, Vector2 position) { this.phase = phase; this.position = position; }
    }

    // Set by the host's calls (Host.PressKey, MouseDown, MouseUp, SetTouches).
    public static class Input
    {
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static bool mouseHeld, mouseWentDown, mouseWentUp;
        public static Vector3 mousePosition { get; internal set; }
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        /// <summary>
        /// Only button 0 is tracked here; any other button always reads false, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseWentDown; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    // Levels are the host's: LoadLevel records what was asked (Host.levelAsked) and the host builds it.
    public static class Application
    {
        public static string loadedLevelName = "";
        public static int loadedLevel;

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Asked(name);
        }

        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            Asked(index.ToString());
        }

        static void Asked(string level)
        {
            Host.levelAsked = level;
            Debug.Log("LoadLevel " + level);
        }

        /// <summary>
        /// Only logs the address; unlike Unity, no browser is opened.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        /// <summary>
        /// Only sets Host.quitAsked and logs; unlike a built Unity player, nothing closes.
        /// </summary>
        public static void Quit()
        {
            Host.quitAsked = true;
            Debug.Log("Application.Quit");
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Write("Error: " + message); }

        static void Write(string line)
        {
            Host.log.Add(line);
            Console.WriteLine(line);
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel = "Stand-in device";
        public static string deviceName = Environment.MachineName;
    }

    public static class iPhoneSettings
    {
        public static string generation = "Unknown";
        public static string systemVersion = Environment.OSVersion.VersionString;
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    // Editor drawing: no renderer is rebuilt, so only the colour is kept.
    public static class Gizmos
    {
        public static Color color;
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // A real HTTP GET; a coroutine that yields it waits until it is done.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task request;
        public string text = "";
        public string error;

        public WWW(string url) { request = Get(url); }

        async Task Get(string url)
        {
            try
            {
                text = await client.GetStringAsync(url).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public bool isDone { get { return request.IsCompleted; } }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }
}
