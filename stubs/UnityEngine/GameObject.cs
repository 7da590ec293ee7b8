// Stand-in for UnityEngine's GameObject and the scene's list of root objects (Unity is not available here).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal List<Component> comps = new List<Component>();
        internal bool active = true;
        internal bool isRoot;
        public int layer;

        public GameObject(string name) : this(name, true)
        {
        }

        // Objects of views are made with scene = false: they stay out of the scene until instantiated.
        internal GameObject(string name, bool scene)
        {
            this.name = name;
            Component.next = this;
            transform = new Transform();
            comps.Add(transform);
            if (scene)
                AddRoot();
        }

        public Transform transform { get; }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        internal bool InScene => transform.root.gameObject.isRoot;

        internal void AddRoot()
        {
            roots.Add(this);
            isRoot = true;
        }

        public void SetActive(bool value)
        {
            active = value;
            EngineLoop.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component.next = this;
            var c = (Component)Activator.CreateInstance(type, true);
            comps.Add(c);
            EngineLoop.Wake(c);
            return c;
        }

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, includeInactive, true);
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool all, bool self)
        {
            if (self || all || active)
            {
                list.AddRange(comps.OfType<T>());
                foreach (var t in transform.children)
                    t.gameObject.Collect(list, all, false);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t is not null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default;
        }

        // Calls the method (public or private, no argument or one) on every component that has it.
        public void SendMessage(string method, object arg = null)
        {
            // Silent here when no component has the method; Unity's default options log an error
            // then.
            foreach (var c in comps.ToArray())
                EngineLoop.Call(c, method, arg);
        }

        /// <summary>
        /// Only exact names match here, so a name with '/' finds nothing unless an object bears it;
        /// Unity's Find reads '/' as a path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => All().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        // Every in-scene object, depth-first from the roots.
        internal static IEnumerable<GameObject> All() => roots.ToArray().SelectMany(r => r.Tree());

        IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.ToArray().SelectMany(t => t.gameObject.Tree()));
    }
}
