// Stand-in for Unity's UnityEngine.Object, GameObject, Component, Transform, Behaviour and
// MonoBehaviour: a plain object tree with the engine's messages, run by PlayerLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model with plain C# objects: each GameObject keeps its components in
    /// a list, and lifecycle messages, destruction and instantiation are handed to PlayerLoop.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

    public class Object
    {
        internal bool destroyed;
        string m_name;
        public virtual string name { get { return m_name; } set { m_name = value; } }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null || x.destroyed, yNull = (object)y == null || y.destroyed;
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object other ? this == other : (o == null && destroyed); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Gives the bare name, whereas Unity adds the type in parentheses after it.
        /// </summary>
        public override string ToString() { return name; }

        internal Object CloneShallow() { return (Object)MemberwiseClone(); }

        public static Object Instantiate(Object original) { return PlayerLoop.Instantiate(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)PlayerLoop.Instantiate(original); }
        /// <summary>
        /// Destruction happens at once in this stub, with OnDisable and OnDestroy run inside the
        /// call; Unity delays it until after the current frame's Update loop.
        /// </summary>
        public static void Destroy(Object obj) { PlayerLoop.Destroy(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }
        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<GameObject> active = PlayerLoop.Live().Where(g => g.activeInHierarchy).ToList();
            return active.SelectMany(g => g.components).Cast<Object>().Concat(active).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset, keepOnLoad, m_active = true;
        public Transform transform { get; private set; }
        public int layer { get; set; }
        public string tag { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            isAsset = PlayerLoop.buildingAsset;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            PlayerLoop.Register(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            bool before = activeInHierarchy;
            m_active = value;
            if (before != activeInHierarchy) PlayerLoop.ActiveChanged(this, activeInHierarchy);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return transform.SelfAndDescendants().Where(t => includeInactive || t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.components).OfType<T>().ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            PlayerLoop.ComponentAdded(c);
            return c;
        }

        /// <summary>
        /// Matches the whole name only, whereas Unity also reads a name containing slashes as a
        /// path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return PlayerLoop.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        /// <summary>
        /// A message that no behaviour handles is silently ignored here; Unity's default options
        /// log an error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb) PlayerLoop.Call(mb, methodName, value);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } internal set { go = value; } }
        public Transform transform { get { return go == null ? null : go.transform; } }
        public override string name { get { return go == null ? null : go.name; } set { if (go != null) go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (go != null && go.activeInHierarchy && !destroyed) PlayerLoop.EnabledChanged(this, value);
            }
        }
        public bool isActiveAndEnabled { get { return m_enabled && go != null && go.activeInHierarchy; } }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal string methodName;
        internal object waitOn;
        internal float resumeAt;
        internal bool done;
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Jumps straight from 0 to 1, whereas Unity reports progress in between.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = PlayerLoop.Call(this, methodName, value) as IEnumerator;
            return routine == null ? null : PlayerLoop.StartCoroutine(this, routine, methodName);
        }
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in coroutines.Where(c => c.methodName == methodName).ToList()) PlayerLoop.Stop(c);
        }
        public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToList()) PlayerLoop.Stop(c); }
    }
}
