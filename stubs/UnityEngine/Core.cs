// Stand-in for Unity's core services (Debug, Time, Application, Screen, PlayerPrefs, Input, SystemInfo,
// JsonUtility and the inspector attributes): game time stepped by the player, PlayerPrefs in GAME_DATA.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Debug
    {
        public static event Action<string> Logged;
        static void Write(string kind, object message)
        {
            string line = kind + (message == null ? "Null" : message.ToString());
            lock (typeof(Debug)) Console.Out.WriteLine(line);
            Logged?.Invoke(line);
        }
        public static void Log(object message) { Write("", message); }
        /// <summary>
        /// The context argument is ignored here; Unity uses it to select that object when the
        /// console entry is clicked.
        /// </summary>
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogError(object message, Object context) { Write("Error: ", message); }
        /// <summary>
        /// Only the exception's type, message and first stack frame outside System and UnityEngine
        /// are written, on one line; Unity logs the whole stack trace.
        /// </summary>
        public static void LogException(Exception e)
        {
            string[] frames = (e.StackTrace ?? "").Split('\n');
            string at = frames.FirstOrDefault(f => !f.Trim().StartsWith("at System.") && !f.Trim().StartsWith("at UnityEngine.")) ?? frames[0];
            Write("Exception: ", e.GetType().Name + ": " + e.Message + " " + at.Trim());
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        /// <summary>
        /// Both follow the stepped clock here: realtimeSinceStartup is the sum of unscaled steps
        /// rather than wall-clock time, and timeSinceLevelLoad equals time and is not reset when a
        /// scene loads, unlike Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time; } }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
        internal static void Reset() { time = deltaTime = unscaledTime = unscaledDeltaTime = 0f; timeScale = 1f; frameCount = 0; }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor, LinuxPlayer }

    public static class Application
    {
        /// <summary>
        /// Fixed answers here, never the editor and always Android, where Unity reports the real
        /// player and platform.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static int targetFrameRate { get; set; } = -1;
        // Settings: GAME_VERSION (default 1.0) and GAME_NETWORK=carrier|none (default: local network).
        public static string version { get { return Environment.GetEnvironmentVariable("GAME_VERSION") ?? "1.0"; } }
        public static NetworkReachability internetReachability
        {
            get
            {
                switch (Environment.GetEnvironmentVariable("GAME_NETWORK"))
                {
                    case "carrier": return NetworkReachability.ReachableViaCarrierDataNetwork;
                    case "none": return NetworkReachability.NotReachable;
                    default: return NetworkReachability.ReachableViaLocalAreaNetwork;
                }
            }
        }
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "street-cricket-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static event Action Quitting;
        /// <summary>
        /// Nothing exits here: Quit only logs and raises Quitting, and OpenURL only logs the
        /// address instead of opening it as Unity does.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); Quitting?.Invoke(); }
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        /// <summary>
        /// A fixed 1280 by 720 here, whatever the display; Unity reports the real screen size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Stand-in"; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JToken> values;
        static string file;

        static Dictionary<string, JToken> Values
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (values == null || file != path)
                {
                    file = path;
                    values = File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(File.ReadAllText(path)) : new Dictionary<string, JToken>();
                }
                return values;
            }
        }
        /// <summary>
        /// Every set and delete rewrites the whole JSON file at once here, while Unity keeps
        /// changes in memory until Save or a normal quit.
        /// </summary>
        static void Set(string key, JToken value) { Values[key] = value; Save(); }
        public static void Save() { File.WriteAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"), JsonConvert.SerializeObject(Values)); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out JToken v) ? v.Value<int>() : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out JToken v) ? v.Value<float>() : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out JToken v) ? v.Value<string>() : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        internal static void Forget() { values = null; }
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Mouse0 = 323 }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];

        public static Vector3 mousePosition { get; set; }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButton(int button) { return mouseHeld[button]; }
        public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
        public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }
        public static int touchCount { get { return 0; } }

        // The start program feeds these.
        public static void PressKey(KeyCode key) { held.Add(key); down.Add(key); }
        public static void ReleaseKey(KeyCode key) { held.Remove(key); up.Add(key); }
        public static void MouseButton(int button, bool pressed)
        {
            if (pressed == mouseHeld[button]) return;
            mouseHeld[button] = pressed;
            if (pressed) mouseDown[button] = true; else mouseUp[button] = true;
        }
        internal static void EndFrame()
        {
            down.Clear(); up.Clear();
            Array.Clear(mouseDown, 0, 3); Array.Clear(mouseUp, 0, 3);
        }
    }

    public static class JsonUtility
    {
        // Unity's rules: public and [SerializeField] fields of [Serializable] types; no properties.
        sealed class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                // Any generic field type passes this filter, so a Dictionary field is written
                // here, while Unity's JsonUtility serializes only List<T> among generic types.
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                            && (f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string) || f.FieldType.IsSerializable || f.FieldType.IsArray || f.FieldType.IsGenericType))
                            members.Add(f);
                return members;
            }
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                p.ValueProvider = new NeverNull(p.ValueProvider, p.PropertyType);
                return p;
            }
        }
        // Unity writes no null: a null string as "", a null list or array as [], a null serializable class as a new one.
        sealed class NeverNull : IValueProvider
        {
            readonly IValueProvider field;
            readonly Type type;
            public NeverNull(IValueProvider field, Type type) { this.field = field; this.type = type; }
            public void SetValue(object target, object value) { field.SetValue(target, value); }
            public object GetValue(object target)
            {
                object value = field.GetValue(target);
                if (value != null) return value;
                if (type == typeof(string)) return "";
                if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
                if (type.IsGenericType) return type.GetGenericTypeDefinition() == typeof(List<>) ? Activator.CreateInstance(type) : null;
                return type.IsClass && !typeof(Object).IsAssignableFrom(type) ? Activator.CreateInstance(type, true) : null;
            }
        }
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnly(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };
        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            return obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }
        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            return JsonConvert.DeserializeObject(json, type, settings);
        }
        public static void FromJsonOverwrite(string json, object target) { JsonConvert.PopulateObject(json, target, settings); }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    /// <summary>
    /// These inspector attributes drop their arguments here; Unity's keep them as fields, such as
    /// RangeAttribute's min and max, for the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int min, int max) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } public int order { get; set; } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.Serialization
{
    /// <summary>
    /// The old name is dropped here; Unity's attribute keeps it as oldName.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly int handle;
        internal Scene(int handle) { this.handle = handle; }
        /// <summary>
        /// Every Scene value reports the current scene's name, is always loaded and has build index
        /// 0 here; in Unity each Scene reports its own.
        /// </summary>
        public string name { get { return EngineLoop.ActiveSceneName; } }
        public bool isLoaded { get { return true; } }
        public int buildIndex { get { return 0; } }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() { return new Scene(EngineLoop.CurrentSceneHandle); }
        public static void LoadScene(string sceneName) { EngineLoop.RequestScene(sceneName); }
        /// <summary>
        /// The mode is ignored here: an additive load replaces the scene like a single one, and
        /// sceneLoaded always reports Single.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) { EngineLoop.RequestScene(sceneName); }
        /// <summary>
        /// The returned operation is already done here, and the scene is built at the end of the
        /// current frame.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) { EngineLoop.RequestScene(sceneName); return new AsyncOperation(); }
        internal static void RaiseLoaded(string name) { sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single); }
    }
}
