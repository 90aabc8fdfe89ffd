// Stand-in for Unity's engine: the device (folders, platform, screen, input, log), PlayerPrefs,
// JsonUtility and WWW. The host sets the folders, the platform and the input state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Application
    {
        /// <summary>
        /// Settable here, while Unity's persistentDataPath is read-only; PlayerPrefs rereads its
        /// file whenever the path it builds from this value changes.
        /// </summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "UnityPersistentData");
        public static string streamingAssetsPath { get; set; }
        public static RuntimePlatform platform { get; set; }

        public static void Quit()
        {
            Environment.Exit(0);
        }
    }

    public static class Screen
    {
        public static bool fullScreen { get; set; }
    }

    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly bool[] mouseButtons = new bool[3];

        /// <summary>
        /// Stays true as long as the host keeps the key in keysDown, unlike Unity, where GetKeyDown
        /// is true only in the frame the key goes down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButton(int button) => mouseButtons[button];
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Kept in a file in persistentDataPath, written on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static string file;

        static Store Prefs
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (path != file)
                {
                    file = path;
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
                }
                return store;
            }
        }

        static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(file, JsonSerializer.Serialize(store));
        }

        public static int GetInt(string key, int defaultValue = 0) => Prefs.ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.strings.TryGetValue(key, out string value) ? value : defaultValue;
        public static bool HasKey(string key) => Prefs.ints.ContainsKey(key) || Prefs.strings.ContainsKey(key);

        public static void SetInt(string key, int value)
        {
            Prefs.strings.Remove(key);
            store.ints[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Prefs.ints.Remove(key);
            store.strings[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            Prefs.ints.Remove(key);
            Prefs.strings.Remove(key);
            Save();
        }
    }

    /// <summary>
    /// Public fields to and from JSON through System.Text.Json; bad JSON throws ArgumentException.
    /// </summary>
    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json also writes and reads public properties, unlike Unity's JsonUtility,
        /// which takes only serializable fields.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException(e.Message, e);
            }
        }
    }

    /// <summary>
    /// Reads a local path or file:// URL; it is done at once.
    /// </summary>
    public class WWW : IDisposable
    {
        public byte[] bytes { get; }
        public bool isDone => true;

        public WWW(string url)
        {
            try
            {
                bytes = File.ReadAllBytes(url.StartsWith("file://") ? new Uri(url).LocalPath : url);
            }
            catch (IOException e)
            {
                bytes = new byte[0];
                Debug.Log(e.Message);
            }
        }

        public void Dispose()
        {
        }
    }
}
