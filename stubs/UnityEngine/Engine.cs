// Stand-in for the Unity player loop: scene objects, lifecycle messages by name (Awake, OnEnable, Start, Update,
// OnDisable, OnDestroy), Invoke timers, Destroy, scene loading through builders that the host registers,
// NavMeshAgent movement and sphere-trigger contacts. The host (example/) drives it frame by frame. Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Timer { public Object target; public string method; public float due; public bool destroy; }
        class SceneEntry { public int index; public string name; public Action build; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<SceneEntry> scenes = new List<SceneEntry>();
        static readonly HashSet<(SphereCollider, SphereCollider)> contacts = new HashSet<(SphereCollider, SphereCollider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static SceneEntry pendingScene;
        static long serial;
        static bool building;

        /// <summary>Errors thrown by scripts' messages: logged and the loop goes on, as in the engine.</summary>
        public static readonly List<string> Errors = new List<string>();
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested;
        /// <summary>Seconds of unscaled time in one frame.</summary>
        public static float FrameTime = 0.05f;
        public static int ActiveSceneIndex = -1;
        /// <summary>How many scenes have been loaded: a reload of the same scene counts too.</summary>
        public static int SceneLoads;
        public static Action<string> Log = s => Console.Error.WriteLine(s);

        internal static void Register(GameObject go)
        {
            go.serial = ++serial;
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(g => g.IsSceneObject).ToList();
        }

        /// <summary>Live scene components of a type, oldest first.</summary>
        public static List<T> FindAll<T>() where T : Component
        {
            var list = new List<T>();
            foreach (GameObject go in SceneObjects())
                foreach (Component c in go.components) if (!c.destroyed && c is T t) list.Add(t);
            return list;
        }

        /// <summary>Marks a hierarchy built by the host as an asset (a prefab): no lifecycle, not found, kept across loads.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            foreach (GameObject g in go.SelfAndDescendants()) g.isAsset = true;
            return go;
        }

        public static void RegisterScene(int index, string name, Action build)
        {
            scenes.RemoveAll(s => s.index == index);
            scenes.Add(new SceneEntry { index = index, name = name, build = build });
        }

        internal static void RequestScene(int index) { pendingScene = scenes.FirstOrDefault(s => s.index == index) ?? throw new ArgumentException("no scene " + index); }
        internal static void RequestScene(string name) { pendingScene = scenes.FirstOrDefault(s => s.name == name) ?? throw new ArgumentException("no scene " + name); }

        /// <summary>Loads a scene at once (the host's start); scripts' loads happen at the end of the frame.</summary>
        public static void LoadScene(int index) { RequestScene(index); LoadPending(); }

        static void LoadPending()
        {
            SceneEntry scene = pendingScene;
            pendingScene = null;
            foreach (GameObject go in SceneObjects())
                if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            Sweep();
            ActiveSceneIndex = scene.index;
            SceneLoads++;
            Time.levelLoadTime = Time.time;
            contacts.Clear();
            building = true;
            try { scene.build(); }
            finally { building = false; }
            foreach (GameObject go in SceneObjects())
                if (go.transform.parent == null) Refresh(go);
        }

        /// <summary>Brings the lifecycle of a hierarchy in line with its active and enabled state.</summary>
        internal static void Refresh(GameObject root)
        {
            if (building || root.isAsset || root.destroyed) return;
            foreach (GameObject go in root.SelfAndDescendants().ToList())
            {
                if (go.destroyed) continue;
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToList())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.destroyed) continue;
                    if (active && !mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
                    bool run = go.activeInHierarchy && mb.m_Enabled && mb.awoken && !mb.destroyed;
                    if (run && !mb.running) { mb.running = true; Send(mb, "OnEnable"); }
                    else if (!run && mb.running) { mb.running = false; Send(mb, "OnDisable"); }
                }
            }
        }

        static MethodInfo Lookup(Type type, string name)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            methods[(type, name)] = m;
            return m;
        }

        /// <summary>Calls a message by name on a script, as the engine does; errors are logged, not thrown.</summary>
        public static bool Send(Component target, string name, params object[] args)
        {
            MethodInfo m = Lookup(target.GetType(), name);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] call = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++) call[i] = i < args.Length ? args[i] : (ps[i].HasDefaultValue ? ps[i].DefaultValue : null);
            try { m.Invoke(target, call); }
            catch (TargetInvocationException e) { Report(target.GetType().Name + "." + name, e.InnerException); }
            return true;
        }

        /// <summary>An exception in a script's code, kept in Errors and logged; the loop goes on.</summary>
        public static void Report(string where, Exception e)
        {
            string line = "[error] " + where + ": " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Errors.Add(line);
            Log(line);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float due)
        {
            timers.Add(new Timer { target = target, method = method, due = due });
        }

        internal static void DestroyLater(Object obj, float due) { timers.Add(new Timer { target = obj, due = due, destroy = true }); }
        internal static void DestroyAtFrameEnd(Object obj) { if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj); }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                if (c is MonoBehaviour mb && mb.running) { mb.running = false; Send(mb, "OnDisable"); }
                if (c is MonoBehaviour mb2 && mb2.awoken) Send(mb2, "OnDestroy");
                c.destroyed = true;
                return;
            }
            List<GameObject> all = go.SelfAndDescendants().ToList();
            foreach (GameObject g in all)
                foreach (Component c in g.components.ToList())
                    if (c is MonoBehaviour mb && mb.running) { mb.running = false; Send(mb, "OnDisable"); }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.components.ToList())
                {
                    if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
                    c.destroyed = true;
                }
                g.destroyed = true;
            }
            if (go.transform.m_Parent != null) go.transform.m_Parent.children.Remove(go.transform);
        }

        static void Sweep()
        {
            objects.RemoveAll(g => g.destroyed);
            foreach (GameObject g in objects) g.components.RemoveAll(c => c.destroyed);
            timers.RemoveAll(t => t.target.destroyed);
        }

        /// <summary>One frame of the player loop.</summary>
        public static void Frame()
        {
            // Each frame runs Start, Update, agent movement, triggers, due timers and deferred
            // destroys, in that order. FixedUpdate and LateUpdate are never sent here, unlike
            // Unity, which calls both every frame and runs physics on its own fixed step.
            Time.Advance(FrameTime);
            List<MonoBehaviour> scripts = FindAll<MonoBehaviour>();
            foreach (MonoBehaviour mb in scripts)
                if (mb.running && !mb.started && !mb.destroyed) { mb.started = true; Send(mb, "Start"); }
            foreach (MonoBehaviour mb in scripts)
                if (mb.running && mb.started && !mb.destroyed) Send(mb, "Update");
            foreach (AI.NavMeshAgent agent in FindAll<AI.NavMeshAgent>())
                if (agent.enabled && agent.gameObject.activeInHierarchy) agent.Move(Time.deltaTime);
            Triggers();
            foreach (Timer t in timers.Where(t => t.due <= Time.time).OrderBy(t => t.due).ToList())
            {
                timers.Remove(t);
                if (t.target.destroyed) continue;
                if (t.destroy) DestroyAtFrameEnd(t.target);
                else Send((Component)t.target, t.method);
            }
            while (destroyQueue.Count > 0)
            {
                List<Object> batch = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            Sweep();
            if (pendingScene != null) LoadPending();
        }

        static void Triggers()
        {
            // Every pair of live enabled spheres is tested each frame with no Rigidbody needed,
            // whereas Unity sends trigger messages only when at least one side has a Rigidbody.
            // OnTriggerStay is never sent here, unlike Unity, which sends it every physics step
            // while a contact lasts.
            List<SphereCollider> all = FindAll<SphereCollider>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
            var now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    SphereCollider a = all[i], b = all[j];
                    if (Related(a.transform, b.transform)) continue;
                    if (Vector3.Distance(a.WorldCenter, b.WorldCenter) <= a.WorldRadius + b.WorldRadius)
                        now.Add(a.gameObject.serial < b.gameObject.serial ? (a, b) : (b, a));
                }
            foreach (var pair in now.Where(p => !contacts.Contains(p)).ToList())
            {
                contacts.Add(pair);
                Notify(pair.Item1, pair.Item2, "OnTriggerEnter");
            }
            // As in the engine, a collider that is disabled, deactivated or destroyed leaves without OnTriggerExit.
            var live = new HashSet<SphereCollider>(all);
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList())
            {
                contacts.Remove(pair);
                if (live.Contains(pair.Item1) && live.Contains(pair.Item2)) Notify(pair.Item1, pair.Item2, "OnTriggerExit");
            }
        }

        /// <summary>A disabled collider is out of the physics scene: enabled again, it enters anew.</summary>
        internal static void ForgetContacts(SphereCollider collider) { contacts.RemoveWhere(p => p.Item1 == collider || p.Item2 == collider); }

        static bool Related(Transform a, Transform b)
        {
            for (Transform t = a; t != null; t = t.parent) if (t == b) return true;
            for (Transform t = b; t != null; t = t.parent) if (t == a) return true;
            return false;
        }

        /// <summary>
        /// Only running scripts get the message here, whereas Unity also sends trigger messages to
        /// disabled MonoBehaviours, so that they can enable themselves on contact.
        /// </summary>
        static void Notify(SphereCollider a, SphereCollider b, string message)
        {
            foreach (MonoBehaviour mb in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (mb.running && !mb.destroyed) Send(mb, message, b);
            foreach (MonoBehaviour mb in b.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (mb.running && !mb.destroyed) Send(mb, message, a);
        }

        /// <summary>Clears every object, timer and scene state: a new process for tests.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            objects.Clear(); timers.Clear(); destroyQueue.Clear(); contacts.Clear(); Errors.Clear();
            pendingScene = null; QuitRequested = false; ActiveSceneIndex = -1;
            Time.Reset();
            PlayerPrefs.Reload();
        }
    }
}
