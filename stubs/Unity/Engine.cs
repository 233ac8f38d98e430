// Stand-in for Unity's engine services (UnityEngine), not the engine: time, input, screen,
// application, console, PlayerPrefs, JsonUtility, Resources and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale = 1;
        public const float fixedDeltaTime = 0.02f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public int tapCount { get; set; }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        internal static Touch[] touches = new Touch[0];
        internal static KeyCode[] keysDown = new KeyCode[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static int sleepTimeout;
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string loadedLevelName { get; internal set; }

        /// <summary>From the GAME_DATA_PATH setting, else a folder under the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".wizard-duel");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>The load happens at the end of the frame.</summary>
        public static void LoadLevel(string name) => Scene.levelToLoad = name;

        /// <summary>
        /// This only raises a flag for the host, whereas a Unity player closes the application.
        /// </summary>
        public static void Quit() => EngineHost.QuitRequested = true;
        /// <summary>
        /// This only records the address, whereas Unity hands it to the system browser.
        /// </summary>
        public static void OpenURL(string url) => EngineHost.OpenedUrls.Add(url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>A real store of ints, floats and strings: Save writes it to a file under
    /// persistentDataPath, and the first use reads that file back.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, JsonElement> values;
        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, JsonElement> Values => values ??= File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
            : new Dictionary<string, JsonElement>();

        public static void SetInt(string key, int value) => Values[key] = JsonSerializer.SerializeToElement(value);
        public static void SetFloat(string key, float value) => Values[key] = JsonSerializer.SerializeToElement(value);
        public static void SetString(string key, string value) => Values[key] = JsonSerializer.SerializeToElement(value);

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) =>
            Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
    }

    /// <summary>Public fields of [Serializable] types, handed on to System.Text.Json.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json writes public fields and public properties but no private
        /// [SerializeField] fields, whereas Unity's JsonUtility writes public and [SerializeField]
        /// fields and never properties.
        /// </summary>
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default;
            try { return JsonSerializer.Deserialize<T>(json, options); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            try
            {
                foreach (JsonProperty property in JsonDocument.Parse(json).RootElement.EnumerateObject())
                {
                    // Only public fields are set, unlike Unity, which also overwrites private
                    // [SerializeField] fields; names that match no field are skipped.
                    FieldInfo field = objectToOverwrite.GetType().GetField(property.Name, BindingFlags.Instance | BindingFlags.Public);
                    field?.SetValue(objectToOverwrite, property.Value.Deserialize(field.FieldType, options));
                }
            }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
        }
    }

    public static class Resources
    {
        public static Object Load(string path) => EngineHost.resources.TryGetValue(path, out Object asset) ? asset : null;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class MultilineAttribute : Attribute { }
}
