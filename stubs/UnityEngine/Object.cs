// Stand-in for the Unity engine (UnityEngine): objects, the GameObject/Transform tree and components.
// Not Unity; a plain engine that runs the game's scripts the way Unity does, driven by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    /// <summary>
    /// In this stub the attribute stores nothing and AddComponent never adds the named type, unlike
    /// Unity, which adds the required component automatically.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
    [AttributeUsage(AttributeTargets.Class)] public class DisallowMultipleComponent : Attribute { }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : (o == null && IsNull(this));
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj, float t = 0f) { if (!IsNull(obj)) Engine.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Here the flag goes on the root of whatever tree the target is in, unlike Unity,
            // which only honours DontDestroyOnLoad for root objects and warns otherwise.
            if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        public static Object Instantiate(Object original) => Engine.Clone(original, null);
        public static Object Instantiate(Object original, Transform parent) => Engine.Clone(original, parent);
        /// <summary>
        /// worldPositionStays is ignored in this stub; in Unity, false keeps the original's local
        /// position under the new parent.
        /// </summary>
        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) => Engine.Clone(original, parent);
        /// <summary>
        /// The rotation argument is ignored in this stub, unlike Unity, which applies it to the
        /// copy.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var o = Engine.Clone(original, null);
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) go.transform.position = position;
            return o;
        }
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Engine.Clone(original, parent);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static Object FindObjectOfType(Type type) => FindObjectsOfType<Object>().FirstOrDefault(type.IsInstanceOfType);
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (var go in Engine.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T tg) list.Add(tg);
                foreach (var c in go.components) if (c is T t && !c.destroyed) list.Add(t);
            }
            return list.ToArray();
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type t)
        {
            var so = (ScriptableObject)Activator.CreateInstance(t, true);
            so.name = t.Name;
            Engine.CallMessage(so, "Awake");
            Engine.CallMessage(so, "OnEnable");
            return so;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; internal set; }
        /// <summary>
        /// This stub re-encodes the text as UTF-8 on every read, while Unity returns the asset's
        /// raw file bytes.
        /// </summary>
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text ?? "");
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool dontDestroyOnLoad;
        internal bool isAsset;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool register)
        {
            this.name = name;
            var tr = new Transform();
            tr.gameObject = this;
            components.Add(tr);
            if (register) Engine.AddRoot(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => !destroyed && activeSelfValue && (transform.parent == null ? !isAsset : transform.parent.gameObject.activeInHierarchy);
        public Scene scene => new Scene(dontDestroyOnLoad ? "DontDestroyOnLoad" : SceneManagement.SceneManager.GetActiveScene().name);

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool wasActive = activeInHierarchy;
            activeSelfValue = value;
            bool nowActive = activeInHierarchy;
            if (!wasActive && nowActive) Engine.Activate(this);
            else if (wasActive && !nowActive) Engine.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            if (t == typeof(RectTransform))
            {
                // A UI object: the Transform becomes a RectTransform, keeping its place in the tree.
                if (components[0] is RectTransform rt) return rt;
                var old = transform;
                var ui = new RectTransform { gameObject = this, parentValue = old.parentValue, localPosition = old.localPosition, localScale = old.localScale, localRotation = old.localRotation };
                ui.children.AddRange(old.children);
                foreach (var child in old.children) child.parentValue = ui;
                if (old.parentValue != null) old.parentValue.children[old.parentValue.children.IndexOf(old)] = ui;
                components[0] = ui;
                return ui;
            }
            var c = (Component)Activator.CreateInstance(t, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type t) => components.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c));
        public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => transform.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => transform.GetComponentsInChildren<T>(includeInactive);

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool found = false;
            foreach (var c in components.ToArray())
            {
                if (c is MonoBehaviour mb && !c.destroyed)
                    found |= Engine.CallMessage(mb, methodName, value);
            }
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>An active object by name; "a/b" is a path below an object named a, "/a/b" below a root.</summary>
        public static GameObject Find(string name)
        {
            if (!name.Contains("/"))
            {
                foreach (var root in Engine.Roots())
                {
                    var hit = FindActive(root.transform, name);
                    if (hit != null) return hit.gameObject;
                }
                return null;
            }
            bool rooted = name.StartsWith("/");
            string path = name.TrimStart('/');
            int cut = path.IndexOf('/');
            string first = path.Substring(0, cut);
            foreach (var go in rooted ? Engine.Roots() : Engine.AllObjects())
            {
                if (go.name != first || !go.activeInHierarchy) continue;
                var t = go.transform.Find(path.Substring(cut + 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        static Transform FindActive(Transform t, string name)
        {
            if (!t.gameObject.activeInHierarchy) return null;
            if (t.name == name) return t;
            foreach (var c in t.children)
            {
                var hit = FindActive(c, name);
                if (hit != null) return hit;
            }
            return null;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public struct Scene
    {
        public string name { get; }
        public Scene(string name) { this.name = name; }
    }

    public class Component : Object
    {
        GameObject owner;
        public GameObject gameObject { get => owner; internal set => owner = value; }
        public Transform transform => gameObject.transform;
        public new string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type t) => gameObject.GetComponent(t);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => gameObject.SendMessage(methodName, value, options);
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get => parentValue; set => SetParent(value, true); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform root => parentValue == null ? this : parentValue.root;
        public Vector3 position
        {
            // World position here only combines parent positions and scales and ignores every
            // rotation, unlike Unity, so a rotated parent does not turn its children's offsets;
            // the setter inverts the same rotation-free formula.
            get => parentValue == null ? localPosition : parentValue.position + Vector3.Scale(parentValue.lossyScale, localPosition);
            set => localPosition = parentValue == null ? value : Vector3.Unscale(value - parentValue.position, parentValue.lossyScale);
        }
        public Vector3 lossyScale => parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale);
        /// <summary>
        /// These angles are the local rotation's, while Unity's eulerAngles is the world rotation.
        /// </summary>
        public Vector3 eulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentValue) return;
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 world = position;
            if (parentValue != null) parentValue.children.Remove(this);
            else Engine.RemoveRoot(gameObject);
            parentValue = p;
            if (p != null) p.children.Add(this);
            else Engine.AddRoot(gameObject);
            if (worldPositionStays) position = world;
            bool nowActive = gameObject.activeInHierarchy;
            if (!wasActive && nowActive) Engine.Activate(gameObject);
            else if (wasActive && !nowActive) Engine.Deactivate(gameObject);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        /// <summary>The object itself is always searched; its children only while active unless includeInactive.</summary>
        internal new T GetComponentInChildren<T>(bool includeInactive)
        {
            var own = gameObject.GetComponent<T>();
            if (own != null) return own;
            foreach (var c in children)
            {
                if (!includeInactive && !c.gameObject.activeInHierarchy) continue;
                var hit = c.GetComponentInChildren<T>(includeInactive);
                if (hit != null) return hit;
            }
            return default;
        }
        internal new T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            void Walk(Transform t)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) return;
                list.AddRange(t.gameObject.GetComponents<T>());
                foreach (var c in t.children) Walk(c);
            }
            Walk(this);
            return list.ToArray();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (gameObject != null && gameObject.activeInHierarchy && this is MonoBehaviour mb)
                {
                    if (value) Engine.Wake(mb); else Engine.CallMessage(mb, "OnDisable");
                }
            }
        }
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledCalled;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.FindMethod(GetType(), methodName);
            return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { null }));
        }
        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutine(routine);
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutine(this, routine);
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time);
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingOn;
        internal bool done;
    }
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
