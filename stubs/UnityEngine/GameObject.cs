// Stand-in for the Unity engine: GameObject, its components, Find and messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private readonly Transform ownTransform;
        private bool active = true;
        /// <summary>A prefab: held by the scene's fields, never live itself, copied by Instantiate.</summary>
        internal bool isAsset;
        internal bool keptOnLoad;

        /// <summary>
        /// Any string can be assigned here, unlike Unity, which throws for a tag that is not
        /// defined in its tag list.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            ownTransform = new Transform();
            ownTransform.owner = this;
            components.Add(ownTransform);
            isAsset = !inScene;
            if (inScene) Engine.AddRoot(this);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        internal bool activeInHierarchy
        {
            get
            {
                for (Transform t = ownTransform; t != null; t = t.parent)
                    if (!t.gameObject.active) return false;
                return true;
            }
        }

        /// <summary>Live in the running scene: not destroyed, not part of a prefab.</summary>
        internal bool InScene { get { return !destroyed && !transform.root.gameObject.isAsset; } }

        internal void SetActiveSilently(bool value) { active = value; }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (!InScene) return;
            // Activation only wakes scripts that have not yet had Awake; no OnEnable or OnDisable
            // is sent, as Unity would.
            if (value) Engine.WakeHierarchy(this);
            else foreach (GameObject go in Engine.Hierarchy(this)) go.StopCoroutines();
        }

        internal void StopCoroutines()
        {
            foreach (Component c in components)
                if (c is MonoBehaviour mb) mb.coroutines.Clear();
        }

        public Component AddComponent(Type type)
        {
            return AddComponentInternal(type, true);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponentInternal(typeof(T), true);
        }

        internal Component AddComponentInternal(Type type, bool wake)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            if (c is MonoBehaviour script) Copier.SerializedDefaults(script);
            components.Add(c);
            if (wake && c is MonoBehaviour mb && InScene && activeInHierarchy && Engine.DeferAwake == 0)
                Engine.Wake(mb);
            else if (wake && c is AudioSource source && InScene && activeInHierarchy && Engine.DeferAwake == 0)
                source.Awake();
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return null;
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            foreach (GameObject go in Engine.Hierarchy(this))
            {
                if (!go.activeInHierarchy) continue;
                T t = go.GetComponent<T>();
                if (t != null) return t;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            var found = new List<T>();
            foreach (GameObject go in Engine.Hierarchy(this))
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t && !c.destroyed) found.Add(t);
            return found.ToArray();
        }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        /// <summary>The first active object of that name, in hierarchy order; "a/b" names a path.</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject root in Engine.Roots())
                {
                    if (root.name != parts[0] || !root.activeSelf) continue;
                    Transform t = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Engine.AllObjects().FirstOrDefault(go => go.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag no object carries simply gives null here; Unity throws when the tag is not
            // defined at all.
            return Engine.AllObjects().FirstOrDefault(go => go.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.AllObjects().Where(go => go.tag == tag).ToArray();
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Deliver(methodName, null, false, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Deliver(methodName, value, true, options);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            Broadcast(methodName, null, false, options);
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            Broadcast(methodName, parameter, true, options);
        }

        private void Broadcast(string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject go in Engine.Hierarchy(this).ToList())
                if (go.activeInHierarchy) received |= go.Deliver(methodName, value, hasValue, SendMessageOptions.DontRequireReceiver);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.Log("BroadcastMessage " + methodName + " has no receiver!");
        }

        /// <summary>Calls the method of that name on every script of this object, private ones too.</summary>
        private bool Deliver(string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                {
                    if (!(c is MonoBehaviour) || c.destroyed) continue;
                    MethodInfo m = Messages.Find(c.GetType(), methodName, value);
                    if (m == null) continue;
                    received = true;
                    object[] args = m.GetParameters().Length == 0 ? null : new[] { hasValue ? value : null };
                    Engine.Invoke(c, m, args);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            return received;
        }
    }

    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

        public static MethodInfo Find(Type type, string name, object value)
        {
            MethodInfo[] methods;
            if (!cache.TryGetValue((type, name), out methods))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract));
                methods = list.ToArray();
                cache[(type, name)] = methods;
            }
            MethodInfo best = null;
            foreach (MethodInfo m in methods)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                    return m;
                if (ps.Length == 0 && best == null) best = m;
            }
            return best;
        }
    }
}
