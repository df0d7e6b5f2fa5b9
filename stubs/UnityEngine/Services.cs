// Stand-in for Unity's static services (Time, Input, Screen, Application, Debug, PlayerPrefs,
// Resources, LayerMask, Social): the members the scripts call, fed by Host.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        A,
        Escape,
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        IPhonePlayer,
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        internal static bool mouseDown;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Any button but 0 always answers false, unlike Unity, which reports the right and middle
        /// buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720 screen, where Unity reports the real window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Application
    {
        public static RuntimePlatform platform => Host.platform;

        /// <summary>
        /// Only reports "quit" and the program keeps running, where a Unity player closes.
        /// </summary>
        public static void Quit() => Host.report("quit");

        public static void OpenURL(string url) => Host.report("open URL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Log(message?.ToString());

        /// <summary>
        /// Logs a line instead of drawing the ray in the scene view as Unity does.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) =>
            Host.Log("ray from " + start + " along " + dir);
    }

    /// <summary>Integer preferences, kept in the file that Load names (none: memory only).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        public static void Load(string path)
        {
            file = path;
            values.Clear();
            if (path != null && File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] kv = line.Split('=');
                    values[kv[0]] = int.Parse(kv[1]);
                }
        }

        static void Save()
        {
            if (file == null)
                return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> kv in values)
                lines.Add(kv.Key + "=" + kv.Value);
            File.WriteAllLines(file, lines);
        }

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;

        /// <summary>
        /// Writes the file on every change, where Unity saves only on PlayerPrefs.Save or at quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }
    }

    public static class Resources
    {
        public static Object Load(string path) => Host.resources.TryGetValue(path, out Object o) ? o : null;

        public static Object Load(string path, Type type)
        {
            Object o = Load(path);
            return type.IsInstanceOfType(o) ? o : null;
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator LayerMask(int mask) => new LayerMask { value = mask };

        static Dictionary<string, int> builtIn = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
        };

        public static int NameToLayer(string layerName) =>
            builtIn.TryGetValue(layerName, out int l) || Host.layers.TryGetValue(layerName, out l) ? l : -1;
    }

    /// <summary>No Play Games account here: every request answers false.</summary>
    public static class Social
    {
        public class LocalUser
        {
            public void Authenticate(Action<bool> callback) => callback(false);
        }

        public static LocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback) => callback(false);
    }
}
