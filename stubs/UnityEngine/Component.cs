// Stand-in for the game engine's Component, Behaviour and MonoBehaviour (not the engine itself).
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        internal override bool Dead { get { return destroyed || go.destroyed; } }

        internal virtual Component CloneComponent() { return (Component)MemberwiseClone(); }

        public bool CompareTag(string otherTag) { return go.CompareTag(otherTag); }
        public T GetComponent<T>() { return go.GetComponent<T>(); }

        /// <summary>Searches this object and its children, active ones only.</summary>
        public T GetComponentInChildren<T>()
        {
            if (!go.activeInHierarchy) return default(T);
            T found = go.GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform.children)
            {
                found = child.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>Searches this object and its parents, active ones only.</summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent<T>() : default(T);
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>
        /// A method name that no script defines is ignored silently here, whereas Unity's default
        /// RequireReceiver option logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }
        public void SendMessageUpwards(string methodName, object value = null) { go.SendMessageUpwards(methodName, value); }
        public void BroadcastMessage(string methodName, object value = null) { go.BroadcastMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting this calls no OnEnable or OnDisable here, whereas Unity runs them when enabled
        /// changes.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awakened;
        internal bool started;

        /// <summary>
        /// This starts even on an inactive object, whereas Unity refuses and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            if (coroutine.Advance()) Host.coroutines.Add(coroutine);
            return coroutine;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
