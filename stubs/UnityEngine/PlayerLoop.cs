// Stand-in for what the Unity player itself does: the object registry, the messages (Awake,
// OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit), coroutines, scene
// loading from the asset table that the start program fills in, prefabs for Resources.Load,
// Instantiate, blank placeholders for inspector wiring, and the console transcript.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the Unity player: a registry of live GameObjects, lifecycle and trigger messages
    /// called by reflection, coroutines stepped each frame, scenes and prefabs built from the
    /// Scenes and Prefabs tables, and Instantiate. Components added while a scene, prefab or copy
    /// is being built are queued in deferred. They are woken only when the outermost build ends,
    /// after placeholders and remapped references are in place.
    /// </summary>
    public static class PlayerLoop
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> deferred = new List<Component>();
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        static readonly Dictionary<string, GameObject> prefabCache = new Dictionary<string, GameObject>();
        static readonly List<Action> pendingLoads = new List<Action>();
        static int building;
        internal static bool buildingAsset, quitting;
        internal static string currentScene;
        static string saveFolder;

        /// <summary>The asset table: each scene's root objects, built by the start program.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>The asset table: each prefab path that Resources.Load is asked for.</summary>
        public static readonly Dictionary<string, Action> Prefabs = new Dictionary<string, Action>();
        /// <summary>What the screen would have shown, line by line (also printed).</summary>
        public static readonly List<string> transcript = new List<string>();
        /// <summary>Exceptions thrown by the game's messages and coroutines (printed, and the game goes on, as in Unity).</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        public static bool echo = true;

        public static string SaveFolder
        {
            get
            {
                if (saveFolder == null)
                {
                    saveFolder = Environment.GetEnvironmentVariable("FISH_SAVE_DIR");
                    if (string.IsNullOrEmpty(saveFolder)) saveFolder = Path.Combine(Path.GetTempPath(), "fishgame-" + Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(saveFolder);
                }
                return saveFolder;
            }
            set { saveFolder = value; Directory.CreateDirectory(value); }
        }

        public static void Print(string line)
        {
            lock (transcript) transcript.Add(line);
            if (echo) Console.WriteLine(line);
        }

        /// <summary>Runs an action on the loop's thread at the start of the next frame.</summary>
        public static void Post(Action action) { posted.Enqueue(action); }

        internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed).ToList(); }

        internal static void Register(GameObject go)
        {
            if (!go.isAsset) objects.Add(go);
            if (building > 0) built.Add(go);
        }
        static readonly List<GameObject> built = new List<GameObject>();

        // ---- building scenes and prefabs ----

        /// <summary>A root object of the scene or prefab being built, with its components.</summary>
        public static GameObject Spawn(string name, params Type[] components)
        {
            GameObject go = new GameObject(name);
            foreach (Type t in components) if (t != typeof(Transform)) go.AddComponent(t);
            return go;
        }

        /// <summary>A root object with one component whose inspector values the setup fills in.</summary>
        public static T Spawn<T>(string name, Action<T> setup = null) where T : Component
        {
            T c = Spawn(name, typeof(T)).GetComponent<T>();
            if (setup != null) setup(c);
            return c;
        }

        static List<GameObject> Build(Action builder)
        {
            building++;
            int first = built.Count;
            try { builder(); }
            finally { building--; }
            List<GameObject> made = built.Skip(first).ToList();
            List<Component> outerRoots = sceneRoots;
            sceneRoots = made.Where(g => g.transform.parent == null && g.isAsset == buildingAsset).SelectMany(g => g.components).ToList();
            foreach (GameObject go in made) foreach (Component c in go.components.ToList()) FillPlaceholders(c, 0);
            sceneRoots = outerRoots;
            if (building == 0) { built.Clear(); WakeDeferred(); }
            return made;
        }

        static void WakeDeferred()
        {
            List<Component> list = deferred.ToList();
            deferred.Clear();
            foreach (Component c in list) Wake(c);
        }

        static bool IsGameType(Type t)
        {
            string asm = t.Assembly.GetName().Name;
            return asm != "UnityEngine" && asm != "Plugins" && t != typeof(object);
        }

        static List<Component> sceneRoots = new List<Component>();
        /// <summary>Public fields that the game's code sets itself at run time (no inspector value, so no placeholder).</summary>
        public static readonly HashSet<FieldInfo> SetByCode = new HashSet<FieldInfo>();

        static Component Ancestor(Transform t, Type type)
        {
            for (; t != null; t = t.parent) { Component a = t.gameObject.GetComponent(type); if (a != null) return a; }
            return null;
        }

        /// <summary>Every null inspector field (public or [SerializeField]) holding a GameObject,
        /// Transform or component gets a blank child named after the field (or, for a component that an
        /// ancestor or a root object of the same scene has, that one); arrays and lists get empty ones.</summary>
        static void FillPlaceholders(Component c, int depth)
        {
            // Unity has no such step: an unassigned inspector reference simply stays null there.
            // This stub instead fills it with an object of that type found up the tree or among
            // the scene's roots, with a blank child object, or with an empty array or list.
            for (Type t = c.GetType(); IsGameType(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || SetByCode.Contains(f) || f.IsDefined(typeof(HideInInspector), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    Type ft = f.FieldType;
                    if ((object)f.GetValue(c) != null) continue;
                    if (typeof(GameObject) == ft || (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract))
                    {
                        Component root = ft == typeof(Transform) ? null : Ancestor(c.transform.parent, ft) ?? sceneRoots.FirstOrDefault(r => r.GetType() == ft && r != c);
                        if (root != null) { f.SetValue(c, root); continue; }
                        if (depth > 2) continue;
                        GameObject child = new GameObject(f.Name);
                        child.transform.SetParent(c.transform, false);
                        if (ft == typeof(GameObject)) f.SetValue(c, child);
                        else if (ft == typeof(Transform)) f.SetValue(c, child.transform);
                        else
                        {
                            Component added = child.AddComponent(ft);
                            f.SetValue(c, added);
                            FillPlaceholders(added, depth + 1);
                        }
                    }
                    else if (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType()))
                        f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(ft.GetGenericArguments()[0]))
                        f.SetValue(c, Activator.CreateInstance(ft));
                }
            }
        }

        /// <summary>An object that is an asset, not in the scene (a template an inspector field points at).</summary>
        public static GameObject Asset(string name, params Type[] components) { return Asset(name, null, components); }

        /// <summary>An asset object whose parts the setup adds while it is built.</summary>
        public static GameObject Asset(string name, Action<GameObject> setup, params Type[] components)
        {
            return BuildAsset(() => { GameObject go = Spawn(name, components); if (setup != null) setup(go); });
        }

        internal static GameObject Prefab(string path)
        {
            if (prefabCache.TryGetValue(path, out GameObject cached)) return cached;
            if (!Prefabs.TryGetValue(path, out Action builder)) return null;
            return prefabCache[path] = BuildAsset(builder);
        }

        /// <summary>Builds objects that are assets (no messages, not in the scene) and answers their root.</summary>
        static GameObject BuildAsset(Action builder)
        {
            bool was = buildingAsset;
            buildingAsset = true;
            try { return Build(builder).First(g => g.transform.parent == null); }
            finally { buildingAsset = was; }
        }

        // ---- the messages ----

        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        /// <summary>Calls a message method by name (any access level) with no argument or with the one given.</summary>
        public static object Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo method = Message(mb.GetType(), name, arg != null);
            if (method == null) return null;
            try { return method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Print("In " + PathOf(mb.transform) + ":"); Report(e.InnerException); return null; }
        }

        /// <summary>The method a message of that name reaches (the most derived one; taking the argument
        /// when there is one, else one that can take null, else none), looked up once per type.</summary>
        static MethodInfo Message(Type type, string name, bool withArg)
        {
            if (methods.TryGetValue((type, name, withArg), out MethodInfo method)) return method;
            List<MethodInfo> found = new List<MethodInfo>();
            for (Type t = type; t != null; t = t.BaseType)
                found.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod));
            method = found.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0))
                ?? found.FirstOrDefault(m => m.GetParameters().Length == 1 && !withArg && !m.GetParameters()[0].ParameterType.IsValueType)
                ?? found.FirstOrDefault(m => m.GetParameters().Length == 0);
            return methods[(type, name, withArg)] = method;
        }

        static string PathOf(Transform t) { return t == null ? "?" : t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name; }

        static void Report(Exception e)
        {
            lock (errors) errors.Add(e);
            Print("Exception: " + e);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.go.isAsset) return;
            if (building > 0) deferred.Add(c);
            else Wake(c);
        }

        static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed || mb.go.isAsset || !mb.go.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            if (mb.enabled && mb.go.activeInHierarchy && !mb.destroyed) Call(mb, "OnEnable", null);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.isAsset || building > 0 && nowActive) return;
            foreach (GameObject g in Subtree(go.transform))
                foreach (Component c in g.components.ToList())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                    if (nowActive) Wake(mb);
                    else
                    {
                        if (mb.awoken && mb.enabled) Call(mb, "OnDisable", null);
                        mb.StopAllCoroutines();
                    }
                }
        }

        // the subtree whose objects are themselves active (below the one that changed)
        static IEnumerable<GameObject> Subtree(Transform t)
        {
            yield return t.gameObject;
            foreach (Transform c in t.children.ToList())
                if (c.gameObject.m_active)
                    foreach (GameObject g in Subtree(c)) yield return g;
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (!(b is MonoBehaviour mb) || b.go.isAsset) return;
            if (enabled) Wake(mb);
            else if (mb.awoken) Call(mb, "OnDisable", null);
        }

        internal static void Destroy(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                bool active = go.activeInHierarchy;
                foreach (Transform t in go.transform.SelfAndDescendants().ToList())
                {
                    foreach (Component c in t.gameObject.components.ToList()) DestroyComponent(c, active && t.gameObject.activeInHierarchy);
                    t.gameObject.destroyed = true;
                }
                go.transform.SetParentRaw(null);
                objects.RemoveAll(g => g.destroyed);
            }
            else if (obj is Component comp && !(comp is Transform))
            {
                DestroyComponent(comp, comp.go.activeInHierarchy);
                comp.go.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c is MonoBehaviour mb && !mb.go.isAsset)
            {
                if (active && mb.awoken && mb.enabled) Call(mb, "OnDisable", null);
                mb.StopAllCoroutines();
                if (mb.awoken) Call(mb, "OnDestroy", null);
            }
            c.destroyed = true;
        }

        // ---- Instantiate: a copy of the object tree, references inside the tree pointed at the copy ----

        internal static Object Instantiate(Object original)
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return original;
            var map = new Dictionary<Object, Object>();
            bool wasAsset = buildingAsset;
            buildingAsset = false;
            building++;
            GameObject copy;
            try { copy = Copy(src, null, map); }
            finally { building--; buildingAsset = wasAsset; }
            copy.name = src.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
            if (building == 0) { built.Clear(); WakeDeferred(); }
            return map[original];
        }

        static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name) { layer = src.layer, tag = src.tag, m_active = src.m_active };
            Transform t = go.transform, st = src.transform;
            if (parent != null) t.SetParentRaw(parent);
            t.localPosition = st.localPosition; t.localScale = st.localScale;
            t.localEulerAngles = st.localEulerAngles; t.localRotation = st.localRotation;
            map[src] = go; map[st] = t;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                // MemberwiseClone copies every field, including private unserialized ones.
                // Reference-type fields other than Object arrays and lists, such as lists of plain
                // values, stay shared with the original. Unity's Instantiate copies serialized
                // data instead.
                Component clone = (Component)c.CloneShallow();
                clone.go = go;
                if (clone is MonoBehaviour mb) { mb.awoken = false; mb.started = false; mb.coroutines = new List<Coroutine>(); }
                go.components.Add(clone);
                map[c] = clone;
                deferred.Add(clone);
            }
            foreach (Transform child in st.children) Copy(child.gameObject, t, map);
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.DeclaringType == typeof(MonoBehaviour) || f.DeclaringType == typeof(Behaviour)) continue;
                    object v = f.GetValue(c);
                    if (v is Object o) { if (map.TryGetValue(o, out Object n)) f.SetValue(c, n); }
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        Array na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++)
                            if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object ne)) na.SetValue(ne, i);
                        f.SetValue(c, na);
                    }
                    else if (v is IList l && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
                    {
                        IList nl = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in l) nl.Add(e is Object eo && map.TryGetValue(eo, out Object ne) ? ne : e);
                        f.SetValue(c, nl);
                    }
                }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { owner = owner, methodName = methodName };
            c.stack.Push(routine);
            owner.coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void Stop(Coroutine c)
        {
            c.done = true;
            c.owner.coroutines.Remove(c);
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                if (c.stack.Count == 0) { Stop(c); return; }
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Report(e); Stop(c); return; }
                if (!moved) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waitOn = y;
                if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine c)
        {
            switch (c.waitOn)
            {
                case WaitForSeconds _: return Time.time >= c.resumeAt;
                case WWW www: return www.isDone;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.done;
                default: return true;
            }
        }

        // ---- scenes ----

        internal static AsyncOperation LoadLevel(string name, bool additive)
        {
            AsyncOperation op = new AsyncOperation();
            pendingLoads.Add(() =>
            {
                if (!Scenes.TryGetValue(name, out Action builder)) { Print("Error: no scene " + name); return; }
                if (!additive)
                {
                    foreach (GameObject go in Live().Where(g => g.transform.parent == null && !g.keepOnLoad)) Destroy(go);
                    currentScene = name;
                }
                Print((additive ? "Scene (additive): " : "Scene: ") + name);
                Build(builder);
                op.isDone = true;
            });
            return op;
        }

        /// <summary>Starts from a scene at once (as the player does with its first scene).</summary>
        public static void Boot(string firstScene)
        {
            LoadLevel(firstScene, false);
            RunPendingLoads();
        }

        static void RunPendingLoads()
        {
            while (pendingLoads.Count > 0)
            {
                Action load = pendingLoads[0];
                pendingLoads.RemoveAt(0);
                try { load(); } catch (Exception e) { Report(e); }
            }
        }

        // ---- the loop ----

        /// <summary>One frame: posted actions, Start, Update, LateUpdate, coroutines, then scene loads.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            while (posted.TryDequeue(out Action a))
            {
                try { a(); } catch (Exception e) { Report(e); }
            }
            List<MonoBehaviour> all = Live().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour mb in all)
                if (!mb.started && !mb.destroyed && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    if (Call(mb, "Start", null) is IEnumerator routine) StartCoroutine(mb, routine, null);
                }
            foreach (string message in new[] { "Update", "LateUpdate" })
                foreach (MonoBehaviour mb in all)
                    if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, message, null);
            // Triggers are checked after LateUpdate, and coroutines resume after that. In Unity,
            // coroutines waiting on null or WaitForSeconds resume between Update and LateUpdate,
            // and trigger messages come from the physics step before Update.
            Contacts();
            foreach (Coroutine c in all.SelectMany(m => m.coroutines).ToList())
                if (!c.done && Ready(c)) Step(c);
            Input.touches.Clear();
            Input.keysDown.Clear();
            RunPendingLoads();
        }

        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>A trigger collider's object gets OnTriggerEnter(other) when its box begins to overlap
        /// another enabled collider's box.</summary>
        static void Contacts()
        {
            // Only the trigger's own object is told, and only on entry. Unity sends OnTriggerEnter
            // to both objects and also sends OnTriggerStay and OnTriggerExit.
            List<Collider> colliders = Physics.Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Collider trigger in colliders.Where(c => c.isTrigger))
                foreach (Collider other in colliders)
                    if (other.gameObject != trigger.gameObject && Physics.Overlap(trigger, other) && now.Add((trigger, other))
                        && !touching.Contains((trigger, other)) && trigger.gameObject.activeInHierarchy && other.enabled && other.gameObject.activeInHierarchy)
                        trigger.gameObject.SendMessage("OnTriggerEnter", other);
            touching = now;
        }

        /// <summary>Runs frames in real time until the condition holds, the game quits or the time is up.</summary>
        public static bool RunUntil(Func<bool> done, float seconds)
        {
            Stopwatch sw = Stopwatch.StartNew();
            double last = 0;
            while (!quitting)
            {
                if (done != null && done()) return true;
                if (sw.Elapsed.TotalSeconds > seconds) return false;
                Thread.Sleep(Math.Max(1, 1000 / Math.Max(1, Application.targetFrameRate)));
                double now = sw.Elapsed.TotalSeconds;
                Frame((float)(now - last));
                last = now;
            }
            return done != null && done();
        }

        /// <summary>The player: boots the first scene and runs until Application.Quit.</summary>
        public static void Run(string firstScene)
        {
            Boot(firstScene);
            RunUntil(null, float.MaxValue);
            foreach (MonoBehaviour mb in Live().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
                Call(mb, "OnApplicationQuit", null);
        }

        /// <summary>Clears every object, scene load and coroutine (for tests that boot again).</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear(); deferred.Clear(); pendingLoads.Clear(); built.Clear(); prefabCache.Clear(); touching.Clear();
            while (posted.TryDequeue(out _)) { }
            quitting = false;
            lock (errors) errors.Clear();
            lock (transcript) transcript.Clear();
        }
    }
}
