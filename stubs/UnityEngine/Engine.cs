// Stand-in for the Unity player loop. Not Unity: the host (examples/Host, tests) drives it frame by
// frame with a fixed step; it runs script lifecycle methods by name, coroutines, Invoke, input taps,
// end-of-frame Destroy and host-registered scenes and prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Seconds one Step advances the clock.</summary>
        public static float FrameTime = 1f / 60f;
        /// <summary>Every Debug line, with its level.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>Echo Debug lines to the console as they come.</summary>
        public static bool EchoLog;
        public static bool HasQuit { get; private set; }

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        static readonly System.Collections.Concurrent.ConcurrentQueue<Action> later = new System.Collections.Concurrent.ConcurrentQueue<Action>();
        static string pendingScene;
        internal static string activeScene = "";
        static int deferDepth;
        static readonly List<GameObject> deferred = new List<GameObject>();

        class Invocation { public MonoBehaviour mb; public string method; public float at; }

        /// <summary>Empties the world: objects, scenes, prefabs, time, log, PlayerPrefs and DOTween.</summary>
        public static void Reset()
        {
            foreach (var go in AllObjects()) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            roots.Clear(); pendingStart.Clear(); coroutines.Clear(); destroyQueue.Clear(); invokes.Clear();
            scenes.Clear(); assets.Clear(); deferred.Clear(); deferDepth = 0;
            pendingScene = null; activeScene = ""; HasQuit = false;
            Log.Clear();
            Time.ResetClock();
            Application.ResetSettings();
            PlayerPrefs.Unload();
            AudioListener.volume = 1f;
            // Reset gives the screen a fixed portrait size of 1080 by 1920 pixels, unlike Unity,
            // where Screen.width and Screen.height report the real display or window.
            Screen.width = 1080; Screen.height = 1920;
            DG.Tweening.DOTween.Clear();
            while (later.TryDequeue(out _)) { }
            Android.UnityBridge.Reset();
            GWADSDK.Reset();
            TalkingDataPlugin.Sent.Clear();
        }

        // ---------------------------------------------------------------- host API

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Registers a prefab for Resources.Load; the objects built inside run no script until instantiated.</summary>
        public static GameObject RegisterPrefab(string path, Func<GameObject> build)
        {
            GameObject go = null;
            deferDepth++;
            try { go = build(); }
            finally { deferDepth--; }
            RemoveRoot(go);
            deferred.Remove(go);
            go.isAsset = true;
            assets[path] = go;
            return go;
        }
        public static void RegisterAsset(string path, Object asset) => assets[path] = asset;

        /// <summary>Builds objects with their scripts asleep, then wakes them together, as a scene load does.</summary>
        public static void Build(Action build)
        {
            deferDepth++;
            try { build(); }
            finally { deferDepth--; }
            if (deferDepth == 0) WakeDeferred();
        }

        public static void LoadSceneNow(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
            ProcessSceneLoad();
        }

        public static void Step()
        {
            // Each Step advances the clock by the fixed FrameTime, however much real time has
            // passed, unlike Unity, whose frame delta follows the wall clock. With the default
            // step, 60 Steps always make exactly one second of game time.
            Time.Advance(FrameTime);
            foreach (var mb in pendingStart.ToArray())
            {
                if (mb.destroyed || !mb.isActiveAndEnabled || mb.started) continue;
                pendingStart.Remove(mb);
                mb.started = true;
                CallMessage(mb, "Start");
            }
            foreach (var mb in Behaviours().ToArray())
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) CallMessage(mb, "Update");
            RunInvokes();
            for (int n = later.Count; n > 0 && later.TryDequeue(out var action); n--) Guard(action);
            ResumeCoroutines(false);
            DG.Tweening.DOTween.Tick(Time.deltaTime);
            foreach (var mb in Behaviours().ToArray())
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) CallMessage(mb, "LateUpdate");
            // Coroutines waiting on WaitForEndOfFrame resume here, right after LateUpdate with no
            // rendering in between, unlike Unity, which resumes them after the frame has been
            // rendered.
            ResumeCoroutines(true);
            ProcessDestroys();
            ProcessSceneLoad();
        }

        public static void Run(int frames) { for (int i = 0; i < frames; i++) Step(); }
        public static void RunSeconds(float seconds)
        {
            float end = Time.unscaledTime + seconds - FrameTime / 2;
            while (Time.unscaledTime < end) Step();
        }
        /// <summary>Steps until the condition holds; false if it did not within maxFrames.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 3000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Step();
            }
            return condition();
        }

        /// <summary>A finger tap on the object: pointer down, up and click go to the handlers, as the EventSystem sends them.</summary>
        public static bool Tap(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            // The events go straight to the given object, or to its nearest ancestor with an
            // active handler, with no raycast. A tapped object that another one covers still gets
            // the events, unlike Unity's EventSystem, which sends them to whatever a raycast under
            // the pointer hits.
            var data = new PointerEventData(EventSystem.current) { pointerPress = go };
            bool any = Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            any |= Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            any |= Send<IPointerClickHandler>(go, h => h.OnPointerClick(data));
            return any;
        }
        public static bool Tap(Component c) => Tap(c.gameObject);
        /// <summary>A finger going down on the object and staying there.</summary>
        public static bool Press(GameObject go) => go.activeInHierarchy && Send<IPointerDownHandler>(go, h => h.OnPointerDown(new PointerEventData(EventSystem.current) { pointerPress = go }));
        public static bool Release(GameObject go) => go.activeInHierarchy && Send<IPointerUpHandler>(go, h => h.OnPointerUp(new PointerEventData(EventSystem.current) { pointerPress = go }));

        static bool Send<T>(GameObject go, Action<T> call) where T : class
        {
            for (var t = go.transform; t != null; t = t.parentValue)
            {
                var handlers = t.gameObject.components.OfType<T>()
                    .Where(h => h is Behaviour b ? b.isActiveAndEnabled : true).ToArray();
                if (handlers.Length == 0) continue;
                foreach (var h in handlers) Guard(() => call(h));
                return true;
            }
            return false;
        }

        /// <summary>Runs the action on the main thread in the next frame (from any thread).</summary>
        public static void Later(Action action) => later.Enqueue(action);

        /// <summary>What the Java side's UnitySendMessage does: the message reaches the named active object on a later frame.</summary>
        public static void UnitySendMessage(string objectName, string methodName, string message) => Later(() =>
        {
            var go = GameObject.Find(objectName);
            if (go == null) Debug.LogWarning("UnitySendMessage: object " + objectName + " not found");
            else go.SendMessage(methodName, message, SendMessageOptions.DontRequireReceiver);
        });

        public static void Pause(bool paused) => Broadcast("OnApplicationPause", paused);
        public static void Focus(bool focused) => Broadcast("OnApplicationFocus", focused);

        internal static void Quit()
        {
            if (HasQuit) return;
            Broadcast("OnApplicationQuit", null);
            PlayerPrefs.Save();
            HasQuit = true;
        }

        /// <summary>Every text on screen: active Text and TextMeshProUGUI components, by object name.</summary>
        public static IEnumerable<(string name, string text)> ScreenTexts()
        {
            foreach (var go in AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.components)
                {
                    if (c is UI.Text t && t.enabled && !string.IsNullOrEmpty(t.text)) yield return (go.name, t.text);
                    if (c is TMPro.TMP_Text m && m.enabled && !string.IsNullOrEmpty(m.text)) yield return (go.name, m.text);
                }
            }
        }

        // ---------------------------------------------------------------- world

        internal static void AddRoot(GameObject go)
        {
            if (!roots.Contains(go)) roots.Add(go);
            if (deferDepth > 0 && !deferred.Contains(go)) deferred.Add(go);
        }
        internal static void RemoveRoot(GameObject go) => roots.Remove(go);
        internal static IEnumerable<GameObject> Roots() => roots.ToArray();
        /// <summary>Every object in the world, inactive ones too.</summary>
        public static IEnumerable<GameObject> AllObjects()
        {
            var list = new List<GameObject>();
            void Walk(Transform t) { list.Add(t.gameObject); foreach (var c in t.children) Walk(c); }
            foreach (var r in roots.ToArray()) Walk(r.transform);
            return list;
        }
        static IEnumerable<MonoBehaviour> Behaviours() => AllObjects().SelectMany(g => g.components.OfType<MonoBehaviour>());

        static void WakeDeferred()
        {
            var list = deferred.ToArray();
            deferred.Clear();
            foreach (var go in list)
                if (!go.destroyed && go.transform.parentValue == null && go.activeInHierarchy) Activate(go);
        }

        internal static void Wake(Component c)
        {
            if (deferDepth > 0 || !(c is MonoBehaviour mb) || mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                CallMessage(mb, "Awake");
            }
            if (mb.destroyed || !mb.enabled || !mb.gameObject.activeInHierarchy || mb.enabledCalled) return;
            mb.enabledCalled = true;
            CallMessage(mb, "OnEnable");
            if (!mb.started && !pendingStart.Contains(mb)) pendingStart.Add(mb);
        }

        internal static void Activate(GameObject go)
        {
            if (deferDepth > 0) return;
            foreach (var c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                Wake(c);
            }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.OfType<MonoBehaviour>().ToArray()) Disable(c);
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfValue) Deactivate(child.gameObject);
        }

        static void Disable(MonoBehaviour mb)
        {
            StopAllCoroutines(mb);
            if (!mb.enabledCalled) return;
            mb.enabledCalled = false;
            CallMessage(mb, "OnDisable");
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            float at = delay > 0 ? Time.time + delay : float.NegativeInfinity;
            destroyQueue.Add((obj, at));
        }

        static void ProcessDestroys()
        {
            var due = destroyQueue.Where(d => d.at <= Time.time).ToList();
            destroyQueue.RemoveAll(d => d.at <= Time.time);
            foreach (var d in due) if (!d.obj.destroyed) DestroyNow(d.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToArray()) DestroyComponent(c);
                go.destroyed = true;
                if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
                else RemoveRoot(go);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Disable(mb);
                CancelInvoke(mb, null);
                if (mb.awoken) CallMessage(mb, "OnDestroy");
                pendingStart.Remove(mb);
            }
            DG.Tweening.DOTween.KillTarget(c);
            c.destroyed = true;
        }

        static void ProcessSceneLoad()
        {
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (var r in roots.ToArray())
                if (!r.dontDestroyOnLoad) DestroyNow(r);
            activeScene = name;
            Build(build);
        }

        internal static void RequestScene(string name) => pendingScene = name;

        // ---------------------------------------------------------------- messages

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsAbstract)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            methodCache[(type, name)] = m;
            return m;
        }

        /// <summary>Calls a script method by name as Unity's messages do; exceptions are logged. False if there is no such method.</summary>
        internal static bool CallMessage(object target, string name, object arg = null)
        {
            var m = FindMethod(target.GetType(), name);
            if (m == null) return false;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try
            {
                var result = m.Invoke(target, args);
                // Awake and OnEnable that return an IEnumerator are run as coroutines here, unlike
                // Unity, where of these three only Start can be a coroutine.
                if (result is IEnumerator e && target is MonoBehaviour mb && (name == "Start" || name == "OnEnable" || name == "Awake"))
                    StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
            return true;
        }

        static void Broadcast(string name, object arg)
        {
            foreach (var mb in Behaviours().ToArray())
                if (!mb.destroyed && mb.isActiveAndEnabled) CallMessage(mb, name, arg);
        }

        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception ex) { Debug.LogException(ex); }
        }

        // ---------------------------------------------------------------- invoke

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay) =>
            invokes.Add(new Invocation { mb = mb, method = method, at = Time.time + delay });
        internal static void CancelInvoke(MonoBehaviour mb, string method) =>
            invokes.RemoveAll(i => i.mb == (object)mb && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (var inv in invokes.Where(i => i.at <= Time.time).ToArray())
            {
                invokes.Remove(inv);
                if (!inv.mb.destroyed) CallMessage(inv.mb, inv.method);
            }
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        class Until { public float time; public int frame; }
        sealed class EndOfFrame { }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    Finish(co);
                    return;
                }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested: co.stack.Push(nested); continue;
                    case Coroutine other: co.waitingOn = other; return;
                    case WaitForSeconds w: co.waitingOn = new Until { time = Time.time + w.seconds, frame = Time.frameCount }; return;
                    case WaitForEndOfFrame _: co.waitingOn = new EndOfFrame(); return;
                    // Any other yielded value, null included, resumes on the next Step. No other
                    // yield instruction gets timing of its own, whereas in Unity a value such as
                    // WaitForFixedUpdate waits for a physics step.
                    default: co.waitingOn = new Until { time = float.NegativeInfinity, frame = Time.frameCount }; return;
                }
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done || co.owner.destroyed) { if (co.owner.destroyed) Finish(co); continue; }
                bool ready = co.waitingOn switch
                {
                    EndOfFrame _ => endOfFrame,
                    Until u => !endOfFrame && Time.frameCount > u.frame && Time.time >= u.time,
                    Coroutine other => !endOfFrame && other.done,
                    _ => false,
                };
                if (ready) { co.waitingOn = null; Advance(co); }
            }
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co != null) Finish(co);
        }
        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var co in coroutines.Where(c => c.owner == (object)owner && c.stack.Contains(routine)).ToArray()) Finish(co);
        }
        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines.Where(c => c.owner == (object)owner).ToArray()) Finish(co);
        }

        // ---------------------------------------------------------------- instantiate

        internal static Object Clone(Object original, Transform parent)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return CloneTree(go, parent);
            if (original is Component c)
            {
                var copy = CloneTree(c.gameObject, parent);
                int index = c.gameObject.components.IndexOf(c);
                return copy.components[index];
            }
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                CopyFields(so, copy, new Dictionary<object, object>(), true);
                copy.name = so.name + "(Clone)";
                return copy;
            }
            // Any other Object, such as a material or a texture, comes back as the same instance,
            // unlike Unity's Instantiate, which returns a new copy.
            return original;
        }

        static GameObject CloneTree(GameObject source, Transform parent)
        {
            var map = new Dictionary<object, object>();
            GameObject Make(GameObject src)
            {
                var dst = new GameObject(src.name, false) { tag = src.tag, layer = src.layer, activeSelfValue = src.activeSelfValue };
                map[src] = dst;
                map[src.transform] = dst.transform;
                for (int i = 1; i < src.components.Count; i++)
                {
                    var sc = src.components[i];
                    var dc = (Component)Activator.CreateInstance(sc.GetType(), true);
                    dc.gameObject = dst;
                    dst.components.Add(dc);
                    map[sc] = dc;
                }
                if (src.transform is RectTransform)
                {
                    var rt = new RectTransform { gameObject = dst };
                    dst.components[0] = rt;
                    map[src.transform] = rt;
                }
                foreach (var child in src.transform.children)
                {
                    var d = Make(child.gameObject);
                    d.transform.parentValue = dst.transform;
                    dst.transform.children.Add(d.transform);
                }
                return dst;
            }
            var root = Make(source);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component sc) CopyFields(sc, (Component)pair.Value, map, sc.GetType().Assembly == typeof(Engine).Assembly);
            root.name = source.name + "(Clone)";
            root.transform.parentValue = parent;
            if (parent != null) parent.children.Add(root.transform); else AddRoot(root);
            if (root.activeInHierarchy) Activate(root);
            return root;
        }

        static readonly HashSet<string> engineFields = new HashSet<string> { "owner", "destroyed", "name", "awoken", "started", "enabledCalled", "parentValue", "children" };

        static void CopyFields(object src, object dst, Dictionary<object, object> map, bool allFields)
        {
            for (var t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || engineFields.Contains(f.Name) && f.DeclaringType.Assembly == typeof(Engine).Assembly) continue;
                    bool engineType = f.DeclaringType.Assembly == typeof(Engine).Assembly;
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.GetValue(src) is Events.UnityEventBase evt && f.GetValue(dst) is Events.UnityEventBase copy)
                    {
                        foreach (var (target, method) in evt.persistent) copy.persistent.Add(((Object)Remap(target, map), method));
                        continue;
                    }
                    if (!Serializable(f.FieldType, engineType)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        static bool Serializable(Type t, bool engineType)
        {
            if (typeof(Delegate).IsAssignableFrom(t) || typeof(Events.UnityEventBase).IsAssignableFrom(t)) return false;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType(), engineType);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0], engineType);
            return engineType || (t.Attributes & TypeAttributes.Serializable) != 0;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            if (value is Array arr)
            {
                var copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Remap(arr.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // A field holding an instance of a plain [Serializable] class keeps the same
            // reference, so the clone shares that object with the original. In Unity,
            // serialization gives the clone its own copy.
            return value;
        }
    }
}
