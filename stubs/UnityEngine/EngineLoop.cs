// Stand-in for Unity's player loop: it steps the MonoBehaviour messages in Unity's order (Awake and OnEnable
// when created active, Start before the first Update, FixedUpdate, Update, coroutines, Invoke, LateUpdate),
// destroys at frame end and loads scenes through the scene table that the start program sets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal sealed class Invocation
        {
            public readonly string method;
            public float at;
            public readonly float repeat;
            public Invocation(string method, float at, float repeat) { this.method = method; this.at = at; this.repeat = repeat; }
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Action> posted = new List<Action>();
        static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static List<Component> building;
        static string pendingScene;
        static float fixedAccumulator;

        internal static int CurrentSceneHandle;
        internal static string ActiveSceneName = "";

        // The start program's scene table: builds the named scene's objects and components.
        public static Action<string> SceneBuilder;
        // The assets that the scene files point at, shared by every serialized field of their type.
        public static readonly Dictionary<Type, ScriptableObject> SharedAssets = new Dictionary<Type, ScriptableObject>();

        // A prefab asset: a blank object outside every scene, to be cloned with Instantiate.
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            objects.Remove(go);
            return go;
        }

        // A prefab asset built with its children: the tree leaves the scene, inactive, so nothing of it wakes.
        public static GameObject Prefab(GameObject root)
        {
            root.SetActive(false);
            foreach (Transform t in root.GetComponentsInChildren<Transform>(true)) objects.Remove(t.gameObject);
            return root;
        }

        // Runs an action at the start of the next frame (the stand-in servers answer this way).
        public static void Post(Action action) { lock (posted) posted.Add(action); }

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static IEnumerable<GameObject> AllObjects() { return objects.Where(g => !g.destroyed).ToList(); }

        internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
        {
            foreach (GameObject go in AllObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.Live.ToList())
                    if (type.IsInstanceOfType(c) && (includeInactive || !(c is Behaviour b) || b.enabled)) yield return c;
            }
        }

        internal static string PathOf(GameObject go)
        {
            string path = "";
            for (Transform t = go.transform; t != null; t = t.parent) path = "/" + t.gameObject.name + path;
            return path;
        }

        // ---- messages ----
        internal static object Call(object target, string name, object[] args)
        {
            MethodInfo m = Find(target.GetType(), name, args == null ? 0 : args.Length);
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        static MethodInfo Find(Type type, string name, int argCount)
        {
            string key = type.FullName + "." + name + "/" + argCount;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= argCount)
                    .OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
            methods[key] = found;
            return found;
        }

        static void Message(MonoBehaviour b, string name)
        {
            object result = Call(b, name, null);
            // Any message that returns an IEnumerator is started as a coroutine here, Awake and
            // Update included; Unity does this only for Start and a few event messages.
            if (result is IEnumerator routine && b.owner != null) StartCoroutine(b, routine, null);
        }

        // ---- life cycle ----
        internal static void ComponentAdded(Component c)
        {
            if (building != null) { building.Add(c); return; }
            Inspector.Wire(c);
            Wake(c);
        }

        static void Wake(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || b.destroyed || !b.owner.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Message(b, "Awake");
            }
            if (b.enabledValue && !b.enabledCalled && !b.destroyed && b.owner.activeInHierarchy)
            {
                b.enabledCalled = true;
                Message(b, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour b)
        {
            if (!b.enabledCalled) return;
            b.enabledCalled = false;
            // Disabling a component stops its coroutines here too; Unity stops them only when the
            // GameObject is deactivated or the behaviour destroyed.
            b.StopAllCoroutines();
            Message(b, "OnDisable");
        }

        internal static void ActiveChanged(GameObject go, bool before)
        {
            if (building != null || go.activeInHierarchy == before) return;
            List<MonoBehaviour> all = go.GetComponentsInChildren<MonoBehaviour>(true).ToList();
            if (go.activeInHierarchy) { all.ForEach(Wake); foreach (Animator a in go.GetComponentsInChildren<Animator>()) a.Activated(); }
            else all.ForEach(Sleep);
        }

        internal static void EnabledChanged(Behaviour c)
        {
            if (!(c is MonoBehaviour b) || building != null || b.owner == null || !b.owner.activeInHierarchy) return;
            if (b.enabledValue) Wake(b);
            else Sleep(b);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (b.owner == null || !b.owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(b, routine, methodName);
            b.coroutines.Add(c);
            if (!c.Step()) b.coroutines.Remove(c);
            return c;
        }

        // The device sends the app to the background and back, or moves the focus away and back.
        public static void ApplicationPause(bool paused) { foreach (MonoBehaviour b in Running()) Call(b, "OnApplicationPause", new object[] { paused }); }
        public static void ApplicationFocus(bool focused) { foreach (MonoBehaviour b in Running()) Call(b, "OnApplicationFocus", new object[] { focused }); }

        // ---- destroying ----
        internal static void Destroy(Object obj, float delay)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyComponent(c);
                go.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c) { DestroyComponent(c); c.owner?.components.Remove(c); }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                Sleep(b);
                b.invokes.Clear();
                if (b.awoken) Message(b, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }

        // ---- cloning (Instantiate) ----
        internal static Object Clone(Object original, Transform parent)
        {
            if (original is GameObject go)
            {
                Dictionary<Object, Object> map = new Dictionary<Object, Object>();
                List<Component> made = new List<Component>();
                GameObject copy = CloneTree(go, parent, map, made);
                foreach (Component c in made) Inspector.CopyFields(c, map);
                if (copy.activeInHierarchy) made.ForEach(Wake);
                return copy;
            }
            if (original is Component comp) return ((GameObject)Clone(comp.gameObject, parent)).GetComponents<Component>()[comp.gameObject.components.IndexOf(comp)];
            Object other = (Object)Activator.CreateInstance(original.GetType(), true);
            Inspector.CopyFields(other, new Dictionary<Object, Object> { { original, other } }, original);
            other.name = original.name + "(Clone)";
            return other;
        }

        static GameObject CloneTree(GameObject go, Transform parent, Dictionary<Object, Object> map, List<Component> made)
        {
            // The copy's transform is always a RectTransform here, where Unity keeps the
            // original's transform type.
            RectTransform t = new RectTransform();
            Transform src = go.transform;
            t.localPosition = src.localPosition;
            t.localRotation = src.localRotation;
            t.localScale = src.localScale;
            // Only a root cloned without a parent gets "(Clone)" here; Unity adds it to the
            // clone's root whether or not a parent is given.
            GameObject copy = new GameObject(parent == null && go.transform.parent == null ? go.name + "(Clone)" : go.name, t);
            copy.activeSelfValue = go.activeSelfValue;
            copy.tag = go.tag;
            copy.layer = go.layer;
            if (parent == null && go.transform.parent == null) { }
            t.SetParent(parent, false);
            map[go] = copy;
            map[src] = t;
            foreach (Component c in go.components.Skip(1).Where(c => !c.destroyed))
            {
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = copy;
                copy.components.Add(nc);
                map[c] = nc;
                made.Add(nc);
            }
            foreach (Transform child in src.children.ToList()) CloneTree(child.gameObject, t, map, made);
            return copy;
        }

        // ---- scenes ----
        internal static void RequestScene(string name) { pendingScene = name; }

        // Builds a scene at once (the start program's first scene, or a scene load at the frame's end).
        public static void LoadSceneNow(string name)
        {
            foreach (GameObject go in AllObjects().Where(g => g.transform.parent == null && !g.keptOnLoad)) DestroyNow(go);
            ActiveSceneName = name;
            CurrentSceneHandle++;
            Debug.Log("Scene loaded: " + name);
            building = new List<Component>();
            try { SceneBuilder?.Invoke(name); }
            finally
            {
                List<Component> added = building;
                for (int i = 0; i < added.Count; i++) Inspector.Wire(added[i]);
                building = null;
                added.ForEach(Wake);
            }
            SceneManagement.SceneManager.RaiseLoaded(name);
        }

        // ---- the frame ----
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            List<Action> now;
            lock (posted) { now = posted.ToList(); posted.Clear(); }
            foreach (Action a in now)
            {
                try { a(); } catch (Exception e) { Debug.LogException(e); }
            }

            fixedAccumulator += Time.deltaTime;
            // Every whole fixed step owed runs in this frame; Unity caps the catch-up by
            // Time.maximumDeltaTime.
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                // Behaviours that have not had Start yet get no FixedUpdate here, so a behaviour's
                // first frame has none; Unity calls Start before the first FixedUpdate.
                foreach (MonoBehaviour b in Running()) if (b.started) Message(b, "FixedUpdate");
                foreach (Rigidbody body in FindAll(typeof(Rigidbody), false).Cast<Rigidbody>().ToList()) body.Integrate(Time.fixedDeltaTime);
            }
            foreach (Rigidbody body in FindAll(typeof(Rigidbody), false).Cast<Rigidbody>().ToList()) body.Interpolate(fixedAccumulator / Time.fixedDeltaTime);

            foreach (MonoBehaviour b in Running())
            {
                if (b.started || !Live(b)) continue;
                b.started = true;
                Message(b, "Start");
            }
            foreach (MonoBehaviour b in Running()) if (b.started && Live(b)) Message(b, "Update");
            foreach (MonoBehaviour b in Behaviours()) RunInvokes(b);
            foreach (MonoBehaviour b in Behaviours()) RunCoroutines(b, false);
            foreach (MonoBehaviour b in Running()) if (b.started && Live(b)) Message(b, "LateUpdate");
            foreach (MonoBehaviour b in Behaviours()) RunCoroutines(b, true);

            foreach (KeyValuePair<Object, float> d in toDestroy.ToList())
            {
                if (d.Value > Time.time) continue;
                toDestroy.Remove(d);
                DestroyNow(d.Key);
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadSceneNow(name);
            }
            Input.EndFrame();
        }

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabledValue && b.owner != null && b.owner.activeInHierarchy; }
        static List<MonoBehaviour> Behaviours()
        {
            return objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed).ToList();
        }
        static List<MonoBehaviour> Running() { return Behaviours().Where(Live).ToList(); }

        static void RunInvokes(MonoBehaviour b)
        {
            foreach (Invocation i in b.invokes.ToList())
            {
                if (b.destroyed || i.at > Time.time || !b.invokes.Contains(i)) continue;
                if (i.repeat > 0f) i.at += i.repeat;
                else b.invokes.Remove(i);
                Call(b, i.method, null);
            }
        }

        static void RunCoroutines(MonoBehaviour b, bool endOfFrame)
        {
            foreach (Coroutine c in b.coroutines.ToList())
            {
                if (c.done) { b.coroutines.Remove(c); continue; }
                if (c.WaitsForEndOfFrame != endOfFrame || c.lastFrame == Time.frameCount && !endOfFrame) continue;
                if (!c.Step()) b.coroutines.Remove(c);
            }
        }

        // Tears the whole world down (a test's fresh start).
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            toDestroy.Clear();
            lock (posted) posted.Clear();
            pendingScene = null;
            building = null;
            fixedAccumulator = 0f;
            ActiveSceneName = "";
            Time.Reset();
        }
    }
}
