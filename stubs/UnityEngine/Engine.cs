// Stand-in for the Unity engine (not rebuilt): the host's side. It keeps the world of objects, runs
// the scripts' lifecycle, coroutines and frames, loads the scenes the host registers, and feeds the
// input a person would give. example/ and tests/ call it; the game's scripts never do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Component> waking = new List<Component>();
        static readonly List<KeyValuePair<double, Object>> doomed = new List<KeyValuePair<double, Object>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        static int deferring;
        static string pendingScene;
        internal static HashSet<string> keysDown = new HashSet<string>(), clicks = new HashSet<string>();
        internal static double time;
        internal static float deltaTime;
        internal static int frameCount;
        internal static readonly Stopwatch frameClock = Stopwatch.StartNew();
        static bool inFrame;

        public static string DataPath = FindAssets();
        public static string PersistentDataPath = Path.Combine(Path.GetTempPath(), "dungeon-game");
        public static bool QuitRequested;
        public static string OpenedURL;
        public static string ActiveScene;
        /// <summary>Every error and exception logged since the last Reset.</summary>
        public static readonly List<string> Errors = new List<string>();

        static string FindAssets()
        {
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                if (Directory.Exists(Path.Combine(dir.FullName, "Assets"))) return Path.Combine(dir.FullName, "Assets");
            return Path.Combine(Directory.GetCurrentDirectory(), "Assets");
        }

        /// <summary>Forgets every object, coroutine, time, key and scene; stand-ins start anew.</summary>
        public static void Reset()
        {
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects.Clear(); coroutines.Clear(); waking.Clear(); doomed.Clear(); scenes.Clear();
            keysDown.Clear(); clicks.Clear(); Errors.Clear(); frameClock.Restart();
            time = 0; deltaTime = 0; frameCount = 0; deferring = 0; inFrame = false;
            pendingScene = null; ActiveScene = null; QuitRequested = false; OpenedURL = null;
            PlayerPrefs.Forget();
            Gizmos.Drawn.Clear();
            AudioListener.volume = 1f;
            Analytics.Analytics.Events.Clear();
            Application.ResetLog();
            Random.InitState(Environment.TickCount);
            foreach (var reset in ResetHooks) reset();
        }

        /// <summary>Stand-ins of other packages register here what Reset must forget.</summary>
        public static readonly List<Action> ResetHooks = new List<Action>();

        public static void AddScene(string name, Action build) { scenes[name] = build; }

        internal static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered"); return; }
            if (inFrame) { pendingScene = name; return; }
            foreach (var go in objects.Where(o => o.transform.parent == null && !o.kept && !o.asset).ToList()) Destroy(go);
            ActiveScene = name;
            Build(scenes[name]);
        }

        /// <summary>Runs a builder as a scene load does: Awake and OnEnable once everything is made and wired.</summary>
        public static void Build(Action build)
        {
            deferring++;
            try { build(); }
            finally { deferring--; Wake(); }
        }

        /// <summary>An asset: in no scene, with no lifecycle; Instantiate and pools make live copies.</summary>
        public static GameObject Prefab(string name, params Type[] components) { return new GameObject(name, true, components); }

        /// <summary>Gives every unset field holding a GameObject or an engine component a blank object, as a scene would.</summary>
        public static T Fill<T>(T component) where T : Component
        {
            for (var type = component.GetType(); type != null && type.Assembly != typeof(Engine).Assembly; type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.GetValue(component) != null) continue;
                    bool isGo = f.FieldType == typeof(GameObject);
                    bool isPart = typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly == typeof(Engine).Assembly
                        && f.FieldType != typeof(Transform) && !f.FieldType.IsAbstract;
                    if (!isGo && !isPart) continue;
                    var go = component.gameObject.asset ? Prefab(f.Name) : new GameObject(f.Name);
                    go.transform.SetParent(component.transform, false);
                    f.SetValue(component, isGo ? go : (object)go.AddComponent(f.FieldType));
                }
            return component;
        }

        /// <summary>What the editor does to show the scene: every script's OnDrawGizmos.</summary>
        public static void DrawGizmos()
        {
            foreach (var b in Behaviours().ToList()) Call(b, "OnDrawGizmos");
        }

        /// <summary>The first live object of that name, as a person would spot it on screen.</summary>
        public static GameObject Find(string name) { return LiveObjects().FirstOrDefault(o => o.name == name); }

        public static void PressKey(string key) { keysDown.Add(key); Frame(); }
        public static void ClickGUI(string label) { clicks.Add(label); Frame(); }

        public static void Run(float seconds, float dt = 1 / 30f)
        {
            for (double end = time + seconds - 1e-6; time < end && !QuitRequested;) Frame(dt);
        }

        /// <summary>One frame: Start, Update, coroutines, timed destroys, OnGUI, then a pending scene load.</summary>
        public static void Frame(float dt = 1 / 30f)
        {
            frameCount++;
            deltaTime = dt;
            time += dt;
            frameClock.Restart();
            inFrame = true;
            try
            {
                var live = Behaviours().ToList();
                foreach (var b in live)
                    if (Runs(b) && !b.started) { b.started = true; var r = Call(b, "Start"); if (r is IEnumerator e) StartCoroutine(b, e); }
                // Only Start, Update and OnGUI are called in a frame; unlike Unity, LateUpdate and
                // FixedUpdate are never called.
                foreach (var b in live) if (Runs(b) && b.started) Call(b, "Update");
                foreach (var c in coroutines.ToList())
                    if (!c.done && c.lastFrame != frameCount && (c.until == null || c.until())) Step(c);
                coroutines.RemoveAll(c => c.done);
                foreach (var d in doomed.Where(d => d.Key <= time + 1e-6).ToList()) { doomed.Remove(d); Destroy(d.Value); }
                // OnGUI runs once per frame here, whereas Unity calls it once for each GUI event,
                // so often several times in a frame.
                foreach (var b in live) if (Runs(b) && b.started) Call(b, "OnGUI");
            }
            finally
            {
                inFrame = false;
                keysDown.Clear();
                clicks.Clear();
            }
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadScene(s); }
        }

        static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.ToList().SelectMany(go => go.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList());
        }

        internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(o => !o.asset && !o.destroyed); }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Awaken(Component c)
        {
            if (c.gameObject.asset) return;
            waking.Add(c);
            if (deferring == 0) Wake();
        }

        static void Wake()
        {
            while (waking.Count > 0)
            {
                var batch = waking.ToList();
                waking.Clear();
                foreach (var c in batch)
                    if (!c.destroyed && !c.awoken && c.gameObject.activeInHierarchy)
                    {
                        c.awoken = true;
                        Call(c, "Awake");
                        if (!c.destroyed && c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Call(c, "OnEnable");
                    }
            }
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (go.asset) return;
            foreach (var o in Tree(go, true))
                foreach (var c in o.components.ToList())
                {
                    if (nowActive && !c.awoken) { waking.Add(c); continue; }
                    if (c.awoken && c is Behaviour b && b.enabled) Call(c, nowActive ? "OnEnable" : "OnDisable");
                    if (!nowActive && c is MonoBehaviour m) StopCoroutines(m);
                }
            if (deferring == 0) Wake();
        }

        /// <summary>The object and its descendants; with activeOnly, subtrees switched off by themselves are left out.</summary>
        static IEnumerable<GameObject> Tree(GameObject go, bool activeOnly)
        {
            yield return go;
            foreach (var child in go.transform.children.ToList())
                if (!activeOnly || child.gameObject.active)
                    foreach (var o in Tree(child.gameObject, activeOnly)) yield return o;
        }

        internal static void DestroyLater(Object obj, float delay) { doomed.Add(new KeyValuePair<double, Object>(time + delay, obj)); }

        internal static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (var o in Tree(go, false).Reverse().ToList())
                {
                    foreach (var c in o.components.ToList()) DestroyComponent(c, o.activeInHierarchy);
                    o.destroyed = true;
                    objects.Remove(o);
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Component c) DestroyComponent(c, c.gameObject.activeInHierarchy);
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c.destroyed) return;
            if (c.awoken && active && c is Behaviour b && b.enabled) Call(c, "OnDisable");
            if (c.awoken) Call(c, "OnDestroy");
            if (c is MonoBehaviour m) StopCoroutines(m);
            c.destroyed = true;
            // A Transform passed here is marked destroyed but stays in the list, so its GameObject
            // keeps a dead transform; Unity refuses to destroy a Transform and logs an error
            // instead.
            if (!(c is Transform)) c.gameObject.components.Remove(c);
        }

        // ---------------------------------------------------------------- messages

        static MethodInfo[] Methods(Type type, string name)
        {
            if (!methodCache.TryGetValue((type, name), out var found))
            {
                var list = new List<MethodInfo>();
                for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract));
                methodCache[(type, name)] = found = list.ToArray();
            }
            return found;
        }

        /// <summary>Calls a lifecycle method by name; an exception is logged as Unity logs it.</summary>
        internal static object Call(Component c, string name)
        {
            var m = Methods(c.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
            return m == null ? null : Invoke(c, m, null);
        }

        static object Invoke(Component c, MethodInfo m, object[] args)
        {
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options, bool broadcast)
        {
            bool received = false;
            foreach (var o in broadcast ? Tree(go, true).ToList() : new List<GameObject> { go })
            {
                if (!o.activeInHierarchy || o.destroyed) continue;
                foreach (var c in o.components.OfType<MonoBehaviour>().ToList())
                {
                    var methods = Methods(c.GetType(), name);
                    var m = methods.FirstOrDefault(x => x.GetParameters().Length == 1 && hasValue
                                && (value == null ? !x.GetParameters()[0].ParameterType.IsValueType : x.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                            ?? methods.FirstOrDefault(x => x.GetParameters().Length == 0);
                    if (m == null) continue;
                    received = true;
                    Invoke(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines.Where(c => c.owner == (object)owner)) c.done = true;
        }

        static void Step(Coroutine c)
        {
            c.lastFrame = frameCount;
            c.until = null;
            while (!c.done)
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.done = true; return; }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                switch (top.Current)
                {
                    case WaitForSeconds w: var until = time + w.seconds - 1e-6; c.until = () => time >= until; return;
                    case WWW www: c.until = () => www.isDone; return;
                    case Coroutine other: c.until = () => other.done; return;
                    case IEnumerator nested: c.stack.Push(nested); continue;
                    default: return;
                }
            }
        }

        // ---------------------------------------------------------------- Instantiate

        internal static T Clone<T>(T original, Action<Transform> place) where T : Object
        {
            var root = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<object, object>();
            deferring++;
            try
            {
                var copy = CopyTree(root, map);
                copy.name = root.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component src && !(src is Transform)) CopyFields(src, pair.Value, map);
                place?.Invoke(copy.transform);
            }
            finally { deferring--; Wake(); }
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name) { active = src.active };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
                map[c] = copy;
                Awaken(copy);
            }
            foreach (var child in src.transform.children) CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != null && !engineBases.Contains(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool engineOwn = t.Assembly == typeof(Engine).Assembly;
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(engineOwn || serialized) || !Serializable(f.FieldType)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && t.Assembly == typeof(Engine).Assembly) || (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t));
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _: return value;
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(CopyValue(item, map));
                    return copy;
            }
            if (value.GetType().IsValueType) return value;
            var clone = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, clone, map);
            return clone;
        }
    }
}
