// Stand-in for Unity's runtime services (Time, Application, Debug, Input, Resources, GUI, Gizmos)
// and attributes: plain headless versions of what the game's scripts call. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public static class Time
    {
        internal static double TimeValue;
        private static float _timeScale = 1f;

        public static float time => (float)TimeValue;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = Math.Max(0f, value); }
        }
    }

    public static class Application
    {
        private static string _persistentDataPath;

        /// <summary>The save folder; the host or a test may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get
            {
                // The path defaults to GAME_DATA_PATH or a folder under local application data,
                // and it is settable and created if missing on each read, unlike Unity's
                // read-only, platform-chosen path.
                if (_persistentDataPath == null)
                {
                    _persistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH")
                        ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "runner-game");
                }
                Directory.CreateDirectory(_persistentDataPath);
                return _persistentDataPath;
            }
            set { _persistentDataPath = value; }
        }

        public static bool isEditor => false;
        public static bool isPlaying => true;
    }

    public static class Debug
    {
        public static void Log(object message) => Write(message?.ToString());
        public static void LogError(object message) => Write("ERROR: " + message);

        /// <summary>As the engine does with a script's exception: logged, and the frame goes on.</summary>
        public static void LogException(Exception e) => Write("EXCEPTION: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);

        private static void Write(string line)
        {
            Host.Log.Add(line);
            if (Host.EchoLog) Console.WriteLine(line);
        }
    }

    public static class Input
    {
        internal static readonly HashSet<string> Held = new HashSet<string>();
        private static bool _tapped;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Only button 0 can report a press here, from Input.Tap until EndFrame; Unity also reports
        /// other mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && _tapped;
        /// <summary>
        /// An unknown button name gives false here, unlike Unity, which throws when the name is not
        /// set up in the input settings.
        /// </summary>
        public static bool GetButton(string buttonName) => Held.Contains(buttonName);

        internal static void Tap(Vector3 point)
        {
            mousePosition = point;
            _tapped = true;
        }

        internal static void EndFrame() => _tapped = false;

        internal static void Reset()
        {
            Held.Clear();
            _tapped = false;
        }
    }

    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) => rect.ScreenRect.Contains(screenPoint);
    }

    public static class GUI
    {
        public static string TextArea(Rect position, string text)
        {
            // Draws nothing and never changes the text here; it only records the text in
            // Host.GuiTexts.
            Host.GuiTexts.Add("TextArea: " + text);
            return text;
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class ScriptableObject : Object { }

    public static class Resources
    {
        /// <summary>Folder of the ScriptableObject assets (json) that ship with the game.</summary>
        public static string AssetsFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            // ScriptableObjects are read from json files under AssetsFolder and everything else
            // from the host's prefabs, not from Unity's built asset data.
            if (typeof(ScriptableObject).IsAssignableFrom(typeof(T)))
            {
                string file = Path.Combine(AssetsFolder, path + ".json");
                if (!File.Exists(file)) return null;
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                {
                    var asset = (T)Read(doc.RootElement, typeof(T));
                    asset.name = Path.GetFileName(path);
                    return asset;
                }
            }
            GameObject prefab = Host.GetPrefab(path);
            if (prefab == null) return null;
            return prefab is T t ? t : prefab.GetComponent<T>();
        }

        public static T[] LoadAll<T>(string folder) where T : Object
        {
            string prefix = folder.TrimEnd('/') + "/";
            return Host.PrefabBuilders.Keys.Where(k => k.StartsWith(prefix) && k.IndexOf('/', prefix.Length) < 0)
                .OrderBy(k => k, StringComparer.Ordinal).Select(Load<T>).Where(a => a != null).ToArray();
        }

        /// <summary>Public fields by name, enums by name; a string for an engine object is a blank one so named.</summary>
        private static object Read(JsonElement json, Type type)
        {
            if (json.ValueKind == JsonValueKind.Null) return null;
            if (type == typeof(string)) return json.GetString();
            if (type.IsEnum) return Enum.Parse(type, json.GetString());
            if (type == typeof(bool)) return json.GetBoolean();
            if (type.IsPrimitive || type == typeof(decimal)) return Convert.ChangeType(json.GetDouble(), type);
            if (typeof(Object).IsAssignableFrom(type) && json.ValueKind == JsonValueKind.String)
            {
                var blank = (Object)Activator.CreateInstance(type, true);
                blank.name = json.GetString();
                return blank;
            }
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                var items = json.EnumerateArray().Select(e => Read(e, element)).ToArray();
                Array array = Array.CreateInstance(element, items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(items[i], i);
                return array;
            }
            if (typeof(IList).IsAssignableFrom(type))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement e in json.EnumerateArray()) list.Add(Read(e, type.GetGenericArguments()[0]));
                return list;
            }
            object result = Activator.CreateInstance(type, true);
            foreach (JsonProperty property in json.EnumerateObject())
            {
                FieldInfo field = type.GetField(property.Name, BindingFlags.Instance | BindingFlags.Public);
                if (field != null) field.SetValue(result, Read(property.Value, field.FieldType));
            }
            return result;
        }
    }
}
