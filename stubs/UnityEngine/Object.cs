// Stand-in for UnityEngine's Object: names, Unity null semantics, Instantiate and Destroy (Unity is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        static bool Dead(Object o) => o is null || o.destroyed;

        public static implicit operator bool(Object o) => !Dead(o);

        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

        // Copies the hierarchy and the serialised fields, then puts the copy in the scene and wakes it.
        public static Object Instantiate(Object original)
        {
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = Copy(src, map);
            foreach (var p in map.ToArray())
            {
                if (p.Key is Component c && !(c is Transform))
                    CopyFields(c, p.Value, map);
            }
            copy.name += "(Clone)";
            copy.AddRoot();
            EngineLoop.Refresh(copy);
            return map[original];
        }

        static GameObject Copy(GameObject s, Dictionary<Object, Object> map)
        {
            var d = new GameObject(s.name, false) { layer = s.layer, active = s.active };
            d.transform.localPosition = s.transform.localPosition;
            d.transform.localScale = s.transform.localScale;
            map[s] = d;
            map[s.transform] = d.transform;
            foreach (var c in s.comps.ToArray())
            {
                if (!(c is Transform))
                    map[c] = d.AddComponent(c.GetType());
            }
            foreach (Transform t in s.transform)
                Copy(t.gameObject, map).transform.SetParent(d.transform);
            return d;
        }

        // Fields Unity serialises: public ones not [NonSerialized], and [SerializeField] ones; delegates are not.
        static void CopyFields(Object s, Object d, Dictionary<Object, Object> map)
        {
            for (var t = s.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        f.SetValue(d, Remap(f.GetValue(s), map));
                    }
                }
            }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o)
                return map.TryGetValue(o, out var m) ? m : v;
            if (v is Array a)
            {
                a = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++)
                    a.SetValue(Remap(a.GetValue(i), map), i);
                return a;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l)
                    n.Add(Remap(e, map));
                return n;
            }
            // A plain class instance in a field is handed to the copy as the same object here,
            // whereas Unity's serialisation gives each clone its own copy of a [Serializable]
            // class.
            return v;
        }

        // Immediate: the object (and its hierarchy) leaves the scene and compares equal to null.
        public static void Destroy(Object o)
        {
            // Unity's Destroy waits until the end of the current frame; this stub ends the object
            // at once.
            if (!o)
                return;
            if (o is GameObject g)
            {
                g.transform.Detach();
                EngineLoop.Kill(g);
            }
            else if (o is Component c)
            {
                c.gameObject.comps.Remove(c);
                EngineLoop.Kill(c);
            }
            else
            {
                o.destroyed = true;
            }
        }

        /// <summary>
        /// Does nothing in this stub; in Unity it keeps the object alive when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return GameObject.All().Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<T>().FirstOrDefault();
        }
    }
}
