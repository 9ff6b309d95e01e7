// Stand-in for UnityEngine's GameObject (Unity is not on this machine): holds a Transform and components, activation with Unity's messages, tag and layer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool dontDestroyOnLoad;
        internal bool destroying;
        private readonly Transform _transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(typeof(Transform), name)
        {
        }

        public GameObject(string name, params Type[] components) : this(TransformTypeOf(components), name)
        {
            foreach (var type in components)
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                {
                    AddComponent(type);
                }
            }
        }

        private GameObject(Type transformType, string name)
        {
            this.name = name;
            _transform = (Transform)CreateComponent(transformType);
            Attach(_transform);
            all.Add(this);
        }

        internal static GameObject CreateBare(string name, Type transformType) => new GameObject(transformType, name);

        private static Type TransformTypeOf(Type[] types)
        {
            foreach (var type in types)
            {
                if (typeof(Transform).IsAssignableFrom(type))
                {
                    return type;
                }
            }
            return typeof(Transform);
        }

        public Transform transform => _transform;

        public GameObject gameObject => this;

        /// <summary>
        /// Any int is stored as the layer in this stub. Unity only takes layers 0 to 31 and logs an
        /// error for any other value.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// Any string is accepted as a tag in this stub. Unity throws when the tag is not defined
        /// in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool activeSelf => activeSelfValue;

        public bool activeInHierarchy
        {
            get
            {
                var parent = _transform.parent;
                return activeSelfValue && !destroying && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// This stub matches the whole name against active objects in creation order. Unity also
        /// reads a name containing '/' as a path through the hierarchy, which this stub does not.
        /// </summary>
        public static GameObject Find(string name)
        {
            return all.Find(go => go.activeInHierarchy && go.name == name);
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue != value)
            {
                activeSelfValue = value;
                RefreshTree();
            }
        }

        // Sends Awake/OnEnable/OnDisable down the hierarchy where the active state changed.
        internal void RefreshTree()
        {
            foreach (var c in components.ToArray())
            {
                if (c is Behaviour b)
                {
                    b.RefreshState();
                }
            }
            foreach (var child in _transform.children.ToArray())
            {
                child.gameObject.RefreshTree();
            }
        }

        internal static Component CreateComponent(Type type) => (Component)Activator.CreateInstance(type, true);

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            if (c is Behaviour b)
            {
                EngineLoop.Register(b);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                Debug.LogError("Can't add a " + componentType.Name + " to " + name + ": it already has a Transform.");
                return null;
            }
            // A required abstract type (such as Collider) is left for the scene to add, as a concrete one.
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!req.m_Type0.IsAbstract && GetComponent(req.m_Type0) == null)
                {
                    AddComponent(req.m_Type0);
                }
            }
            var c = CreateComponent(componentType);
            Attach(c);
            if (c is Behaviour b)
            {
                b.RefreshState();
            }
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (var c in components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            CollectInChildren(found, includeInactive, true);
            return found.Count > 0 ? found[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            CollectInChildren(found, includeInactive, false);
            return found.ToArray();
        }

        private bool CollectInChildren<T>(List<T> found, bool includeInactive, bool first)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return false;
            }
            foreach (var c in components)
            {
                if (c is T t)
                {
                    found.Add(t);
                    if (first)
                    {
                        return true;
                    }
                }
            }
            foreach (var child in _transform.children)
            {
                if (child.gameObject.CollectInChildren(found, includeInactive, first) && first)
                {
                    return true;
                }
            }
            return false;
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (var t = _transform; t != null; t = t.parent)
            {
                var go = t.gameObject;
                if (includeInactive || go.activeInHierarchy)
                {
                    var c = go.GetComponent<T>();
                    if (c != null)
                    {
                        return c;
                    }
                }
            }
            return default;
        }
    }
}
