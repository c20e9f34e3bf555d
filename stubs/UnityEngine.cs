// Stand-in for the game engine (namespace UnityEngine), which can't be had here: only the members
// the game's scripts call, with a plain scene of objects, a frame loop and coroutines so that the
// scripts run outside the engine. The host calls MonoBehaviour.RunFrame to run one frame.
// Settings, read from the environment: UNITY_WWW_HOSTS ("from=to" URL prefix pairs, separated by
// spaces) redirects WWW requests; UNITY_PERSISTENT_DATA_PATH is Application.persistentDataPath.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void DontDestroyOnLoad(Object target)
        {
            // The stand-in has one scene that is never unloaded, so every object already stays.
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (!components.Any(required.type.IsInstanceOfType))
                {
                    AddComponent(required.type);
                }
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                MonoBehaviour.all.Add(behaviour);
                behaviour.Call("Awake");
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// A method that no behaviour has is skipped silently; Unity's SendMessage by default logs
        /// a no-receiver error.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
            {
                behaviour.Call(methodName);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal static List<MonoBehaviour> all = new List<MonoBehaviour>();
        internal static List<IEnumerator> coroutines = new List<IEnumerator>();
        bool _started;

        internal void Call(string method)
        {
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                info.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }

        /// <summary>
        /// Runs the routine up to its first yield now; the frames resume it when what it yielded is done.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add(routine);
            }
        }

        /// <summary>
        /// The host's call: one frame of deltaTime seconds, Start for the behaviours that have not
        /// started, then Update for all, then the coroutines whose wait is over.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            // Start runs here whether or not the behaviour is enabled, and one added during this
            // loop gets Update below before its Start; Unity skips disabled behaviours and always
            // runs Start first.
            foreach (MonoBehaviour behaviour in all.ToArray().Where(b => !b._started))
            {
                behaviour._started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in all.ToArray())
            {
                behaviour.Call("Update");
            }
            // The list is copied after Start and Update, so a routine started in them that yields
            // null already resumes this frame; Unity resumes it next frame.
            foreach (IEnumerator routine in coroutines.ToArray())
            {
                // Only a YieldInstruction makes a routine wait; a yielded IEnumerator counts as no
                // wait, whereas Unity first runs such a nested routine to its end.
                YieldInstruction wait = routine.Current as YieldInstruction;
                if ((wait == null || !wait.keepWaiting) && !routine.MoveNext())
                {
                    coroutines.Remove(routine);
                }
            }
        }
    }

    public class Transform : Component
    {
        Transform _parent;
        List<Transform> _children = new List<Transform>();
        Vector3 _eulerAngles;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                _parent?._children.Remove(this);
                _parent = value;
                _parent?._children.Add(this);
            }
        }

        /// <summary>
        /// This matches direct children by name only; Unity's Find also takes a path such as a/b.
        /// </summary>
        public Transform Find(string name)
        {
            return _children.FirstOrDefault(child => child.gameObject.name == name);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = gameObject.components.OfType<T>().ToList();
            foreach (Transform child in _children)
            {
                found.AddRange(child.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }

        /// <summary>
        /// Each angle is kept in 0..360, as the engine reports it.
        /// </summary>
        public Vector3 eulerAngles
        {
            get { return _eulerAngles; }
            set { _eulerAngles = new Vector3(wrap(value.x), wrap(value.y), wrap(value.z)); }
        }

        static float wrap(float angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }

        public Quaternion rotation
        {
            set { eulerAngles = value.eulerAngles; }
        }

        /// <summary>
        /// The scripts turn about one axis at a time, where world and self space agree.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            eulerAngles = _eulerAngles + eulers;
        }
    }

    public enum Space { World }

    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 up = new Vector3(0, 1, 0);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>
    /// Kept as Euler angles: the scripts only make rotations about one principal axis.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            return new Quaternion { eulerAngles = axis * angle };
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class ColorUtility
    {
        /// <summary>
        /// Reads #RGB, #RRGGBB and #RRGGBBAA; on failure the colour is left at its default.
        /// </summary>
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            // Colour names such as red and the #RGBA form fail here, though Unity accepts both.
            color = default(Color);
            string hex = htmlString != null && htmlString.StartsWith("#") ? htmlString.Substring(1) : "";
            if (hex.Length == 3)
            {
                hex = string.Concat(hex.Select(c => new string(c, 2)));
            }
            if (hex.Length == 6)
            {
                hex += "FF";
            }
            uint value;
            if (hex.Length != 8 || !uint.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
            {
                return false;
            }
            color = new Color((value >> 24) / 255f, (value >> 16 & 255) / 255f, (value >> 8 & 255) / 255f, (value & 255) / 255f);
            return true;
        }
    }

    public static class Mathf
    {
        public static float Max(float a, float b) { return Math.Max(a, b); }
        /// <summary>
        /// Math.Clamp throws when min is greater than max; Unity's Mathf.Clamp returns a value
        /// instead.
        /// </summary>
        public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Random
    {
        static System.Random _random = new System.Random();

        /// <summary>
        /// The max is excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return _random.Next(min, max);
        }
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);

        /// <summary>
        /// Only _Color exists here; a real material's properties come from its shader.
        /// </summary>
        public bool HasProperty(string name)
        {
            return name == "_Color";
        }

        public void SetColor(string name, Color value)
        {
            if (HasProperty(name))
            {
                color = value;
            }
        }
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        /// <summary>
        /// isPlaying stays true from here on; in Unity a non-looping system stops when its duration
        /// ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Takes the size from a PNG's header; false for anything that is not a PNG.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || Encoding.ASCII.GetString(data, 1, 3) != "PNG")
            {
                return false;
            }
            width = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
            height = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture };
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Loads the PNGs in Resources/path beside the program as sprites, in name order.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            // A missing folder makes Directory.GetFiles throw, where Unity's LoadAll returns an
            // empty array.
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            return Directory.GetFiles(folder, "*.png").OrderBy(file => file, StringComparer.Ordinal).Select(file =>
            {
                Texture2D texture = new Texture2D(2, 2);
                texture.LoadImage(File.ReadAllBytes(file));
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                sprite.name = Path.GetFileNameWithoutExtension(file);
                return (T)(Object)sprite;
            }).ToArray();
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor,
        WebGLPlayer, TizenPlayer, PSP2, PS4, PSM, XboxOne, SamsungTVPlayer, WiiU, tvOS
    }

    public static class Application
    {
        public static event Action quitting;

        public static RuntimePlatform platform
        {
            get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
        }

        public static string identifier { get { return "com.example.memory_cards"; } }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), identifier);
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("open url: " + url);
        }

        /// <summary>
        /// This only raises quitting and returns, and the process keeps running, unlike Unity's
        /// Quit, which closes the player.
        /// </summary>
        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    public class YieldInstruction
    {
        internal virtual bool keepWaiting { get { return false; } }
    }

    public class WaitForSeconds : YieldInstruction
    {
        float _until;

        public WaitForSeconds(float seconds)
        {
            _until = Time.time + seconds;
        }

        internal override bool keepWaiting { get { return Time.time < _until; } }
    }

    /// <summary>
    /// A real HTTP GET; a coroutine that yields it resumes once it is done.
    /// </summary>
    public class WWW : YieldInstruction
    {
        static HttpClient _client = new HttpClient();
        Task _request;

        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
        internal override bool keepWaiting { get { return !_request.IsCompleted; } }

        public WWW(string url)
        {
            string hosts = Environment.GetEnvironmentVariable("UNITY_WWW_HOSTS") ?? "";
            foreach (string[] pair in hosts.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(pair => pair.Split('=', 2)))
            {
                if (url.StartsWith(pair[0]))
                {
                    url = pair[1] + url.Substring(pair[0].Length);
                    break;
                }
            }
            _request = get(url);
        }

        async Task get(string url)
        {
            try
            {
                HttpResponseMessage response = await _client.GetAsync(url);
                bytes = await response.Content.ReadAsByteArrayAsync();
                if (!response.IsSuccessStatusCode)
                {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Kept in a file under persistentDataPath, so a later run remembers.
    /// </summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Every Get reads the file and every Set rewrites it at once; Unity keeps prefs in memory
        /// and writes them on Save or at quit.
        /// </summary>
        static string file { get { return Path.Combine(Application.persistentDataPath, "player_prefs.json"); } }

        static Dictionary<string, string> load()
        {
            return File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return load().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> prefs = load();
            prefs[key] = value;
            File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return int.Parse(GetString(key, defaultValue.ToString()));
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;

        public RequireComponent(Type requiredComponent)
        {
            type = requiredComponent;
        }
    }
}
