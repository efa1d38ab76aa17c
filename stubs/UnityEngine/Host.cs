// Stand-in for the Unity player loop: the host's handle that the start and the tests drive. It
// runs the scripts' life cycle frame by frame (Awake, OnEnable, Start, FixedUpdate, Update,
// coroutines, LateUpdate, delayed Destroys, scene loads), feeds one frame's input and makes
// prefabs. The world is one static state: Reset starts it anew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Drives the scripts' life cycle one frame at a time. Frame wakes and starts new behaviours,
    /// then sends FixedUpdate, trigger checks, Update, coroutine steps and LateUpdate. After those
    /// it runs due Destroys, advances scene loads and clears input, so input given through Touch,
    /// Key, Axis or Button lasts one frame. All state is static, and Reset clears it.
    /// </summary>
    public static class Host
    {
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object target, double due)> destroyQueue = new List<(Object, double)>();
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int frameCount, building;
        internal static string pendingScene;

        /// <summary>Exceptions the scripts threw; Unity logs them and goes on, and so does this.</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        public static bool quitRequested { get; internal set; }

        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) Kill(g);
            coroutines.Clear();
            destroyQueue.Clear();
            loading.Clear();
            touching.Clear();
            errors.Clear();
            frameCount = building = 0;
            pendingScene = null;
            quitRequested = false;
            Time.exactTime = Time.levelStart = 0;
            Time.timeScale = 1f;
            Input.Clear();
            PlayerPrefs.DeleteAll();
            SceneManager.Reset();
            AudioListener.volume = 1f;
            AudioListener.pause = false;
            Gizmos.lines.Clear();
            Screen.width = 1920;
            Screen.height = 1080;
        }

        /// <summary>An object the scene does not hold: never found nor updated, only cloned.</summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            prefab.isPrefab = true;
            return prefab;
        }

        /// <summary>Builds objects as a scene load does: Awake runs once all of them stand.</summary>
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            Wake();
        }

        // Input for the next frame only.
        public static void Touch(Vector2 position, TouchPhase phase = TouchPhase.Ended) { Input.touchList = new[] { new Touch { position = position, phase = phase } }; }
        public static void Key(KeyCode key) { Input.keys.Add(key); }
        public static void Axis(string name, float value) { Input.axes[name] = value; }
        public static void Button(string name) { Input.buttons.Add(name); }

        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n && !quitRequested; i++) Frame();
        }

        public static void Frame(float seconds = FrameTime)
        {
            frameCount++;
            Time.Advance(seconds);
            Wake();
            foreach (MonoBehaviour b in Live().Where(b => !b.started).ToList())
            {
                if (!Alive(b)) continue;
                b.started = true;
                if (Call(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
            }
            // FixedUpdate runs exactly once per Frame, whatever seconds it advances, even for
            // Frame(0f). Unity runs it once per fixed timestep, which can be zero or several times
            // in a frame.
            Send("FixedUpdate");
            Triggers();
            Send("Update");
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && c.owner && c.owner.gameObject.activeInHierarchy && c.Ready) c.Step();
            coroutines.RemoveAll(c => c.done || !c.owner || !c.owner.gameObject.activeInHierarchy);
            Send("LateUpdate");
            foreach (var entry in destroyQueue.Where(e => e.due <= Time.exactTime + 1e-6).ToList())
            {
                destroyQueue.Remove(entry);
                Kill(entry.target);
            }
            foreach (AsyncOperation operation in loading.ToList())
            {
                operation.progress = Math.Min(0.9f, operation.progress + 0.3f);
                if (operation.progress < 0.9f) continue;
                loading.Remove(operation);
                // A finished load keeps progress at 0.9 here; in Unity, isDone comes with progress
                // 1.
                operation.isDone = true;
                pendingScene = operation.scene;
            }
            Input.Clear();
            if (pendingScene != null) Load(pendingScene);
        }

        /// <summary>Calls OnDrawGizmos as the editor does and returns the lines drawn.</summary>
        public static List<Gizmos.Line> DrawGizmos()
        {
            Gizmos.lines.Clear();
            foreach (MonoBehaviour b in Live().ToList()) Call(b, "OnDrawGizmos");
            return Gizmos.lines;
        }

        static void Load(string scene)
        {
            pendingScene = null;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) Kill(g);
            Time.levelStart = Time.exactTime;
            SceneManager.current = scene;
            Build(() => SceneManager.Loaded(scene));
        }

        static bool Alive(Behaviour b) => b && b.gameObject.inScene && b.gameObject.activeInHierarchy && b.enabled;
        static IEnumerable<MonoBehaviour> Live() => objects.Where(g => g.inScene && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awoken);

        static void Send(string method)
        {
            foreach (MonoBehaviour b in Live().Where(b => b.started).ToList())
                if (Alive(b)) Call(b, method);
        }

        // Awake for every active object not yet awake, then OnEnable, as Unity does on activation.
        internal static void Wake()
        {
            if (building > 0) return;
            foreach (GameObject g in objects.ToList())
            {
                if (!g.inScene) continue;
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (b.destroyed || !g.activeInHierarchy) continue;
                    if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
                    if (b.enabled && !b.enabledCalled && g.activeInHierarchy) { b.enabledCalled = true; Call(b, "OnEnable"); }
                }
            }
        }

        internal static object Call(MonoBehaviour b, string name, params object[] args)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(type, name)] = method;
            }
            try { return method?.Invoke(b, method.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        // A clone of the object, its children and its components' fields; references inside the
        // cloned tree point at the clone's own parts, as Unity's Instantiate makes them.
        internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.activeState = source.activeState;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (Transform child in source.transform.children.ToList()) Clone(child.gameObject, copy.transform, map);
            if (parent != null) return copy;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        object value = f.GetValue(pair.Key);
                        if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
                        f.SetValue(pair.Value, value);
                    }
            return copy;
        }

        static void Kill(Object target)
        {
            if (target is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            target.destroyed = true;
            if (!(target is GameObject g)) return;
            foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
            foreach (Component part in g.components) part.destroyed = true;
            g.transform.parent?.children.Remove(g.transform);
            objects.Remove(g);
        }

        // Two 2D boxes, one of them a trigger, that start to overlap send OnTriggerEnter2D once to each.
        static void Triggers()
        {
            var colliders = objects.Where(g => g.inScene && g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // No Rigidbody2D is checked here, whereas Unity sends trigger messages only
                    // when one of the two objects has one. Only OnTriggerEnter2D is sent here,
                    // never Stay or Exit.
                    if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter2D", b);
                    foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter2D", a);
                }
            touching = now;
        }
    }
}
