// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): plain objects that the EngineLoop steps in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public HideFlags hideFlags { get; set; }

        public int GetInstanceID() { return id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)EngineLoop.Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)EngineLoop.Clone(original, parent); }
        /// <summary>
        /// worldPositionStays is ignored here; in Unity, true keeps the copy's world position and
        /// false keeps its local values under the new parent.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)EngineLoop.Clone(original, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T copy = (T)EngineLoop.Clone(original, parent);
            Transform t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return copy;
        }
        public static Object Instantiate(Object original) { return EngineLoop.Clone(original, null); }
        public static Object Instantiate(Object original, Transform parent) { return EngineLoop.Clone(original, parent); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate<Object>(original, position, rotation); }

        public static void Destroy(Object obj) { EngineLoop.Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { EngineLoop.Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { EngineLoop.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target) { EngineLoop.KeepOnLoad(target); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return EngineLoop.FindAll(type, false).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return EngineLoop.FindAll(typeof(T), false).Cast<T>().ToArray(); }
    }

    /// <summary>
    /// Only three of Unity's HideFlags members are declared, though their values match Unity's;
    /// HideInInspector, NotEditable, HideAndDontSave and the rest are absent.
    /// </summary>
    public enum HideFlags { None = 0, HideInHierarchy = 1, DontSave = 52 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keptOnLoad;
        internal int sceneHandle;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            sceneHandle = EngineLoop.CurrentSceneHandle;
            // Every object gets a RectTransform as its transform here; in Unity a plain GameObject
            // gets a Transform, and only UI objects get a RectTransform.
            components_Add(new RectTransform());
            EngineLoop.Register(this);
            foreach (Type type in components) AddComponent(type);
        }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            sceneHandle = EngineLoop.CurrentSceneHandle;
            components_Add(transform);
            EngineLoop.Register(this);
        }

        void components_Add(Component c) { c.gameObject = this; components.Add(c); }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfValue) return false;
                Transform parent = transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }
        public bool isStatic { get; set; }
        public SceneManagement.Scene scene { get { return new SceneManagement.Scene(sceneHandle); } }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool before = activeInHierarchy;
            activeSelfValue = value;
            EngineLoop.ActiveChanged(this, before);
        }

        /// <summary>
        /// Compares the strings only; Unity logs an error when the tag is not defined in its tag
        /// list.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform) || componentType == typeof(RectTransform))
                return transform;
            Component c = (Component)(componentType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(componentType, true) : Uninitialized(componentType));
            components_Add(c);
            EngineLoop.ComponentAdded(c);
            return c;
        }

        // A component whose class has no parameterless constructor: its engine state is set by hand.
        static Component Uninitialized(Type componentType)
        {
            Component c = (Component)RuntimeHelpers.GetUninitializedObject(componentType);
            if (c is Behaviour b) b.enabledValue = true;
            if (c is MonoBehaviour m) { m.coroutines = new List<Coroutine>(); m.invokes = new List<EngineLoop.Invocation>(); }
            return c;
        }

        internal IEnumerable<Component> Live { get { return components.Where(c => !c.destroyed); } }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return Live.FirstOrDefault(type.IsInstanceOfType); }
        public Component GetComponent(string type) { return Live.FirstOrDefault(c => c.GetType().Name == type); }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>() { return Live.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type, false).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            Collect(this, type, includeInactive, found);
            return found.ToArray();
        }
        static void Collect(GameObject go, Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.Live.Where(type.IsInstanceOfType));
            foreach (Transform child in go.transform.children.ToList()) Collect(child.gameObject, type, includeInactive, found);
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
        public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
        /// <summary>
        /// includeInactive is never read, so inactive parents are always searched; in Unity, false
        /// skips components on inactive objects.
        /// </summary>
        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            for (Transform t = transform; t != null; t = t.parent) found.AddRange(t.gameObject.GetComponents<T>());
            return found.ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour b in Live.OfType<MonoBehaviour>().ToList())
                EngineLoop.Call(b, methodName, value == null ? null : new[] { value });
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null); }
        public void BroadcastMessage(string methodName, object value)
        {
            foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>())
                EngineLoop.Call(b, methodName, value == null ? null : new[] { value });
        }

        public static GameObject Find(string name)
        {
            return EngineLoop.AllObjects().FirstOrDefault(g => g.activeInHierarchy && (g.name == name || EngineLoop.PathOf(g).EndsWith("/" + name.TrimStart('/'))));
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineLoop.AllObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            // Adds only a MeshRenderer; Unity's CreatePrimitive also adds a MeshFilter with the
            // primitive's mesh and a matching collider, such as a BoxCollider for a cube.
            GameObject go = new GameObject(type.ToString());
            go.AddComponent<MeshRenderer>();
            return go;
        }
    }

    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner?.transform; } }
        public override string name { get { return owner?.name; } set { if (owner != null) owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public bool CompareTag(string tag) { return owner.tag == tag; }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public Component GetComponent(string type) { return owner.GetComponent(type); }
        public bool TryGetComponent<T>(out T component) { return owner.TryGetComponent(out component); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>() { return owner.GetComponentsInParent<T>(); }
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
        public void BroadcastMessage(string methodName) { owner.BroadcastMessage(methodName); }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                EngineLoop.EnabledChanged(this);
            }
        }
        public bool isActiveAndEnabled { get { return enabledValue && owner != null && owner.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledCalled;
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal List<EngineLoop.Invocation> invokes = new List<EngineLoop.Invocation>();

        public bool useGUILayout { get; set; }

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = (IEnumerator)EngineLoop.Call(this, methodName, value == null ? null : new[] { value });
            return routine == null ? null : EngineLoop.StartCoroutine(this, routine, methodName);
        }
        public void StopCoroutine(IEnumerator routine) { coroutines.RemoveAll(c => c.routine == routine && c.Stop()); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) coroutines.RemoveAll(c => c == routine && c.Stop()); }
        public void StopCoroutine(string methodName) { coroutines.RemoveAll(c => c.methodName == methodName && c.Stop()); }
        public void StopAllCoroutines() { coroutines.RemoveAll(c => c.Stop()); }

        public void Invoke(string methodName, float time) { invokes.Add(new EngineLoop.Invocation(methodName, Time.time + time, -1f)); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new EngineLoop.Invocation(methodName, Time.time + time, repeatRate));
        }
        public void CancelInvoke() { invokes.Clear(); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
        public bool IsInvoking() { return invokes.Count > 0; }
        public bool IsInvoking(string methodName) { return invokes.Any(i => i.method == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type)
        {
            // The name is set to the type's name here; in Unity, a new ScriptableObject's name is
            // empty.
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = type.Name;
            EngineLoop.Call(so, "Awake", null);
            EngineLoop.Call(so, "OnEnable", null);
            return so;
        }
    }
}
