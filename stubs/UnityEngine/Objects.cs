// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, coroutines): only the members that the project's scripts, its start
// and its tests use. No picture is drawn; Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object equals null, as in Unity.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool aDead = !a, bDead = !b;
            if (aDead || bDead) return aDead && bDead;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = Host.Clone(source, null, map);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Host.Wake();
            return (T)map[original];
        }

        public static T[] FindObjectsOfType<T>() where T : Object => Host.objects.Where(g => g.inScene && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) Host.destroyQueue.Add((obj, Time.exactTime + t)); }
        /// <summary>
        /// The flag is set on any object, root or child. Unity applies DontDestroyOnLoad only to
        /// root objects and warns for others.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { ((target as GameObject) ?? ((Component)target).gameObject).keepOnLoad = true; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeState = true, isPrefab, keepOnLoad;
        /// <summary>
        /// Any string is accepted as a tag in this stub. Unity throws when a tag is set that is not
        /// defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Host.objects.Add(this);
        }

        public bool activeSelf => activeState;
        public bool activeInHierarchy => activeState && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene => !destroyed && !transform.root.gameObject.isPrefab;

        public void SetActive(bool value)
        {
            if (activeState == value) return;
            activeState = value;
            if (value) Host.Wake();
            else foreach (Component c in GetComponentsInChildren<Component>(true)) c.enabledCalled = false;
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            foreach (RequireComponent need in typeof(T).GetCustomAttributes(typeof(RequireComponent), true))
                if (components.All(c => !need.type.IsInstanceOfType(c))) Attach((Component)Activator.CreateInstance(need.type));
            T added = (T)Attach(new T());
            Host.Wake();
            return added;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            if (includeInactive || activeInHierarchy) found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            return found.ToArray();
        }

        static IEnumerable<GameObject> Active => Host.objects.Where(g => g.inScene && g.activeInHierarchy);
        /// <summary>
        /// Matches the whole name only. Unity's GameObject.Find also accepts a path with "/" that
        /// walks the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Active.FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Active.FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Active.Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        internal bool awoken, started, enabledCalled;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);

        // Calls the method, private ones too, on every script of the object.
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour b in gameObject.components.OfType<MonoBehaviour>().ToList()) Host.Call(b, methodName);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled { get { return isEnabled; } set { isEnabled = value; if (value) Host.Wake(); else enabledCalled = false; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int readyFrame;
        internal double resumeAt;
        internal Func<bool> waitsFor;

        internal bool Ready => Host.frameCount >= readyFrame && Time.exactTime + 1e-6 >= resumeAt && (waitsFor == null || waitsFor());

        // Runs the routine up to its next yield and notes what it waits for.
        internal void Step()
        {
            bool more = false;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); }
            if (!more) { done = true; return; }
            readyFrame = Host.frameCount + 1;
            resumeAt = 0;
            waitsFor = null;
            object current = routine.Current;
            if (current is WaitForSeconds wait) resumeAt = Time.exactTime + wait.seconds;
            else if (current is Coroutine inner) waitsFor = () => inner.done;
            else if (current is AsyncOperation operation) waitsFor = () => operation.isDone;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public class Transform : Component
    {
        Vector3 local, scale = Vector3.one;
        Quaternion turn = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // The world pose stays, as Unity's parent setter keeps it.
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
                Vector3 ps = value == null ? Vector3.one : value.lossyScale;
                scale = new Vector3(Ratio(s.x, ps.x), Ratio(s.y, ps.y), Ratio(s.z, ps.z));
            }
        }

        static float Ratio(float a, float b) => b == 0f ? 0f : a / b;
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public Transform GetChild(int index) => children[index];

        public Vector3 localPosition { get { return local; } set { local = value; } }
        public Quaternion localRotation { get { return turn; } set { turn = value; } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }
        public Vector3 localEulerAngles { get { return turn.eulerAngles; } set { turn = Quaternion.Euler(value); } }
        public Vector3 lossyScale => parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale);

        public Vector3 position
        {
            get { return parentTransform == null ? local : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, local); }
            set
            {
                if (parentTransform == null) { local = value; return; }
                Vector3 v = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), s = parentTransform.lossyScale;
                local = new Vector3(Ratio(v.x, s.x), Ratio(v.y, s.y), Ratio(v.z, s.z));
            }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? turn : parentTransform.rotation * turn; }
            set { turn = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public void Rotate(Vector3 axis, float angle) { turn = turn * Quaternion.AngleAxis(angle, axis); }
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are discarded in this stub. Unity's RangeAttribute keeps them as public min
        /// and max fields for the Inspector slider, and neither one clamps the field's value in
        /// code.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }
}
