// Stand-in for the Unity engine: Object, the base of everything the engine owns. A destroyed
// object equals null and is false as a bool; Instantiate copies a whole GameObject hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        static bool Alive(Object o) => (object)o != null && !o.destroyed;

        public static implicit operator bool(Object o) => Alive(o);

        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, null, position);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, null);

        /// <summary>
        /// The object is destroyed at the end of the frame, as in the engine.
        /// </summary>
        public static void Destroy(Object obj)
        {
            PlayerLoop.doomed.Add(obj);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.Active().SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        static T Clone<T>(T original, Transform parent, Vector3? position) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            var copy = source.Copy(parent, copies);
            copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            foreach (var pair in copies)
            {
                if (pair.Key is Transform || pair.Key is GameObject) continue;
                // Serialized fields are copied as the engine does: public or [SerializeField], and a
                // reference into the copied hierarchy points at its copy.
                for (var type = pair.Key.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.Attributes.HasFlag(FieldAttributes.NotSerialized) || !field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
                        var value = field.GetValue(pair.Key);
                        field.SetValue(pair.Value, value is Object o && copies.TryGetValue(o, out var mapped) ? mapped : value);
                    }
                }
            }
            return (T)copies[original];
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
