// Stand-in for Unity's runtime services: Time, Application, PlayerPrefs (a file under persistentDataPath),
// SceneManager, Input, Screen, Camera and the Android bridge (a device with no other app installed). Not Unity.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        internal static float levelLoadTime;

        internal static void Advance(float frame)
        {
            unscaledDeltaTime = frame;
            unscaledTime += frame;
            deltaTime = frame * scale;
            time += deltaTime;
        }
        internal static void Reset() { time = deltaTime = unscaledTime = unscaledDeltaTime = levelLoadTime = 0; scale = 1f; fixedDeltaTime = 0.02f; }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>Environment variable naming the folder for prefs and saves.</summary>
        public const string DataPathVariable = "WARGROUPS_DATA";
        public static string version = "1.0";
        /// <summary>
        /// This is a plain field that the host may set, whereas in Unity it is read-only and
        /// reports the device's actual connection.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static Action<string> Output = Console.WriteLine;

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(DataPathVariable);
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "WarGroups");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// This only prints the address through Output, whereas Unity opens it in a browser or a
        /// matching app.
        /// </summary>
        public static void OpenURL(string url) { Output("[open url] " + url); }
        /// <summary>
        /// This only raises a flag for the host to read, and the loop keeps running until the host
        /// stops it, whereas Unity shuts the application down.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        static Dictionary<string, string> Prefs()
        {
            string file = FilePath;
            if (loadedFrom == file) return values;
            loadedFrom = file;
            values = new Dictionary<string, string>();
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                }
            return values;
        }

        static void Save()
        {
            File.WriteAllLines(FilePath, values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
        }

        // A value is kept with its type's letter, so that a key read as another type answers the default, as in the engine.
        static string Get(string key, char type)
        {
            string v;
            return Prefs().TryGetValue(key, out v) && v.Length > 0 && v[0] == type ? v.Substring(1) : null;
        }
        /// <summary>
        /// Each set rewrites the whole file at once, whereas Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit. This stub offers no public Save.
        /// </summary>
        static void Set(string key, char type, string v) { Prefs()[key] = type + v; Save(); }

        public static bool HasKey(string key) { return Prefs().ContainsKey(key); }
        public static void DeleteKey(string key) { if (Prefs().Remove(key)) Save(); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, 's', value ?? string.Empty); }

        internal static void Reload() { loadedFrom = null; }
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        /// <summary>Set by the host: the pointer, axes and touches of the player's input.</summary>
        public static Vector3 mousePosition;
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static readonly List<Touch> Touches = new List<Touch>();

        /// <summary>
        /// An axis that the host never set reads as 0 here, whereas Unity throws for an axis name
        /// that is not defined in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) { float v; return Axes.TryGetValue(axisName, out v) ? v : 0f; }
        public static int touchCount { get { return Touches.Count; } }
        public static Touch GetTouch(int index) { return Touches[index]; }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public class Camera : Behaviour
    {
        [SerializeField] internal float m_OrthographicSize = 5f;
        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go != null ? go.GetComponent<Camera>() : null;
            }
        }

        float UnitsPerPixel { get { return 2f * m_OrthographicSize / Screen.height; } }

        // An orthographic camera looking down on the ground: screen x is world x, screen y is world z, and a screen
        // point's z is its distance below the camera.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // The camera's rotation and projection mode are ignored here, and the mapping always
            // assumes a straight-down view, unlike Unity, which uses the full transform and
            // projection.
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y - p.z, c.z + (p.y - Screen.height / 2f) * UnitsPerPixel);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.z - c.z) / UnitsPerPixel + Screen.height / 2f, c.y - p.y);
        }
    }

    // The Android bridge: a device on which no other app is installed.
    public class AndroidJavaObject
    {
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();
        readonly List<AndroidJavaObject> items = new List<AndroidJavaObject>();

        public AndroidJavaObject(string className, params object[] args) { }

        public T Get<T>(string fieldName) { object v; return fields.TryGetValue(fieldName, out v) ? (T)v : default(T); }
        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(fieldName); }

        public T Call<T>(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "size": return (T)(object)items.Count;
                case "get": return (T)(object)items[(int)args[0]];
                case "getInstalledPackages": return (T)(object)new AndroidJavaObject("java.util.List");
                default: return (T)(object)new AndroidJavaObject(methodName);
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// An index or name with no registered scene throws ArgumentException at once, whereas
        /// Unity logs an error and goes on.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
    }
}
