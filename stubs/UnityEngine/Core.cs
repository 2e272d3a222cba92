// Stand-in for the Unity engine (UnityEngine): math types, Time, Debug, Application, PlayerPrefs,
// Resources, Screen and the audio/graphics components as plain state holders. Not Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        /// <summary>
        /// Compares exactly, unlike Unity, whose Vector2 equality allows a tiny difference as
        /// Vector3's does here.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override bool Equals(object o) => o is Vector2 v && v == this;
        public override int GetHashCode() => (x, y).GetHashCode();
        public override string ToString() => $"({x:F1}, {y:F1})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => Distance(a, b) < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        internal static Vector3 Unscale(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public override bool Equals(object o) => o is Vector3 v && v == this;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public struct Quaternion
    {
        Vector3 euler;
        public static Quaternion identity => new Quaternion();
        public static Quaternion Euler(Vector3 e) => new Quaternion { euler = e };
        public static Quaternion Euler(float x, float y, float z) => Euler(new Vector3(x, y, z));
        /// <summary>
        /// Gives the angles back as they were passed, unlike Unity, which converts through a
        /// rotation and returns angles in 0 to 360, so Euler(-90, 0, 0) reads back as 270 there but
        /// -90 here.
        /// </summary>
        public Vector3 eulerAngles => euler;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public static Color operator *(Color c, float d) => new Color(c.r * d, c.g * d, c.b * d, c.a * d);
        public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
        public static bool operator !=(Color x, Color y) => !(x == y);
        public override bool Equals(object o) => o is Color c && c == this;
        public override int GetHashCode() => (r, g, b, a).GetHashCode();
        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeScale = 1f;
        public static int frameCount { get; private set; }

        internal static void ResetClock() { deltaTime = unscaledDeltaTime = time = unscaledTime = 0; timeScale = 1f; frameCount = 0; }
        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            unscaledTime += dt;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        static void Write(string level, object message)
        {
            string line = "[" + level + "] " + message;
            Engine.Log.Add(line);
            if (Engine.EchoLog) Console.WriteLine(line);
        }
        public static void Log(object message) => Write("Log", message);
        public static void Log(object message, Object context) => Write("Log", message);
        public static void LogFormat(string format, params object[] args) => Write("Log", string.Format(format, args));
        public static void LogWarning(object message) => Write("Warning", message);
        public static void LogWarning(object message, Object context) => Write("Warning", message);
        public static void LogError(object message) => Write("Error", message);
        public static void LogError(object message, Object context) => Write("Error", message);
        public static void LogErrorFormat(string format, params object[] args) => Write("Error", string.Format(format, args));
        public static void LogException(Exception exception) => Write("Exception", exception);
    }

    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        public static RuntimePlatform platform;
        public static bool isEditor;
        public static string identifier;
        public static string version;
        public static string productName;
        public static SystemLanguage systemLanguage;
        public static NetworkReachability internetReachability;
        public static bool isPlaying => true;
        /// <summary>Every URL the game asked to open.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();
        static string dataPath;
        public static string persistentDataPath
        {
            get
            {
                // Each reset gives a new empty folder under the system temp path, unlike Unity,
                // whose path is fixed for the app on the device.
                if (dataPath == null) dataPath = Path.Combine(Path.GetTempPath(), "unity-stand-in", Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set => dataPath = value;
        }

        internal static void ResetSettings()
        {
            // Fixed values in this stub; Unity reads the platform, language and reachability from
            // the device.
            platform = RuntimePlatform.Android;
            isEditor = false;
            identifier = "com.norriria.escape";
            version = "1.0";
            productName = "Escape";
            systemLanguage = SystemLanguage.Japanese;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            OpenedURLs.Clear();
            dataPath = null;
        }
        static Application() => ResetSettings();

        /// <summary>
        /// Nothing is opened in this stub; the URL is only recorded and logged.
        /// </summary>
        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            Debug.Log("OpenURL: " + url);
        }
        public static void Quit() => Engine.Quit();
        public static void Quit(int exitCode) => Engine.Quit();
    }

    /// <summary>Typed key store, written to PlayerPrefs.json under persistentDataPath on Save and on quit.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> store;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, object> Store
        {
            get
            {
                if (store != null) return store;
                store = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                {
                    var raw = JsonConvert.DeserializeObject<Dictionary<string, KeyValuePair<string, string>>>(File.ReadAllText(FilePath));
                    foreach (var kv in raw)
                        store[kv.Key] = kv.Value.Key switch
                        {
                            "int" => int.Parse(kv.Value.Value),
                            "float" => float.Parse(kv.Value.Value, System.Globalization.CultureInfo.InvariantCulture),
                            _ => (object)kv.Value.Value,
                        };
                }
                return store;
            }
        }
        internal static void Unload() => store = null;

        public static void SetInt(string key, int value) => Store[key] = value;
        public static void SetFloat(string key, float value) => Store[key] = value;
        public static void SetString(string key, string value) => Store[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => Store.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Store.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Store.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Store.ContainsKey(key);
        public static void DeleteKey(string key) => Store.Remove(key);
        public static void DeleteAll() => Store.Clear();
        public static void Save()
        {
            var raw = Store.ToDictionary(kv => kv.Key, kv => new KeyValuePair<string, string>(
                kv.Value is int ? "int" : kv.Value is float ? "float" : "string",
                Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture)));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(raw));
        }
    }

    /// <summary>Prefabs the host registered by path; ScriptableObjects and TextAssets read from the game's Resources folder; no art.</summary>
    public static class Resources
    {
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            if (Engine.assets.TryGetValue(path, out var asset) && type.IsInstanceOfType(asset)) return asset;
            if (typeof(ScriptableObject).IsAssignableFrom(type) && type != typeof(ScriptableObject))
            {
                string file = Path.Combine(Root, path + ".json");
                if (!File.Exists(file)) return null;
                // Each call builds a new object from the JSON, unlike Unity, which hands back the
                // same loaded asset on repeated loads.
                var so = ScriptableObject.CreateInstance(type);
                JsonConvert.PopulateObject(File.ReadAllText(file), so);
                so.name = Path.GetFileName(path);
                return so;
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                foreach (var ext in new[] { ".txt", ".json", ".bytes" })
                {
                    string file = Path.Combine(Root, path + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                }
            }
            return null;
        }
        /// <summary>
        /// Only registered assets are searched, by plain text prefix, so a path of "UI" also
        /// matches "UIExtra/x"; Unity loads every asset in that Resources folder.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object =>
            Engine.assets.Where(kv => kv.Key.StartsWith(path) && kv.Value is T).Select(kv => (T)kv.Value).ToArray();
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class Screen
    {
        /// <summary>
        /// Fixed numbers in this stub; in Unity these report the device's screen.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier = "a1b2c3d4e5f60718";
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture2D : Texture
    {
        internal byte[] data = Array.Empty<byte>();
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        /// <summary>Keeps the bytes as the image and takes its size from a PNG header; other data gives Unity's 8x8 error image and false.</summary>
        public bool LoadImage(byte[] bytes)
        {
            data = bytes ?? Array.Empty<byte>();
            // JPEG data fails here too, unlike Unity, which decodes JPG as well as PNG.
            bool png = data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[12] == (byte)'I' && data[13] == (byte)'H';
            width = png ? data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19] : 8;
            height = png ? data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23] : 8;
            return png;
        }
        public byte[] EncodeToJPG(int quality = 75) => Encode("JPG");
        public byte[] EncodeToPNG() => Encode("PNG");
        /// <summary>
        /// Hands back the loaded bytes unchanged whatever format or quality is asked, or a short
        /// text label when none were loaded; Unity encodes the pixels.
        /// </summary>
        byte[] Encode(string kind) => data.Length > 0 ? data : System.Text.Encoding.ASCII.GetBytes(kind + " " + width + "x" + height);
        public void Apply() { }
    }

    public static class ScreenCapture
    {
        /// <summary>
        /// An empty texture of the screen size with no pixel data, unlike Unity, which captures the
        /// rendered frame.
        /// </summary>
        public static Texture2D CaptureScreenshotAsTexture() => new Texture2D(Screen.width, Screen.height);
    }

    public class Sprite : Object
    {
        public Texture2D texture;
    }

    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Camera : Behaviour { }

    public class Animator : Behaviour
    {
        /// <summary>Every parameter set and every trigger fired, in order.</summary>
        public readonly List<string> Calls = new List<string>();
        public readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();
        public float speed = 1;
        public void SetBool(string name, bool value) { Parameters[name] = value; Calls.Add(name + "=" + value); }
        public bool GetBool(string name) => Parameters.TryGetValue(name, out var v) && v is bool b && b;
        /// <summary>
        /// Only records the name; no state machine runs, unlike Unity, where a trigger can start a
        /// transition.
        /// </summary>
        public void SetTrigger(string name) => Calls.Add(name);
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        float startedAt = -1;
        /// <summary>
        /// Timed with the scaled Time.time, so timeScale changes how long a clip counts as playing;
        /// Unity's audio plays on regardless of timeScale.
        /// </summary>
        public bool isPlaying => startedAt >= 0 && clip != null && (loop || Time.time - startedAt < clip.length);
        public void Play() => startedAt = Time.time;
        public void Stop() => startedAt = -1;
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
        public static bool pause;
    }
}
