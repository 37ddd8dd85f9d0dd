// Stand-in for the game engine's GameObject (not the engine itself): name, tag, active state, components.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool activeSelf = true;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            if (register) Host.Register(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only Awake runs here, on activation; OnEnable and OnDisable are never called, whereas
        /// Unity calls them when the active state changes.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Host.AwakeTree(this);
        }

        public bool CompareTag(string otherTag) { return tag == otherTag; }

        public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }

        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }

        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { go = this };
            components.Add(component);
            Host.AwakeTree(this);
            return component;
        }

        public void SendMessage(string methodName, object value = null)
        {
            Host.SendToAll(this, methodName, value, false);
        }

        public void SendMessageUpwards(string methodName, object value = null)
        {
            for (Transform t = transform; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value);
        }

        public void BroadcastMessage(string methodName, object value = null)
        {
            SendMessage(methodName, value);
            foreach (Transform child in transform.children.ToList()) child.gameObject.BroadcastMessage(methodName, value);
        }

        /// <summary>
        /// An undefined tag gives an empty array here, whereas Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.sceneObjects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
    }
}
