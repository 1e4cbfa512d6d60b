// Stand-in for Unity's static engine services (Unity engine): Time (advanced by the host's
// frame loop), Debug (prints), Application (records opened URLs), Input (keys a host presses),
// PlayerPrefs (kept in a file a host names) and Resources (prefabs a host registers).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get; private set; }
        public static int frameCount { get; private set; }
        /// <summary>
        /// Here this follows the frame's deltaTime. In Unity, fixedDeltaTime is its own setting,
        /// 0.02 seconds by default, independent of frame length.
        /// </summary>
        public static float fixedDeltaTime { get { return deltaTime; } }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            realtimeSinceStartup += dt;
            frameCount++;
        }

        internal static void LevelLoaded() { timeSinceLevelLoad = 0; }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = timeSinceLevelLoad = 0;
            frameCount = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor }

    public static class Application
    {
        /// <summary>Stand-in hook: the URLs the game asked to open, in order.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();

        public static string version = "1.0";
        /// <summary>
        /// This stub always answers Android. Unity reports the platform the player actually runs
        /// on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static void OpenURL(string url)
        {
            OpenedUrls.Add(url);
            Debug.Log("Opening URL: " + url);
        }

        /// <summary>
        /// This stub only logs. Unity closes the player, though it ignores Quit in the editor.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); }
    }

    public enum KeyCode { None, Space, A, D, S, W, LeftControl, LeftArrow, RightArrow, UpArrow, Escape }

    public static class Input
    {
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        private static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        /// <summary>Stand-in hook: the key goes down in the next frame.</summary>
        public static void PressKey(KeyCode key) { pressed.Add(key); }

        /// <summary>Stand-in hook: the key comes up in the next frame.</summary>
        public static void ReleaseKey(KeyCode key) { released.Add(key); }

        internal static void BeginFrame()
        {
            down = new HashSet<KeyCode>(pressed);
            up = new HashSet<KeyCode>(released);
            pressed.Clear();
            released.Clear();
        }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private static string file;

        /// <summary>Stand-in hook: loads the values kept in this file, and Save writes them back to it.</summary>
        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split(new[] { '\t' }, 3);
                if (parts.Length < 3) continue;
                values[parts[1]] = parts[0] == "i" ? (object)int.Parse(parts[2])
                    : parts[0] == "f" ? (object)float.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture)
                    : parts[2].Replace("\\n", "\n");
            }
        }

        /// <summary>
        /// Values reach the file only through Save, whereas Unity also writes PlayerPrefs to disk
        /// when the application quits.
        /// </summary>
        public static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file, values.Select(v => (v.Value is int ? "i" : v.Value is float ? "f" : "s") + "\t" + v.Key + "\t"
                + (v.Value is float ? ((float)v.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : v.Value.ToString().Replace("\n", "\\n"))));
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Host.LoadResource(path); }
        public static T Load<T>(string path) where T : Object { return Host.LoadResource(path) as T; }
    }
}
