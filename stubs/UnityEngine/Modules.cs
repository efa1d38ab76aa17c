// Stand-in for the Unity engine's modules that the scripts call: rendering (with no picture),
// audio (with no sound), a plain top-down camera, box physics, input, time, PlayerPrefs kept in
// memory, Application, Screen, Debug and Gizmos. Only the members used are here.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Unity's Shader.Find returns null for a name it cannot find. This stub always returns a
        /// new Shader that carries the given name.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        /// <summary>
        /// The width and height are ignored here, while Unity allocates a texture of that size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Material : Object
    {
        internal Renderer owner;
        public Color color = Color.white;
        public Texture mainTexture;
        public Material(Shader shader) { name = shader.name; }
        public Material(Material source)
        {
            name = source.name + " (Instance)";
            color = source.color;
            mainTexture = source.mainTexture;
        }
    }

    public class Renderer : Component
    {
        Material current;
        public bool enabled = true;

        // Each renderer gets its own instance of the material the first time it is read.
        public Material material
        {
            get
            {
                if (current != null && current.owner != this) current = new Material(current) { owner = this };
                return current;
            }
            set { current = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
        public float characterSize = 1f;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        double endsAt = double.NegativeInfinity;
        public AudioClip clip;
        public float volume = 1f;
        public bool loop, ignoreListenerVolume;
        public bool isPlaying => loop && endsAt == double.PositiveInfinity || Time.exactTime < endsAt;
        public void Play() { endsAt = clip == null ? double.NegativeInfinity : loop ? double.PositiveInfinity : Time.exactTime + clip.length; }
        public void PlayOneShot(AudioClip shot) { if (shot != null) endsAt = Math.Max(endsAt, Time.exactTime + shot.length); }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
        public static bool pause;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform => collider == null ? null : collider.transform;
    }

    // The view is plain: orthographic, looking straight down; screen x,y are world x,z.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        float UnitsPerPixel => 2f * orthographicSize / Screen.height;

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Ray(new Vector3(eye.x + (position.x - Screen.width / 2f) * UnitsPerPixel, eye.y, eye.z + (position.y - Screen.height / 2f) * UnitsPerPixel), Vector3.down);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(Screen.width / 2f + (position.x - eye.x) / UnitsPerPixel, Screen.height / 2f + (position.z - eye.z) / UnitsPerPixel, eye.y - position.y);
        }
    }

    public class Collider : Behaviour { }
    public class BoxCollider : Collider { }

    public class CharacterController : Collider
    {
        /// <summary>
        /// The stub moves the transform by the full motion with no collision checks. Unity's
        /// CharacterController.Move stops at colliders and slides along them.
        /// </summary>
        public void Move(Vector3 motion) { transform.position += motion; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        // Boxes of the world scale on x and y, the plane of 2D physics.
        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position, sa = transform.lossyScale, sb = other.transform.lossyScale;
            return Math.Abs(a.x - b.x) * 2f <= Math.Abs(sa.x) + Math.Abs(sb.x) && Math.Abs(a.y - b.y) * 2f <= Math.Abs(sa.y) + Math.Abs(sb.y);
        }
    }

    public class BoxCollider2D : Collider2D { }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        // Of the colliders whose box (world position plus or minus half the world scale, on x and z)
        // holds the ray's point, the one standing highest is hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            float top = float.NegativeInfinity;
            foreach (GameObject g in Host.objects.Where(g => g.inScene && g.activeInHierarchy))
                foreach (Collider c in g.components.OfType<Collider>().Where(c => c.enabled))
                {
                    Vector3 p = c.transform.position, s = c.transform.lossyScale;
                    // Only the origin's x and z are tested, so the ray's direction and the
                    // origin's height play no part and a collider below or behind the origin can
                    // be hit. Unity casts from the origin along the direction.
                    if (Math.Abs(ray.origin.x - p.x) * 2f > Math.Abs(s.x) || Math.Abs(ray.origin.z - p.z) * 2f > Math.Abs(s.z) || p.y <= top) continue;
                    top = p.y;
                    hitInfo.collider = c;
                }
            return hitInfo.collider != null;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { Escape = 27, W = 119 }

    // Fed by the host one frame at a time. Touches also drive the mouse, as Unity's
    // simulateMouseWithTouches does on a phone.
    public static class Input
    {
        internal static Touch[] touchList = new Touch[0];
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly HashSet<string> buttons = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Touch[] touches => touchList;
        public static Vector3 mousePosition => touchList.Length > 0 ? touchList[0].position : Vector2.zero;
        public static bool GetMouseButtonDown(int button) => button == 0 && touchList.Any(t => t.phase == TouchPhase.Began);
        public static bool GetMouseButtonUp(int button) => button == 0 && touchList.Any(t => t.phase == TouchPhase.Ended);
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        /// <summary>
        /// GetKeyDown answers the same as GetKey here: true while the key is in the set. Unity's
        /// GetKeyDown is true only in the frame the key was pressed.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
        public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName);

        internal static void Clear()
        {
            touchList = new Touch[0];
            keys.Clear();
            buttons.Clear();
            axes.Clear();
        }
    }

    public static class Time
    {
        internal static double exactTime, levelStart;
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float time => (float)exactTime;
        public static float timeSinceLevelLoad => (float)(exactTime - levelStart);

        internal static void Advance(float seconds)
        {
            deltaTime = seconds * timeScale;
            exactTime += deltaTime;
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static T Get<T>(string key, T fallback = default(T)) => values.TryGetValue(key, out object v) && v is T t ? t : fallback;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key) => Get<float>(key);
        public static string GetString(string key) => Get<string>(key) ?? "";
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Application
    {
        public static string loadedLevelName => SceneManager.GetActiveScene().name;
        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
        /// <summary>
        /// Only writes the address to the console, while Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
        public static void Quit() { Host.quitRequested = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// These are plain fields set to 1920 by 1080 that any code can overwrite. Unity's
        /// Screen.width and Screen.height are read-only and report the actual display.
        /// </summary>
        public static int width = 1920, height = 1080, sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogException(Exception exception)
        {
            Host.errors.Add(exception);
            Console.WriteLine(exception);
        }
    }

    // Records the lines drawn.
    public static class Gizmos
    {
        public struct Line
        {
            public Vector3 from, to;
            public Color color;
        }

        internal static readonly List<Line> lines = new List<Line>();
        public static Color color = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { lines.Add(new Line { from = from, to = to, color = color }); }
    }
}
