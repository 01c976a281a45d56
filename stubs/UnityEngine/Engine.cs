// Stand-in for the Unity engine: the loop that runs frames, the scene's objects, the life cycle
// of scripts in Unity's order, level loads and quitting. The player and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> callbacks = new Dictionary<(Type, string), MethodInfo>();
        private static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        private static string pendingLevel;
        private static bool quitRequested;
        internal static bool quitCancelled;
        private static GameObject hovered;
        internal static int DeferAwake;

        /// <summary>Where Debug.Log, exceptions, level loads and opened addresses are printed.</summary>
        public static TextWriter Output = Console.Out;
        /// <summary>Builds the objects of a scene by name; the player supplies it.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Game time of one frame, before the time scale.</summary>
        internal const float FrameStep = 0.02f;
        public static bool HasQuit { get; private set; }

        /// <summary>Forgets every object and setting of a run, as a new start of the program does.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToList().SelectMany(Hierarchy).ToList())
            {
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
            }
            roots.Clear();
            destroyQueue.Clear();
            touching.Clear();
            ignored.Clear();
            pendingLevel = null;
            quitRequested = quitCancelled = false;
            HasQuit = false;
            hovered = null;
            DeferAwake = 0;
            Time.Reset();
            Input.Reset();
            GUI.Reset();
            PlayerPrefs.Reload();
            Application.loadedLevelName = "";
        }

        /// <summary>Loads the first scene at once, before any frame.</summary>
        public static void Start(string level)
        {
            LoadNow(level);
        }

        // ---- The scene's objects ----

        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

        internal static IEnumerable<GameObject> Roots() { return roots.Where(r => !r.destroyed).ToList(); }

        /// <summary>An object and all its descendants, depth first.</summary>
        internal static IEnumerable<GameObject> Hierarchy(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject d in Hierarchy(child.gameObject)) yield return d;
        }

        /// <summary>Every active object of the scene, in hierarchy order.</summary>
        public static IEnumerable<GameObject> AllObjects()
        {
            return Roots().SelectMany(Hierarchy).Where(go => !go.destroyed && go.activeInHierarchy);
        }

        /// <summary>A GameObject that is a prefab: held in fields, never live, copied by Instantiate.</summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        // ---- Life cycle ----

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            // Only Awake is called; Unity also sends OnEnable right after Awake, and nothing in
            // this loop ever sends OnEnable or OnDisable.
            Call(mb, "Awake");
        }

        /// <summary>Awake for every script of the object's active part that has not had it.</summary>
        internal static void WakeHierarchy(GameObject go)
        {
            if (DeferAwake > 0 || !go.InScene) return;
            foreach (GameObject g in Hierarchy(go).ToList())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components.ToList())
                    {
                        if (c is MonoBehaviour mb && !mb.destroyed) Wake(mb);
                        if (c is AudioSource source) source.Awake();
                    }
        }

        private static MethodInfo Callback(Type type, string name)
        {
            MethodInfo m;
            if (!callbacks.TryGetValue((type, name), out m))
            {
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && !x.IsAbstract && x.GetParameters().Length <= 1);
                callbacks[(type, name)] = m;
            }
            return m;
        }

        private static void Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = Callback(mb.GetType(), name);
            if (m == null) return;
            object result = Invoke(mb, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
            if (result is IEnumerator routine) mb.StartCoroutine(routine);
        }

        /// <summary>Calls a script's method; as in Unity, an exception is printed and the frame goes on.</summary>
        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                PrintException(e.InnerException);
                return null;
            }
        }

        internal static void PrintException(Exception e)
        {
            string where = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim() ?? "";
            Output.WriteLine(e.GetType().Name + ": " + e.Message + " " + where);
        }

        private static List<MonoBehaviour> LiveScripts()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in AllObjects().ToList())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) list.Add(mb);
            return list;
        }

        private static bool Live(MonoBehaviour mb)
        {
            return !mb.destroyed && !mb.gameObject.destroyed && mb.gameObject.activeInHierarchy;
        }

        /// <summary>Runs one frame: Start, FixedUpdate and physics, mouse events, Update,
        /// coroutines, LateUpdate, OnGUI, then destroys and the level load or quit asked for.</summary>
        public static void Frame()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            foreach (MonoBehaviour mb in LiveScripts())
                if (!mb.started && mb.enabled && Live(mb)) { mb.started = true; Call(mb, "Start"); }
            while (Time.TakeFixedStep())
            {
                foreach (MonoBehaviour mb in LiveScripts())
                    if (mb.enabled && mb.started && Live(mb)) Call(mb, "FixedUpdate");
                Physics.Step();
            }
            // Only enter and exit are sent from here; Unity also sends OnMouseOver on every frame
            // the pointer stays over an object.
            MouseEvents();
            foreach (MonoBehaviour mb in LiveScripts())
                if (mb.enabled && Live(mb))
                {
                    if (!mb.started) { mb.started = true; Call(mb, "Start"); }
                    Call(mb, "Update");
                }
            foreach (MonoBehaviour mb in LiveScripts())
                foreach (Coroutine co in mb.coroutines.ToList())
                    if (Live(mb) && mb.coroutines.Contains(co) && Ready(co)) Step(mb, co);
            foreach (MonoBehaviour mb in LiveScripts())
                if (mb.enabled && mb.started && Live(mb)) Call(mb, "LateUpdate");
            GUI.BeginFrame();
            foreach (MonoBehaviour mb in LiveScripts())
                if (mb.enabled && mb.started && Live(mb)) Call(mb, "OnGUI");
            GUI.EndFrame();
            ProcessDestroys();
            if (quitRequested) FinishQuit();
            if (pendingLevel != null && !HasQuit) LoadNow(pendingLevel);
        }

        /// <summary>Runs frames for that much game time (unscaled).</summary>
        public static void RunFor(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameStep));
            for (int i = 0; i < frames && !HasQuit; i++) Frame();
        }

        private static bool Ready(Coroutine co)
        {
            object w = co.waitingOn;
            if (w is WaitForSeconds) return Time.time >= co.resumeAt;
            if (w is Coroutine inner) return inner.done;
            if (w is WWW www) return www.isDone;
            return true;
        }

        /// <summary>Runs the coroutine to its next yield.</summary>
        internal static void Step(MonoBehaviour mb, Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    PrintException(e);
                    co.stack.Clear();
                    break;
                }
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitingOn = y;
                if (y is WaitForSeconds wait) co.resumeAt = Time.time + wait.seconds;
                return;
            }
            co.done = true;
            mb.coroutines.Remove(co);
        }

        private static void MouseEvents()
        {
            GameObject now = Input.pointed != null && Input.pointed.InScene && Input.pointed.activeInHierarchy ? Input.pointed : null;
            if (now == hovered) return;
            GameObject before = hovered;
            hovered = now;
            if (before != null && !before.destroyed) Notify(before, "OnMouseExit");
            if (now != null) Notify(now, "OnMouseEnter");
        }

        private static void Notify(GameObject go, string method)
        {
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour mb && mb.enabled && mb.awoken) Call(mb, method);
        }

        internal static void Collide(Collider a, Collider b)
        {
            var collision = new Collision { collider = b };
            foreach (Component c in a.gameObject.components.ToList())
                if (c is MonoBehaviour mb && mb.enabled && mb.awoken && Live(mb)) Call(mb, "OnCollisionEnter", collision);
        }

        internal static HashSet<(Collider, Collider)> Touching { get { return touching; } }

        // ---- Destroy, level loads, quitting ----

        internal static void QueueDestroy(Object obj)
        {
            if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        private static void ProcessDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object obj in batch) DestroyNow(obj);
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (GameObject g in Hierarchy(go).ToList())
                    foreach (Component c in g.components.ToList())
                        DestroyComponent(c);
                foreach (GameObject g in Hierarchy(go).ToList()) g.destroyed = true;
                go.transform.SetParentRaw(null);
                roots.Remove(go);
            }
            else if (obj is Component comp)
            {
                // Ignored without a message, unlike Unity, which logs an error when a Transform is
                // destroyed.
                if (comp is Transform) return;
                DestroyComponent(comp);
                comp.gameObject.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                mb.coroutines.Clear();
                // OnDestroy comes with no OnDisable before it, although Unity sends OnDisable
                // first.
                if (mb.awoken) Call(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static void RequestLoad(string level) { pendingLevel = level; }

        internal static void RequestQuit() { quitRequested = true; }

        private static void LoadNow(string level)
        {
            pendingLevel = null;
            foreach (GameObject root in roots.ToList())
                if (!root.keptOnLoad) DestroyNow(root);
            Input.ClearPointer();
            hovered = null;
            touching.Clear();
            Application.loadedLevelName = level;
            Time.LevelLoaded();
            Output.WriteLine("Loaded level " + level);
            DeferAwake++;
            try
            {
                SceneBuilder?.Invoke(level);
            }
            catch (Exception e)
            {
                PrintException(e);
            }
            finally
            {
                DeferAwake--;
            }
            // Unity's OnLevelWasLoaded message is not sent to the new scene's scripts after this.
            foreach (GameObject root in roots.ToList()) WakeHierarchy(root);
        }

        private static void FinishQuit()
        {
            quitRequested = false;
            quitCancelled = false;
            foreach (GameObject go in roots.ToList().SelectMany(Hierarchy).ToList())
                foreach (Component c in go.components.ToList())
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnApplicationQuit");
            if (quitCancelled) { quitCancelled = false; return; }
            // Unlike Unity, which destroys the scene on quitting and sends OnDisable and
            // OnDestroy, the objects stay as they are and none of those calls is made.
            HasQuit = true;
            Output.WriteLine("Application quit");
        }
    }
}
