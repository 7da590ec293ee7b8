// Stand-in for UnityEngine's Transform: the hierarchy and positions, without rotation or world scale (Unity is not available here).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal List<Transform> children = new List<Transform>();

        internal Transform()
        {
        }

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            // Sums positions up the chain and ignores the parents' scale, where Unity applies each
            // parent's rotation and scale.
            get { return _parent is null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent is null ? value : value - _parent.position; }
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public Transform root => _parent is null ? this : _parent.root;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        // Keeps localPosition. An in-scene object moved to the top stays in the scene.
        public void SetParent(Transform p)
        {
            bool scene = gameObject.InScene;
            Detach();
            // Unity's SetParent and parent setter keep the world position by default; here
            // localPosition stays, so the world position shifts.
            _parent = p;
            if (p is not null)
            {
                p.children.Add(this);
            }
            else if (scene)
            {
                gameObject.AddRoot();
            }
            EngineLoop.Refresh(gameObject);
        }

        internal void Detach()
        {
            if (_parent is null)
            {
                GameObject.roots.Remove(gameObject);
                gameObject.isRoot = false;
            }
            else
            {
                _parent.children.Remove(this);
            }
            _parent = null;
        }

        // "a/b/c", also under inactive children.
        public Transform Find(string path)
        {
            var t = this;
            foreach (var n in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == n);
                if (t is null)
                    return null;
            }
            return t;
        }

        public Transform FindChild(string name) => Find(name);

        public void Translate(float x, float y, float z) => localPosition += new Vector3(x, y, z);

        public void Translate(Vector3 v) => localPosition += v;
    }
}
