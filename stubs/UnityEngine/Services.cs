// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement, UnityEngine.Analytics):
// saved values (in a file when the host names one), JSON, resources, the console, time, keys, the
// cursor, the application, scene loading and analytics events printed to the console. Not Unity's
// code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>The file the values are kept in, when the host names one; Save writes it and Load reads it.</summary>
        public static string FilePath;

        public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0f) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }

        public static void Save()
        {
            if (FilePath == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, values.Select(v => (v.Value is int ? "int" : "float") + "\t" + v.Key + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
        }

        /// <summary>For the host: reads the saved values back, as Unity does at startup.</summary>
        public static void Load()
        {
            if (FilePath == null || !File.Exists(FilePath)) return;
            foreach (var line in File.ReadAllLines(FilePath).Select(l => l.Split('\t')))
            {
                values[line[1]] = line[0] == "int" ? (object)int.Parse(line[2], CultureInfo.InvariantCulture) : float.Parse(line[2], CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>
    /// Uses System.Text.Json, which also fills public properties and skips private [SerializeField]
    /// fields. Unity's JsonUtility does the reverse.
    /// </summary>
    public static class JsonUtility
    {
        // Public fields, as Unity's serializer reads them.
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true }); }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        internal static readonly List<KeyValuePair<string, Object>> assets = new List<KeyValuePair<string, Object>>();

        // Registered assets; text files come from the Resources folder beside the build output.
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(TextAsset))
            {
                var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
                var found = Directory.Exists(Path.GetDirectoryName(file))
                    ? Directory.GetFiles(Path.GetDirectoryName(file), Path.GetFileName(file) + ".*").FirstOrDefault() : null;
                return found == null ? null : (T)(Object)new TextAsset(File.ReadAllText(found)) { name = Path.GetFileName(path) };
            }
            return assets.Where(a => a.Key == path).Select(a => As<T>(a.Value)).FirstOrDefault(a => a != null);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return assets.Where(a => a.Key.StartsWith(path + "/")).Select(a => As<T>(a.Value)).Where(a => a != null).ToArray();
        }

        private static T As<T>(Object asset) where T : Object
        {
            var go = asset as GameObject;
            return asset as T ?? (go != null ? go.GetComponent<T>() : null);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode { Space, Escape, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, C, P, Q, R, V }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
    }

    public enum CursorLockMode { None, Locked }

    // Prints its lock state and visibility when they are set.
    public static class Cursor
    {
        internal static CursorLockMode lockMode;
        internal static bool shown = true;

        public static CursorLockMode lockState { get { return lockMode; } set { lockMode = value; Console.WriteLine("[cursor] " + value); } }
        public static bool visible { get { return shown; } set { shown = value; Console.WriteLine("[cursor] " + (value ? "visible" : "hidden")); } }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// Settable here; in Unity this property is read-only and reports the device's actual
        /// connection.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Prints the link, whereas Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
    }

    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get { return Engine.SceneName(buildIndex); } }
    }

    // Loads happen at the start of the next frame, never inside the call.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestLoad(Engine.SceneIndex(sceneName), null); }
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(sceneBuildIndex, null); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(Engine.SceneIndex(sceneName)); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var operation = new AsyncOperation();
            Engine.RequestLoad(sceneBuildIndex, operation);
            return operation;
        }

        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.activeScene }; }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData = null)
        {
            var data = eventData == null ? "" : " {" + string.Join(", ", eventData.Select(p => p.Key + ": " + p.Value)) + "}";
            Console.WriteLine("[analytics] " + customEventName + data);
        }
    }
}
