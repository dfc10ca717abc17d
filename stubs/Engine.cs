// Plain stand-in for the engine's player loop: the stand-in's own class that registers scene
// builders, loads scenes, runs frames (messages in the engine's order, invokes, coroutines, the
// movers, destroys) and holds the fed input and what was recorded (sounds, GUI, errors).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        internal class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public float due;
            public Object target;
        }

        class Scene
        {
            public int index;
            public string name;
            public Action build;
        }

        static readonly List<Scene> scenes = new List<Scene>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Pending> invokes = new List<Pending>();
        internal static List<Pending> routines = new List<Pending>();
        static List<Pending> destroys = new List<Pending>();
        static Scene pendingScene;
        internal static bool building;
        internal static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        public static int SceneIndex = -1;
        public static string SceneName = string.Empty;
        // True when the last frame ended by loading a scene whose first frame has not run yet.
        public static bool SceneLoaded;

        // Input fed by the example for the next frame.
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        public static readonly List<Touch> Touches = new List<Touch>();
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static Vector3 Acceleration = new Vector3(0f, 0f, -1f);

        // What the frames produced: clips played, the last frame's GUI, errors raised by scripts.
        public static readonly List<string> Played = new List<string>();
        public static readonly List<string> Gui = new List<string>();
        public static readonly List<string> Errors = new List<string>();

        public static void Register(int index, string name, Action build)
        {
            scenes.RemoveAll(s => s.index == index);
            scenes.Add(new Scene { index = index, name = name, build = build });
        }

        // Registers a prefab asset for Resources.Load: it leaves the scene and gets no messages.
        public static void Prefab(string name, GameObject go)
        {
            foreach (GameObject g in Tree(go))
            {
                g.asset = true;
                objects.Remove(g);
            }
            prefabs[name] = go;
        }

        public static IEnumerable<GameObject> Roots()
        {
            return objects.Where(g => g.transform.parent == null).ToList();
        }

        // A new device: no objects, prefs, time, input or records.
        public static void Reset()
        {
            objects = new List<GameObject>();
            invokes = new List<Pending>();
            routines = new List<Pending>();
            destroys = new List<Pending>();
            prefabs = new Dictionary<string, Object>();
            pendingScene = null;
            SceneIndex = -1;
            SceneName = string.Empty;
            Keys.Clear();
            KeysDown.Clear();
            Touches.Clear();
            Axes.Clear();
            Acceleration = new Vector3(0f, 0f, -1f);
            Played.Clear();
            Gui.Clear();
            Errors.Clear();
            PlayerPrefs.DeleteAll();
            Time.Reset();
            Random.InitState(12345);
            AudioListener.volume = 1f;
            AudioListener.pause = false;
            Advertisements.Advertisement.Reset();
        }

        static Scene FindScene(string nameOrIndex)
        {
            int index;
            if (int.TryParse(nameOrIndex, out index)) return scenes.FirstOrDefault(s => s.index == index);
            return scenes.FirstOrDefault(s => string.Equals(s.name, nameOrIndex, StringComparison.OrdinalIgnoreCase));
        }

        internal static void RequestLoad(string nameOrIndex)
        {
            Scene s = FindScene(nameOrIndex);
            if (s == null) Debug.LogError("Scene '" + nameOrIndex + "' is not in the build");
            else pendingScene = s;
        }

        // Loads a scene now: everything but the kept objects goes, then the builder runs and the
        // new objects get Awake and OnEnable.
        public static bool Load(string nameOrIndex)
        {
            Scene s = FindScene(nameOrIndex);
            if (s == null) return false;
            foreach (GameObject go in objects.Where(g => !g.transform.root.gameObject.keep && g.transform.parent == null).ToList())
                DestroyNow(go);
            SceneIndex = s.index;
            SceneName = s.name;
            List<GameObject> before = objects.ToList();
            building = true;
            try { s.build(); }
            finally { building = false; }
            AwakenAll(objects.Except(before).Where(g => g.activeInHierarchy));
            return true;
        }

        public static void Frame()
        {
            SceneLoaded = false;
            // Every frame lasts exactly 1/60 s times timeScale; Unity's deltaTime follows the real
            // frame time.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (Behaviour b in Live().Where(b => !b.started).ToList())
            {
                if (!Runs(b) || b.started) continue;
                b.started = true;
                Send(b, "Start");
            }
            // FixedUpdate is never sent. The movers run once, after Update and coroutines, with
            // the frame step, where Unity steps physics at a fixed rate before Update.
            Each("Update");
            foreach (Pending p in invokes.Where(p => p.due <= Time.time).ToList())
            {
                invokes.Remove(p);
                if (p.owner) Send(p.owner, p.method);
            }
            foreach (Pending p in routines.Where(p => p.due <= Time.time).ToList())
            {
                routines.Remove(p);
                if (p.owner && p.owner.gameObject.activeInHierarchy) Step(p);
            }
            Movers();
            Each("LateUpdate");
            // OnGUI is sent once per frame; Unity calls it once per GUI event, several times a
            // frame.
            Gui.Clear();
            Each("OnGUI");
            foreach (Pending p in destroys.Where(p => p.due <= Time.time).ToList())
            {
                destroys.Remove(p);
                if (p.target) DestroyNow(p.target);
            }
            if (pendingScene != null)
            {
                Scene s = pendingScene;
                pendingScene = null;
                SceneLoaded = Load(s.index.ToString());
            }
        }

        public static void Run(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime));
            for (int i = 0; i < frames; i++) Frame();
        }

        // Delivers a collision as the physics engine would report it, to both objects.
        public static void Collide(GameObject a, GameObject b, bool enter)
        {
            string message = enter ? "OnCollisionEnter" : "OnCollisionExit";
            // This is delivered whatever components the two objects have; Unity sends collision
            // messages only when colliders touch and one has a non-kinematic rigidbody.
            foreach (MonoBehaviour m in a.GetComponents<MonoBehaviour>()) Send(m, message, new Collision(b, a));
            foreach (MonoBehaviour m in b.GetComponents<MonoBehaviour>()) Send(m, message, new Collision(a, b));
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Runs(Behaviour b)
        {
            return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in Live())
                if (Runs(b) && b.started) Send(b, message);
        }

        static MethodInfo Method(Type type, string name, int args)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            methods[(type, name)] = m;
            return m;
        }

        // Sends a message by reflection; a script's exception is logged and the frame goes on.
        internal static void Send(Component c, string message, params object[] args)
        {
            if (!(c is MonoBehaviour)) return;
            // Only a method with exactly as many parameters as arguments is found, so an
            // OnCollisionEnter declared without its Collision parameter is never called, though
            // Unity calls it.
            MethodInfo m = Method(c.GetType(), message, args.Length);
            if (m == null) return;
            try
            {
                object r = m.Invoke(c, args);
                // Any message returning IEnumerator becomes a coroutine here, Update included;
                // Unity does not run Update as a coroutine.
                if (r is IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
            }
            catch (TargetInvocationException ex)
            {
                Exception inner = ex.InnerException ?? ex;
                string text = c.GetType().Name + "." + message + ": " + inner.GetType().Name + ": " + inner.Message;
                Errors.Add(text);
                Console.Error.WriteLine(text + "\n" + inner.StackTrace);
            }
        }

        internal static void Awaken(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b.awoken || c.destroyed) return;
            b.awoken = true;
            Send(b, "Awake");
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (building || go.asset) return;
            foreach (GameObject g in Tree(go, true))
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                {
                    if (nowActive && !b.awoken) Awaken(b);
                    else if (b.awoken && b.enabled) Send(b, nowActive ? "OnEnable" : "OnDisable");
                }
        }

        // The object and every object under it, parents first; with active, only the children
        // (and theirs) that are switched on.
        static List<GameObject> Tree(GameObject go, bool active = false)
        {
            List<GameObject> all = new List<GameObject> { go };
            foreach (Transform child in go.transform.children)
                if (!active || child.gameObject.active) all.AddRange(Tree(child.gameObject, active));
            return all;
        }

        static void AwakenAll(IEnumerable<GameObject> gos)
        {
            foreach (GameObject go in gos.ToList())
                foreach (Component c in go.components.ToList()) Awaken(c);
        }

        internal static void Step(Pending p)
        {
            bool more;
            try { more = p.routine.MoveNext(); }
            catch (Exception ex)
            {
                Errors.Add(p.owner.GetType().Name + " coroutine: " + ex.Message);
                Console.Error.WriteLine(ex);
                return;
            }
            if (!more) return;
            WaitForSeconds wait = p.routine.Current as WaitForSeconds;
            p.due = wait != null ? Time.time + wait.seconds : Time.time;
            routines.Add(p);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(new Pending { target = obj, due = t <= 0f ? float.MinValue : Time.time + t });
        }

        static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                // Destroying a Transform is silently ignored; Unity refuses it with an error.
                if (c is Transform) return;
                if (c is Behaviour b && b.awoken && b.enabled && c.gameObject.activeInHierarchy) Send(b, "OnDisable");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            // OnDisable is sent but OnDestroy never is, though Unity sends it to scripts of
            // destroyed objects that were once active.
            List<GameObject> tree = Tree(go);
            foreach (GameObject g in tree)
                if (g.activeInHierarchy)
                    foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                        if (b.awoken && b.enabled) Send(b, "OnDisable");
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            foreach (GameObject g in tree)
            {
                objects.Remove(g);
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
        }

        // Instantiate: copies the hierarchy with each component's fields; references into the copied
        // hierarchy point at the copies.
        internal static Object Copy(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position ?? source.transform.position;
            copy.transform.rotation = rotation ?? source.transform.rotation;
            foreach (Object o in map.Values)
                if (o is Component c) Remap(c, map);
            if (!building && copy.activeInHierarchy) AwakenAll(Tree(copy, true));
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component clone = (Component)c.CloneShallow();
                go.Attach(clone);
                clone.Cloned();
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    Object mapped;
                    if (value is Object o && map.TryGetValue(o, out mapped)) f.SetValue(c, mapped);
                    else if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        Array copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out mapped)) copy.SetValue(mapped, i);
                        f.SetValue(c, copy);
                    }
                }
        }

        // The engine's own movers: rigidbodies, navigation agents and animation clocks.
        static void Movers()
        {
            float dt = Time.deltaTime;
            foreach (GameObject go in objects.Where(g => g.activeInHierarchy).ToList())
                foreach (Component c in go.components.ToList())
                {
                    if (c is Rigidbody rb) rb.Move(dt);
                    else if (c is AI.NavMeshAgent agent) agent.Move(dt);
                    else if (c is Animation anim && anim.enabled) anim.Advance(dt);
                }
        }
    }
}
