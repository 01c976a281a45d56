// Stand-in for the Unity engine: the base of every engine object, with Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// An engine object counts as null once it is destroyed: both the bool conversion and == treat
    /// it like a null reference, while Destroy only queues the object with Engine. Instantiate
    /// passes GameObjects and components to Copier. Copier rebuilds the hierarchy and maps each old
    /// object to its copy. It then copies fields through that map and wakes the copy once, after
    /// all components exist.
    /// </summary>
    public class Object
    {
        private string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            if (other == null) return destroyed;
            Object o = other as Object;
            return !ReferenceEquals(o, null) && this == o;
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static Object Instantiate(Object original)
        {
            return Copier.Instantiate(original, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Copier.Instantiate(original, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            if (obj) Engine.QueueDestroy(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go) go.transform.root.gameObject.keptOnLoad = true;
        }
    }

    /// <summary>Copies a GameObject with its children and components, as Instantiate does.</summary>
    internal static class Copier
    {
        public static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object plain = (Object)Activator.CreateInstance(original.GetType());
                CopyFields(original, plain, null, true);
                plain.name = original.name + "(Clone)";
                return plain;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Engine.DeferAwake++;
            GameObject copy;
            try
            {
                copy = CopyObject(source, null, map);
                copy.name = source.name + "(Clone)";
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
                foreach (var pair in map)
                {
                    if (pair.Key is Component from && !(from is Transform))
                    {
                        CopyFields(from, (Component)pair.Value, map, !(from is MonoBehaviour));
                        if (from is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
                    }
                }
            }
            finally
            {
                Engine.DeferAwake--;
            }
            Engine.WakeHierarchy(copy);
            if (original is Component c) return (Object)map[c];
            return copy;
        }

        private static GameObject CopyObject(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, true);
            copy.SetActiveSilently(source.activeSelf);
            map[source] = copy;
            copy.tag = source.tag;
            copy.layer = source.layer;
            Transform st = source.transform, ct = copy.transform;
            map[st] = ct;
            if (parent != null) ct.SetParentRaw(parent);
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            foreach (Component comp in source.components)
            {
                if (comp is Transform || comp.destroyed) continue;
                map[comp] = copy.AddComponentInternal(comp.GetType(), false);
            }
            foreach (Transform child in st.children.ToArray())
                CopyObject(child.gameObject, ct, map);
            return copy;
        }

        /// <summary>
        /// Scripts get their public fields copied, as Unity serializes them; the engine's own
        /// components get all their state but what is marked NonSerialized.
        /// </summary>
        internal static void CopyFields(object from, object to, Dictionary<object, object> map, bool allFields)
        {
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                 && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    // Scripts get only their public fields here, so a private field marked
                    // SerializeField keeps its default in the clone, unlike Unity, which copies
                    // it.
                    if (!allFields && !f.IsPublic) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        /// <summary>
        /// As Unity's serialization leaves them, a script's public strings, arrays and lists start
        /// empty rather than null.
        /// </summary>
        internal static void SerializedDefaults(MonoBehaviour script)
        {
            for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || f.GetValue(script) != null) continue;
                    if (f.FieldType == typeof(string)) f.SetValue(script, "");
                    else if (f.FieldType.IsArray && f.FieldType.GetArrayRank() == 1) f.SetValue(script, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(script, Activator.CreateInstance(f.FieldType));
                }
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object o)
                return map != null && map.TryGetValue(o, out object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                if (copy.Rank == 1)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            // Any other reference, such as a plain class or a Dictionary, is shared by the
            // original and the copy. Unity instead gives the clone its own copy of a serializable
            // class and leaves unserialized types at their defaults.
            return value;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Builds the object with new T() alone, so no Awake or OnEnable runs, unlike Unity's
        /// CreateInstance, which calls both.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }
}
