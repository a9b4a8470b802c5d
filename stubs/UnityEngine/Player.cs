// Stand-in for the Unity player's services: Debug (into Player.log), Application, PlayerPrefs (a
// file), JsonUtility, Resources (files copied beside the build), SceneManager (the host's scene
// builders), Input (set by the host), Screen, SystemInfo, Social and the script attributes.
// Not Unity: a plain replacement.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Debug
    {
        static StreamWriter log;

        static void Write(string line)
        {
            if (log == null)
            {
                log = new StreamWriter(Path.Combine(Application.persistentDataPath, "Player.log"), true);
                log.AutoFlush = true;
            }
            log.WriteLine(line);
        }

        internal static void Close()
        {
            log?.Dispose();
            log = null;
        }

        public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Write("Warning: " + message); }
        public static void LogError(object message) { Write("Error: " + message); }
        public static void LogException(Exception exception) { Write(exception.GetType().Name + ": " + exception); }
    }

    /// <summary>
    /// The numeric values of these enums and of KeyCode follow their order here and differ from
    /// Unity's, so casts to int or stored numbers do not match a Unity build.
    /// </summary>
    public enum SystemLanguage { English, Turkish, Unknown }

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>The folder named by GAME_DATA_PATH, else save/ in the working directory.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "save");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// These are fixed values, where Unity reports the version, identifier and platform of the
        /// running build.
        /// </summary>
        public static string version { get { return "1.0"; } }
        public static string identifier { get { return "com.wanderer.runner"; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        /// <summary>The machine's UI language.</summary>
        public static SystemLanguage systemLanguage
        {
            // Only Turkish or English comes back, and any other UI language gives English, while
            // Unity has a value for each language it knows.
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "tr" ? SystemLanguage.Turkish : SystemLanguage.English; }
        }

        /// <summary>
        /// Writes the link to the console and opens nothing, while Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL: " + url); }
    }

    public class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Store Data
        {
            get
            {
                if (store == null)
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                return store;
            }
        }

        static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true })); }

        internal static void Unload() { store = null; }

        public static int GetInt(string key) { return Data.ints.TryGetValue(key, out int v) ? v : 0; }
        public static float GetFloat(string key) { return Data.floats.TryGetValue(key, out float v) ? v : 0f; }
        public static string GetString(string key) { return Data.strings.TryGetValue(key, out string v) ? v : ""; }

        /// <summary>
        /// Each Set rewrites the file at once, while Unity writes on PlayerPrefs.Save or on quit.
        /// The three types keep separate tables, so one key can hold an int, a float and a string,
        /// where in Unity a Set replaces the key's value of any type.
        /// </summary>
        public static void SetInt(string key, int value) { Data.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Data.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Data.strings[key] = value; Save(); }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// System.Text.Json with IncludeFields writes public properties as well as public fields,
        /// while Unity's ToJson writes only serialized fields.
        /// </summary>
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

        public static object FromJson(string json, Type type)
        {
            object result = Activator.CreateInstance(type, true);
            FromJsonOverwrite(json, result);
            return result;
        }

        /// <summary>Fills the public fields named in the JSON and leaves the others as they are.</summary>
        public static void FromJsonOverwrite(string json, object target)
        {
            using JsonDocument document = JsonDocument.Parse(json);
            foreach (JsonProperty property in document.RootElement.EnumerateObject())
            {
                // GetField finds only public fields, so private fields marked SerializeField stay
                // unset, whereas Unity's FromJsonOverwrite would fill them.
                var field = target.GetType().GetField(property.Name);
                if (field != null) field.SetValue(target, property.Value.Deserialize(field.FieldType, options));
            }
        }
    }

    public class Sprite : Object { }

    public static class Resources
    {
        /// <summary>Finds Resources/&lt;path&gt;.* beside the build: a .json fills a ScriptableObject,
        /// another file gives a blank Sprite or GameObject placeholder; no file gives null.</summary>
        public static Object Load(string path, Type type)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(folder)) return null;
            string[] files = Directory.GetFiles(folder, Path.GetFileName(path) + ".*");
            if (files.Length == 0) return null;
            Object result;
            if (files[0].EndsWith(".json") && typeof(ScriptableObject).IsAssignableFrom(type))
            {
                result = ScriptableObject.CreateInstance(type);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(files[0]), result);
            }
            else if (type == typeof(GameObject)) result = Engine.CreateAsset(Path.GetFileName(path));
            else if (type == typeof(Sprite) || type == typeof(Object)) result = new Sprite();
            else return null;
            result.name = Path.GetFileName(path);
            return result;
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
    }

    public enum KeyCode { None, Space, UpArrow, DownArrow, RightArrow, LeftArrow, Alpha1, Alpha2, Alpha3, Alpha4, G }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public class Gyroscope
    {
        public bool enabled;
        public Vector3 gravity;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static readonly List<Touch> touchList = new List<Touch>();
        static Gyroscope gyroscope = new Gyroscope();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static Touch[] touches { get { return touchList.ToArray(); } }
        public static int touchCount { get { return touchList.Count; } }
        public static Gyroscope gyro { get { return gyroscope; } }

        /// <summary>Host: a key goes down this frame.</summary>
        public static void PressKey(KeyCode key)
        {
            down.Add(key);
            held.Add(key);
        }

        /// <summary>Host: a key comes up this frame.</summary>
        public static void ReleaseKey(KeyCode key)
        {
            held.Remove(key);
            up.Add(key);
        }

        /// <summary>Host: a touch seen this frame.</summary>
        public static void AddTouch(Vector2 position, TouchPhase phase)
        {
            touchList.Add(new Touch { position = position, phase = phase });
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            touchList.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            held.Clear();
            gyroscope = new Gyroscope();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size, where Unity reports the current window or screen size in pixels.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public static class SystemInfo
    {
        public static bool supportsGyroscope { get { return false; } }
    }

    public static class Social
    {
        public static void ShowLeaderboardUI() { Console.WriteLine("Social.ShowLeaderboardUI: the leaderboard is not available here"); }
    }

    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static int pending = -1;
        static Scene active = new Scene { name = "", buildIndex = -1 };

        /// <summary>Host: the builder that makes scene <paramref name="index"/> when it loads.</summary>
        public static void RegisterScene(int index, string name, Action build) { scenes[index] = (name, build); }

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(int sceneBuildIndex)
        {
            Debug.Log("LoadScene(" + sceneBuildIndex + ")");
            if (!scenes.ContainsKey(sceneBuildIndex))
            {
                Debug.LogError("Scene with build index: " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pending = sceneBuildIndex;
        }

        internal static void LoadPending()
        {
            if (pending < 0) return;
            int index = pending;
            pending = -1;
            Engine.DestroyScene();
            Time.LevelLoaded();
            active = new Scene { name = scenes[index].name, buildIndex = index };
            Engine.Build(scenes[index].build);
        }

        /// <summary>Host: loads a scene at once, as the player does with its first scene.</summary>
        public static void LoadFirst(int index)
        {
            pending = index;
            LoadPending();
        }

        internal static void ResetState()
        {
            pending = -1;
            active = new Scene { name = "", buildIndex = -1 };
        }
    }
}
