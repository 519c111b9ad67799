// Stand-in for the Unity engine, not the engine: objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model: objects, components and a transform tree whose positions are
    /// plain offsets. Object here has no overloaded equality, so a destroyed object never compares
    /// equal to null, unlike Unity, where it does.
    /// </summary>
    public class Object
    {
        string m_Name;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : m_Name; }
            set
            {
                if (this is Component c)
                {
                    c.gameObject.name = value;
                }
                else
                {
                    m_Name = value;
                }
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Clone(original, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Clone(original, parent, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The rotation argument is ignored here, unlike Unity, which gives the copy that
            // rotation too.
            return Clone(original, null, position);
        }

        static T Clone<T>(T original, Transform parent, Vector3? position) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Engine.Copy(source, map);
            copy.name = source.name + "(Clone)";
            if (parent != null)
            {
                Vector3 local = source.transform.position;
                copy.transform.parent = parent;
                copy.transform.position = parent.position + local;
            }
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
            }
            Engine.Wake(copy);
            return (T)map[original];
        }

        public static void Destroy(Object obj)
        {
            // Destroying a component here takes down its whole object, unlike Unity, which removes
            // only that component.
            Engine.DestroyTree(obj as GameObject ?? ((Component)obj).gameObject);
        }

        /// <summary>
        /// Keeps the whole root object of a component or object across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            // Unity only accepts a root object or a component on one and warns otherwise; this
            // stub climbs to the root instead.
            GameObject o = target as GameObject ?? ((Component)target).gameObject;
            while (o.transform.parent != null)
            {
                o = o.transform.parent.gameObject;
            }
            o.kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        internal bool kept;
        internal bool prefab;

        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        /// <summary>
        /// Made while a scene is built, it belongs to that scene; made outside every scene, it is
        /// a prefab: no messages, and no lookup finds it.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            prefab = !Engine.building;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        internal bool IsPrefab
        {
            get
            {
                Transform t = transform;
                while (t.parent != null)
                {
                    t = t.parent;
                }
                return t.gameObject.prefab;
            }
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in required.types.Where(t => t != null && GetComponent(t) == null))
                {
                    AddComponent(t);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.Added(c);
            return c;
        }

        Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return default(T);
            }
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found != null)
                {
                    break;
                }
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was == activeInHierarchy)
            {
                return;
            }
            // Pooled sound objects say nothing: their sound line does.
            if (GetComponent<AudioSource>() == null)
            {
                Engine.Print("object", this, value ? "shown" : "hidden");
            }
            Activated(value);
        }

        void Activated(bool active)
        {
            foreach (Component c in components.ToList())
            {
                Engine.Activated(c, active);
            }
            foreach (Transform child in transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Activated(active);
                }
            }
        }

        /// <summary>
        /// Calls the named method on every component of this object that has one.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToList())
            {
                Engine.Send(c, methodName);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null here, unlike Unity, which throws.
            return Engine.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool awake;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (awake && gameObject.activeInHierarchy && !gameObject.IsPrefab)
                {
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        internal bool Running => m_Enabled && !gameObject.destroyed && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Returns nothing here, unlike Unity, which returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartRoutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopRoutines(this);
        }

        /// <summary>
        /// Calls the named method, at any access level, after the delay in seconds.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Engine.Invoke(this, methodName, time);
        }
    }

    public class Transform : Component
    {
        Transform m_Parent;
        Vector3 m_LocalPosition;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            // The parent's rotation and scale never enter here, unlike Unity, where both change
            // the world position.
            get { return m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
            set { m_LocalPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        /// <summary>
        /// Setting the parent keeps the world position.
        /// </summary>
        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                Vector3 world = position;
                m_Parent?.children.Remove(this);
                m_Parent = value;
                m_Parent?.children.Add(this);
                position = world;
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }
}
