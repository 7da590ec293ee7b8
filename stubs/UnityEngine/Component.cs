// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour (Unity is not available here).
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        // The object that the component being made belongs to, read before the subclass constructor runs.
        internal static GameObject next;
        internal bool awake;

        protected Component()
        {
            gameObject = next;
        }

        public GameObject gameObject { get; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField]
        bool _enabled = true;
        internal bool on;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                EngineLoop.Wake(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// An inactive object's coroutine still runs to its first yield here and is dropped next
        /// frame; Unity refuses to start it and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartRoutine(this, routine);

        public void StopAllCoroutines() => EngineLoop.StopRoutines(this);
    }
}
