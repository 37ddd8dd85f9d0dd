// Stand-in for the game engine's Object (not the engine itself): destroy, instantiate, null checks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object obj) { return !IsNull(obj); }

        private static bool IsNull(Object obj) { return ReferenceEquals(obj, null) || obj.Dead; }

        /// <summary>Destroyed, or a component of a destroyed object.</summary>
        internal virtual bool Dead { get { return destroyed; } }

        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        /// <summary>
        /// Equals is plain reference identity in this stub, so a destroyed object is not Equal to
        /// null here, unlike Unity, whose Equals treats a destroyed object as equal to null just as
        /// its == does.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Returns only the name in this stub, while Unity's ToString adds the type in parentheses
        /// after the name.
        /// </summary>
        public override string ToString() { return name; }

        /// <summary>Takes effect at the end of the frame, or once t seconds of scaled time have passed.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (!IsNull(obj)) Host.destroyQueue.Add((obj, Time.time + t));
        }

        /// <summary>Copies the object with its children; references into the copied hierarchy point into the copy.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(original, map);
            clone.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is MonoBehaviour) CopyFields((MonoBehaviour)pair.Key, (MonoBehaviour)pair.Value, map);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Host.Register(clone);
            Host.AwakeTree(clone);
            return clone;
        }

        private static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(original.name, false) { tag = original.tag, activeSelf = original.activeSelf };
            map[original] = clone;
            map[original.transform] = clone.transform;
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localRotation = original.transform.localRotation;
            foreach (Component component in original.components)
            {
                if (component is Transform) continue;
                Component copy = component is MonoBehaviour
                    ? (Component)Activator.CreateInstance(component.GetType())
                    : component.CloneComponent();
                if (component is Behaviour) ((Behaviour)copy).enabled = ((Behaviour)component).enabled;
                copy.go = clone;
                copy.destroyed = false;
                clone.components.Add(copy);
                map[component] = copy;
            }
            foreach (Transform child in original.transform.children)
                CloneTree(child.gameObject, map).transform.SetParentLocal(clone.transform);
            return clone;
        }

        private static void CopyFields(MonoBehaviour source, MonoBehaviour target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo field in Host.SerializedFields(source.GetType()))
                field.SetValue(target, Remap(field.GetValue(source), map));
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object && map.TryGetValue((Object)value, out Object copy)) return copy;
            if (value is Array)
            {
                var array = (Array)((Array)value).Clone();
                for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
                return array;
            }
            if (value is IList)
            {
                var list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value) list.Add(Remap(item, map));
                return list;
            }
            return value;
        }
    }
}
