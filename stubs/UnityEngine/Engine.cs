// Stand-in for the Unity engine, not the engine: the frame loop, scenes, messages and coroutines that
// the game's scripts rely on, and the few calls the host and the tests use to drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public string method;
            public long frame;
            public double at;
            public bool stopped;
        }

        static readonly List<string> sceneNames = new List<string>();
        static readonly List<Action> sceneBuilders = new List<Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly System.Random random = new System.Random();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> buttons = new HashSet<string>();

        internal static bool building;
        static List<Component> toWake = new List<Component>();
        static int pendingScene = -1;
        static AsyncOperation pendingOperation;
        internal static int activeScene = -1;
        static long frames;

        public static float FrameTime = 0.02f;
        public static bool QuitRequested { get; internal set; }

        internal static double time => frames * (double)FrameTime;
        internal static System.Random Random => random;

        /// <summary>
        /// The live objects: made for a scene or instantiated, not destroyed, and not prefabs.
        /// </summary>
        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.IsPrefab).ToList();

        public static void RegisterScene(string name, Action build)
        {
            sceneNames.Add(name);
            sceneBuilders.Add(build);
        }

        public static void SetLayer(int index, string name)
        {
            layers[name] = index;
        }

        public static void SetAxis(string axis, float value)
        {
            axes[axis] = value;
        }

        /// <summary>
        /// The button is down for the next frame only.
        /// </summary>
        public static void PressButton(string button)
        {
            buttons.Add(button);
        }

        public static AudioClip BlankClip(string name, float length)
        {
            return new AudioClip { name = name, length = length };
        }

        public static void Reset()
        {
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList())
            {
                DestroyTree(root);
            }
            routines.Clear();
            sceneNames.Clear();
            sceneBuilders.Clear();
            layers.Clear();
            axes.Clear();
            buttons.Clear();
            pendingScene = -1;
            activeScene = -1;
            frames = 0;
            QuitRequested = false;
        }

        public static void Step()
        {
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                Load(index);
                pendingOperation.isDone = true;
            }
            frames++;

            bool started = true;
            while (started)
            {
                started = false;
                foreach (MonoBehaviour m in Live().OfType<MonoBehaviour>())
                {
                    if (m.awake && !m.started && m.Running)
                    {
                        m.started = true;
                        started = true;
                        Send(m, "Start");
                    }
                }
            }

            foreach (Rigidbody2D body in Live().OfType<Rigidbody2D>())
            {
                body.transform.position += (Vector3)(body.velocity * FrameTime);
            }
            Send(Live(), "Update");

            foreach (Routine r in routines.ToList())
            {
                if (r.method != null && time + 1e-6 >= r.at)
                {
                    routines.Remove(r);
                    if (!r.owner.gameObject.destroyed)
                    {
                        Send(r.owner, r.method);
                    }
                }
            }
            foreach (Routine r in routines.ToList())
            {
                if (!r.stopped && r.steps != null && frames >= r.frame && time + 1e-6 >= r.at)
                {
                    Advance(r);
                }
            }

            Send(Live(), "LateUpdate");
            buttons.Clear();
        }

        static List<Component> Live()
        {
            return objects.Where(o => !o.IsPrefab && o.activeInHierarchy).SelectMany(o => o.components).ToList();
        }

        static void Send(List<Component> components, string message)
        {
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>())
            {
                if (m.started && m.Running)
                {
                    Send(m, message);
                }
            }
        }

        internal static AsyncOperation RequestLoad(int index)
        {
            pendingScene = index;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        /// <summary>
        /// Unloads every root object not kept by DontDestroyOnLoad, then builds the scene and
        /// awakens what it made once all of it exists.
        /// </summary>
        static void Load(int index)
        {
            foreach (GameObject root in objects.Where(o => o.transform.parent == null && !o.kept && !o.IsPrefab).ToList())
            {
                DestroyTree(root);
            }
            activeScene = index;
            building = true;
            toWake = new List<Component>();
            try
            {
                sceneBuilders[index]();
            }
            finally
            {
                building = false;
            }
            Print("scene", sceneNames[index], "loaded");
            foreach (Component c in toWake)
            {
                if (!c.gameObject.destroyed && c.gameObject.activeInHierarchy)
                {
                    Awake(c);
                }
            }
        }

        internal static void Added(Component c)
        {
            if (building)
            {
                toWake.Add(c);
            }
            else if (!c.gameObject.IsPrefab && c.gameObject.activeInHierarchy)
            {
                Awake(c);
            }
        }

        static void Awake(Component c)
        {
            if (c.awake)
            {
                return;
            }
            c.awake = true;
            Send(c, "Awake");
            if (c is Behaviour b && b.enabled)
            {
                Send(c, "OnEnable");
            }
        }

        /// <summary>
        /// A component's object became active or inactive in the hierarchy.
        /// </summary>
        internal static void Activated(Component c, bool active)
        {
            if (building || c.gameObject.IsPrefab)
            {
                return;
            }
            if (active && !c.awake)
            {
                Awake(c);
                return;
            }
            if (c.awake && (!(c is Behaviour b) || b.enabled))
            {
                Send(c, active ? "OnEnable" : "OnDisable");
            }
            if (!active)
            {
                StopRoutines(c);
            }
        }

        internal static void DestroyTree(GameObject o)
        {
            if (o.destroyed)
            {
                return;
            }
            foreach (Transform child in o.transform.children.ToList())
            {
                DestroyTree(child.gameObject);
            }
            bool active = o.activeInHierarchy;
            foreach (Component c in o.components.ToList())
            {
                if (c.awake && (!(c is Behaviour b) || b.enabled) && active)
                {
                    Send(c, "OnDisable");
                }
                if (c.awake)
                {
                    Send(c, "OnDestroy");
                }
                StopRoutines(c);
            }
            o.destroyed = true;
            o.transform.parent = null;
            objects.Remove(o);
        }

        /// <summary>
        /// Calls a message by name: the most derived method of that name, at any access level.
        /// An exception is printed and the frame goes on, as in the engine's console.
        /// </summary>
        internal static void Send(Component c, string message)
        {
            MethodInfo method = Find(c.GetType(), message);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                Error(c, e.InnerException);
            }
        }

        static void Error(Component c, Exception e)
        {
            Print("error", c.gameObject.name, e.GetType().Name + ": " + e.Message);
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            methods[(type, name)] = found;
            return found;
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Advance(r);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            routines.Add(new Routine { owner = owner, method = method, at = time + delay });
        }

        internal static void StopRoutines(Component owner)
        {
            foreach (Routine r in routines.Where(r => r.owner == owner && r.steps != null).ToList())
            {
                r.stopped = true;
                routines.Remove(r);
            }
        }

        static void Advance(Routine r)
        {
            bool more;
            try
            {
                more = r.steps.MoveNext();
            }
            catch (Exception e)
            {
                Error(r.owner, e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.frame = frames + 1;
            r.at = r.steps.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        /// <summary>
        /// Copies an object with its children and components. Each new component keeps its field
        /// initialisers and takes the original's public and [SerializeField] fields; references to
        /// objects inside the original point inside the copy.
        /// </summary>
        internal static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var pairs = new List<(Component, Component)>();
            GameObject copy = CopyTree(original, map, pairs);
            foreach ((Component from, Component to) in pairs)
            {
                for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        {
                            f.SetValue(to, Remap(f.GetValue(from), map));
                        }
                    }
                }
                if (from is Behaviour b)
                {
                    ((Behaviour)to).m_Enabled = b.m_Enabled;
                }
            }
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, prefab = false };
            copy.activeSelf = original.activeSelf;
            copy.transform.position = original.transform.position;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(made);
                map[c] = made;
                pairs.Add((c, made));
            }
            foreach (Transform child in original.transform.children)
            {
                CopyTree(child.gameObject, map, pairs).transform.parent = copy.transform;
            }
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped))
            {
                return mapped;
            }
            if (value is UnityEngine.Events.UnityEvent e)
            {
                return e.Remapped(map);
            }
            return value;
        }

        internal static void Wake(GameObject o)
        {
            foreach (Component c in o.components.ToList())
            {
                Added(c);
            }
            foreach (Transform child in o.transform.children.ToList())
            {
                Wake(child.gameObject);
            }
        }

        /// <summary>
        /// One printed line for what a player would see or hear; nothing while a scene is being
        /// built or for a prefab.
        /// </summary>
        internal static void Print(string kind, GameObject o, string detail)
        {
            if (!building && !o.IsPrefab)
            {
                Print(kind, o.name, detail);
            }
        }

        internal static void Print(string kind, string name, string detail)
        {
            Console.WriteLine("[" + kind + "] " + name + ": " + detail);
        }

        internal static string Number(float value)
        {
            return value.ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}
