// Stand-in for the Unity engine (not the real engine): time, input, screen, application, saved
// preferences, scene changes and physics ray tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime = 1f / 60f;
        public static float unscaledDeltaTime = 1f / 60f;
        public static float timeScale = 1f;
        public static int frameCount;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Touches are set by the host; nothing reads a real screen.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Application
    {
        internal static bool quitRequested;
        /// <summary>Whether Quit was asked; nothing closes.</summary>
        public static bool QuitRequested { get { return quitRequested; } }
        public static void Quit() { quitRequested = true; }
        /// <summary>The folder of saved data: UNITY_PERSISTENT_DATA_PATH when set, else a folder in the user's data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p))
                    p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "ZombieDefence");
                Directory.CreateDirectory(p);
                return p;
            }
        }
    }

    /// <summary>Preferences kept in prefs.json in persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

        static Dictionary<string, object> Data
        {
            get
            {
                string f = FilePath;
                if (loadedFrom != f)
                {
                    loadedFrom = f;
                    values.Clear();
                    if (File.Exists(f))
                    {
                        var raw = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(f));
                        foreach (var kv in raw)
                        {
                            var e = kv.Value;
                            string kind = e.GetProperty("t").GetString();
                            var v = e.GetProperty("v");
                            values[kv.Key] = kind == "i" ? (object)v.GetInt32() : kind == "f" ? (object)v.GetSingle() : v.GetString();
                        }
                    }
                }
                return values;
            }
        }

        static void Write()
        {
            var o = Data.ToDictionary(kv => kv.Key, kv => (object)new Dictionary<string, object> {
                { "t", kv.Value is int ? "i" : kv.Value is float ? "f" : "s" }, { "v", kv.Value } });
            File.WriteAllText(FilePath, JsonSerializer.Serialize(o));
        }

        public static void SetInt(string key, int value) { Data[key] = value; Write(); }
        public static void SetFloat(string key, float value) { Data[key] = value; Write(); }
        public static void SetString(string key, string value) { Data[key] = value; Write(); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int def) { return Data.TryGetValue(key, out var v) && v is int i ? i : def; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string def) { return Data.TryGetValue(key, out var v) && v is string s ? s : def; }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Data.Remove(key)) Write(); }
        public static void DeleteAll() { Data.Clear(); Write(); }
        public static void Save() { Write(); }
    }

    /// <summary>Ray tests only; nothing is simulated.</summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default(RaycastHit);
            var hits = RaycastAll(ray, maxDistance);
            if (hits.Length == 0) return false;
            hit = hits[0];
            return true;
        }
        /// <summary>Every enabled collider of an active object along the ray, nearest first.</summary>
        static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            var list = new List<RaycastHit>();
            foreach (var g in Host.SceneObjects())
            {
                if (!g.activeInHierarchy) continue;
                foreach (var c in g.GetComponents<Collider>())
                {
                    if (!c.enabled) continue;
                    float d;
                    if (c.Intersect(ray, out d) && d <= maxDistance)
                        list.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) });
                }
            }
            return list.OrderBy(h => h.distance).ToArray();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static string activeName = "";
        public static Scene GetActiveScene() { return new Scene { name = activeName }; }
        /// <summary>The change happens at the end of the frame; the host builds the new scene's objects.</summary>
        public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }
    }
}
