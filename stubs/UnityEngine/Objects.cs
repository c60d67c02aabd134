// Stand-in for the Unity engine (not rebuilt): objects, game objects, components and transforms,
// with Unity's rules for null after Destroy, messages and activation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        readonly int id = ++lastId;
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public int GetInstanceID() { return id; }
        /// <summary>
        /// Gives only the name, whereas Unity's ToString adds the type in parentheses after the
        /// name.
        /// </summary>
        public override string ToString() { return name; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return id; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }

        public static T Instantiate<T>(T original) where T : Object { return Engine.Clone(original, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Clone(original, t => { t.position = position; t.rotation = rotation; });
        }
        /// <summary>
        /// Destroys at once, running OnDisable and OnDestroy during the call, whereas Unity waits
        /// until the end of the current frame before it destroys the object.
        /// </summary>
        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        public static void Destroy(Object obj, float delay) { Engine.DestroyLater(obj, delay); }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.kept = true;
        }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Engine.LiveObjects().Where(go => go.activeInHierarchy)
                .SelectMany(go => type == typeof(GameObject) ? new Object[] { go } : go.components.Where(type.IsInstanceOfType).ToArray())
                .ToArray();
            var result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, asset, kept;
        readonly Transform tr;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components) : this(name, false, components) { }
        internal GameObject(string name, bool asset, params Type[] components)
        {
            this.name = name;
            this.asset = asset;
            tr = new Transform();
            Attach(tr);
            Engine.Register(this);
            foreach (var type in components) AddComponent(type);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.Awaken(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
        }

        public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver, false); }
        public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, false, options, false); }
        public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver, false); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, value, true, options, false); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, false, options, true); }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }
    }

    /// <summary>Position is the parent's position plus the local one; rotation and scale are not composed.</summary>
    public class Transform : Component
    {
        Transform parentTr;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        public Vector3 position
        {
            get { return (parentTr == null ? Vector3.zero : parentTr.position) + localPosition; }
            set { localPosition = value - (parentTr == null ? Vector3.zero : parentTr.position); }
        }
        public Transform parent { get { return parentTr; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var world = position;
            bool was = gameObject.activeInHierarchy;
            parentTr?.children.Remove(this);
            parentTr = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
            if (was != gameObject.activeInHierarchy) Engine.ActivationChanged(gameObject, !was);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken && go.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Func<bool> until;
        internal bool done;
        internal int lastFrame;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute { }
}
