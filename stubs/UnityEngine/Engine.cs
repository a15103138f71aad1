// Stand-in for the Unity player, not the real engine: the frame driver. It keeps the scene's objects,
// builds registered scenes, runs Awake/Start/Update as Unity does, feeds Input and Time, and lists
// what a renderer would draw.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int building;
        static string nextScene;

        public static bool Quitted { get; internal set; }
        public static string CurrentScene { get; private set; }

        // Forgets every object and scene, as a fresh start of the player.
        public static void Reset()
        {
            objects.Clear(); behaviours.Clear(); pendingAwake.Clear(); kept.Clear(); scenes.Clear();
            building = 0; nextScene = null; Quitted = false; CurrentScene = null;
            Input.Clear(); Input.SetMouse(Vector3.zero, false); Input.EndFrame();
            Time.deltaTime = 0; Screen.fullScreen = false; Screen.showCursor = true;
            Random.seed = 1;
        }

        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        // Builds a scene at once (the player's first scene).
        public static void Start(string name)
        {
            CurrentScene = name;
            Build(scenes.First(s => s.Key == name).Value);
        }

        // Runs a builder as a scene file would be loaded: components get their fields first, Awake after.
        public static void Build(Action builder)
        {
            building++;
            try { builder(); }
            finally { building--; }
            if (building == 0)
            {
                while (pendingAwake.Count > 0)
                {
                    MonoBehaviour mb = pendingAwake[0];
                    pendingAwake.RemoveAt(0);
                    CallAwake(mb);
                }
            }
        }

        // A prefab is kept out of the scene: no Awake, no Update.
        public static void MakePrefab(GameObject go)
        {
            foreach (GameObject g in Hierarchy(go))
            {
                g.prefab = true;
                objects.Remove(g);
                foreach (Component c in g.components)
                {
                    behaviours.Remove(c as MonoBehaviour);
                    pendingAwake.Remove(c as MonoBehaviour);
                }
            }
        }

        public static GameObject Find(string name) { return objects.FirstOrDefault(o => o.name == name); }

        public static void SetMouse(float x, float y, bool down) { Input.SetMouse(new Vector3(x, y, 0), down); }
        public static void TypeText(string text) { Input.inputString += text; }
        public static void PressKey(KeyCode key) { Input.keys.Add(key); }

        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Input.BeginFrame();
            List<MonoBehaviour> list = behaviours.ToList();
            foreach (MonoBehaviour mb in list)
            {
                if (Runs(mb) && !mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            // Only Start and Update are sent; Unity also sends LateUpdate after every Update pass.
            foreach (MonoBehaviour mb in list)
            {
                if (Runs(mb) && mb.started)
                    Call(mb, "Update");
            }
            foreach (AudioSource a in Components<AudioSource>())
                a.Advance(dt);
            Input.EndFrame();
            if (nextScene != null)
            {
                string s = nextScene;
                nextScene = null;
                foreach (GameObject go in objects.Where(o => o.transform.parent == null && !kept.Contains(o)).ToList())
                    Destroy(go);
                Start(s);
            }
        }

        // The renderer stand-in: one line per visible thing on the screen, top to bottom, then the
        // playing sounds.
        public static string Listing()
        {
            var lines = new List<Tuple<Vector3, string>>();
            foreach (GameObject go in objects.Where(o => o.activeInHierarchy))
            {
                Renderer r = go.GetComponent<Renderer>();
                Vector3 p = go.transform.position;
                if (r == null || !r.enabled || p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height)
                    continue;
                string d = go.components.Select(c => c.Describe()).FirstOrDefault(s => s != null);
                if (d != null)
                    lines.Add(Tuple.Create(go.transform.position, d));
            }
            var sb = new StringBuilder();
            foreach (var l in lines.OrderByDescending(l => l.Item1.y).ThenBy(l => l.Item1.x))
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "({0:0.#}, {1:0.#}) {2}", l.Item1.x, l.Item1.y, l.Item2));
            foreach (ParticleSystem p in Components<ParticleSystem>().Where(p => p.isPlaying))
                sb.AppendLine("particles " + p.name);
            foreach (AudioSource a in Components<AudioSource>().Where(a => a.isPlaying))
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "sound {0}{1} volume {2:0.##}{3}",
                    a.clip == null ? "-" : a.clip.name, a.loop ? " loop" : "", a.volume, a.mute ? " muted" : ""));
            return sb.ToString();
        }

        public static IEnumerable<T> Components<T>() where T : Component
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        internal static string Alpha(Color c)
        {
            return c.a < 1 ? " alpha " + c.a.ToString("0.##", CultureInfo.InvariantCulture) : "";
        }

        internal static void LoadLevel(string name) { nextScene = name; }
        internal static void LoadLevel(int index) { nextScene = scenes[index].Key; }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Created(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || c.gameObject.prefab)
                return;
            behaviours.Add(mb);
            if (building > 0)
                pendingAwake.Add(mb);
            else
                CallAwake(mb);
        }

        internal static void KeepOnLoad(Object target)
        {
            // Climbs to the root and keeps that, so a child works here; Unity keeps only root
            // objects and warns when given a child.
            Transform t = target is GameObject ? ((GameObject)target).transform : ((Component)target).transform;
            while (t.parent != null)
                t = t.parent;
            kept.Add(t.gameObject);
        }

        /// <summary>
        /// Takes effect at once, so the object compares equal to null straight away and no
        /// OnDestroy runs; Unity defers destruction until after the current Update loop and calls
        /// OnDestroy.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj is GameObject)
            {
                GameObject root = (GameObject)obj;
                root.transform.SetParent(null);
                foreach (GameObject g in Hierarchy(root))
                {
                    g.destroyedObj = true;
                    objects.Remove(g);
                    kept.Remove(g);
                    foreach (Component c in g.components)
                        Forget(c);
                }
            }
            else if (obj is Component)
            {
                Component c = (Component)obj;
                c.gameObject.components.Remove(c);
                Forget(c);
            }
        }

        // Unity's Instantiate: clones the whole hierarchy, re-points references that lead inside it,
        // gives each clone its own mesh and runs Awake on the clone at once.
        internal static Object Clone(Object original)
        {
            GameObject root = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneObject(root, map);
            foreach (Component c in Hierarchy(copy).SelectMany(g => g.components).ToList())
            {
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(c, Remap(f.GetValue(c), map));
                }
            }
            foreach (Component c in Hierarchy(copy).SelectMany(g => g.components).ToList())
                Created(c);
            return map[original];
        }

        static GameObject CloneObject(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name + (src.transform.parent == null ? "(Clone)" : ""));
            go.active = src.active;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components.Where(c => !(c is Transform)))
            {
                // Copies every field, private ones included; Unity's Instantiate copies only
                // serialized fields, so a private field without SerializeField starts from its
                // initializer in the clone.
                Component copy = (Component)c.ShallowCopy();
                MonoBehaviour mb = copy as MonoBehaviour;
                if (mb != null)
                    mb.awoken = mb.started = false;
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CloneObject(child.gameObject, map);
                cc.transform.SetParent(go.transform);
                cc.transform.localPosition = child.localPosition;
            }
            go.transform.localPosition = src.transform.localPosition;
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (o != null && map.ContainsKey(o))
                return map[o];
            if (value is Mesh)
                return ((Mesh)value).Copy();
            Object[] arr = value as Object[];
            if (arr != null)
            {
                Array copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                    copy.SetValue(Remap(arr[i], map), i);
                return copy;
            }
            return value;
        }

        static void Forget(Component c)
        {
            c.destroyedObj = true;
            MonoBehaviour mb = c as MonoBehaviour;
            behaviours.Remove(mb);
            pendingAwake.Remove(mb);
        }

        static List<GameObject> Hierarchy(GameObject root)
        {
            var list = new List<GameObject> { root };
            foreach (Transform child in root.transform.children.ToList())
                list.AddRange(Hierarchy(child.gameObject));
            return list;
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyedObj && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Runs Awake whether or not the object is active; Unity holds Awake back for an inactive
        /// object until it is first activated.
        /// </summary>
        static void CallAwake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyedObj)
                return;
            mb.awoken = true;
            Call(mb, "Awake");
        }

        static void Call(MonoBehaviour mb, string message)
        {
            Type type = mb.GetType();
            string key = type.FullName + "." + message;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = m;
            }
            if (m != null)
            {
                // An exception in Awake, Start or Update ends this frame here with its own stack
                // trace; Unity logs it and goes on with the other scripts.
                try { m.Invoke(mb, null); }
                catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
        }
    }
}
