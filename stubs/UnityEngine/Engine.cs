// Stand-in for the Unity engine's player loop: scenes, Awake/Start/Update in Unity's order, Invoke,
// coroutines, messages from the Java side, Destroy and Instantiate. The host program and the tests
// drive it; it is not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending
        {
            public MonoBehaviour target;
            public string method;
            public float due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Action> posted = new List<Action>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        private static bool loading;
        private static bool inFrame;
        private static string pendingScene;

        /// <summary>Runs once a frame after the Updates (tweens hook in here).</summary>
        internal static event Action lateFrame;

        /// <summary>Exceptions thrown by the game's code during frames, logged as Unity logs them.</summary>
        public static readonly List<Exception> exceptions = new List<Exception>();

        public static bool quit { get; internal set; }

        public static string loadedScene { get; private set; }

        public static IEnumerable<GameObject> allObjects { get { return objects.ToArray(); } }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>Destroys every object and clears all engine state, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Destroy(go);
            invokes.Clear();
            coroutines.Clear();
            posted.Clear();
            keysDown.Clear();
            keysPressed.Clear();
            exceptions.Clear();
            pendingScene = null;
            loadedScene = null;
            quit = false;
            Time.time = 0;
            resetting();
        }

        internal static event Action resetting = delegate { };

        internal static void LoadLevel(string name)
        {
            if (inFrame) pendingScene = name;
            else LoadScene(name);
        }

        private static void LoadScene(string name)
        {
            Action build;
            // An unregistered name throws here. Unity logs an error and keeps the current scene.
            if (!scenes.TryGetValue(name, out build)) throw new ArgumentException("Scene '" + name + "' is not registered.");
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.keepOnLoad) Destroy(go);
            }
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            loadedScene = name;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null) WakeUp(go);
            }
        }

        public static void PressKey(KeyCode key)
        {
            keysPressed.Add(key);
        }

        /// <summary>Queues a call to run in the next frame, after the coroutines.</summary>
        public static void Post(Action action)
        {
            posted.Add(action);
        }

        public static void RunSeconds(float seconds)
        {
            int frames = Mathf.Max(1, (int)Math.Round(seconds / Time.deltaTime));
            for (int i = 0; i < frames && !quit; i++) Frame();
        }

        public static void Frame()
        {
            inFrame = true;
            // Time moves only as frames run, by Time.deltaTime each frame, and not with the clock
            // as in Unity.
            Time.time += Time.deltaTime;
            keysDown.Clear();
            keysDown.UnionWith(keysPressed);
            keysPressed.Clear();
            try
            {
                // Frame itself sends only Start and Update to behaviours. Unity also sends
                // FixedUpdate and LateUpdate.
                List<MonoBehaviour> behaviours = live();
                foreach (MonoBehaviour b in behaviours)
                {
                    if (b.started || !running(b)) continue;
                    b.started = true;
                    object r = Guard(b, "Start", null);
                    if (r is IEnumerator e) StartCoroutine(b, e);
                }
                foreach (MonoBehaviour b in behaviours)
                {
                    if (b.started && running(b)) Guard(b, "Update", null);
                }
                if (lateFrame != null) lateFrame();
                foreach (Pending p in invokes.ToArray())
                {
                    if (p.due > Time.time) continue;
                    invokes.Remove(p);
                    if (!p.target.destroyed) Guard(p.target, p.method, null);
                }
                foreach (Coroutine c in coroutines.ToArray())
                {
                    if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                    {
                        coroutines.Remove(c);
                        continue;
                    }
                    // Each coroutine resumes once every frame, whatever it yielded, so a
                    // WaitForSeconds or a nested coroutine is not waited on, unlike Unity.
                    step(c);
                }
                Action[] messages = posted.ToArray();
                posted.Clear();
                foreach (Action a in messages)
                {
                    try
                    {
                        a();
                    }
                    catch (Exception ex)
                    {
                        log(ex);
                    }
                }
            }
            finally
            {
                inFrame = false;
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        private static List<MonoBehaviour> live()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour m && m.awoken) list.Add(m);
                }
            }
            return list;
        }

        private static bool running(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Gives Awake to every component below go that is active and not yet awake. Deferred while a
        /// scene is being built, so that all of a scene's Awakes come before any Start.
        /// </summary>
        internal static void WakeUp(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (GameObject o in go.transform.hierarchy().ToArray())
            {
                if (!o.activeInHierarchy) continue;
                foreach (Component c in o.components.ToArray())
                {
                    if (c.awoken || c.destroyed) continue;
                    c.awoken = true;
                    if (c is MonoBehaviour) Guard(c, "Awake", null);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            if (step(c)) coroutines.Add(c);
            return c;
        }

        private static bool step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception ex)
            {
                log(ex);
                more = false;
            }
            if (!more) coroutines.Remove(c);
            return more;
        }

        internal static void Destroy(Object obj)
        {
            // Destruction takes effect at once, and OnDestroy is called now. Unity's Destroy waits
            // until the end of the current frame's update.
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (GameObject o in go.transform.hierarchy().ToArray())
                {
                    foreach (Component c in o.components.ToArray()) destroyComponent(c);
                    o.destroyed = true;
                    objects.Remove(o);
                }
                go.transform.parent = null;
            }
            else if (obj is Component c)
            {
                destroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void destroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c.awoken && c is MonoBehaviour) Guard(c, "OnDestroy", null);
            c.destroyed = true;
            invokes.RemoveAll(p => p.target == c);
            coroutines.RemoveAll(r => ReferenceEquals(r.owner, c));
        }

        /// <summary>
        /// Copies a GameObject with its children and components. Fields that point at objects inside
        /// the original point at the matching objects of the copy, as in Unity.
        /// </summary>
        internal static Object Clone(Object original)
        {
            GameObject root = original is Component oc ? oc.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasLoading = loading;
            loading = true;
            GameObject copy;
            try
            {
                copy = cloneTree(root, map);
                copy.name = root.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                {
                    if (pair.Key is Component && !(pair.Key is Transform)) copyFields(pair.Key, pair.Value, map);
                }
            }
            finally
            {
                loading = wasLoading;
            }
            WakeUp(copy);
            return original is Component ? map[original] : copy;
        }

        private static GameObject cloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.SetActive(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType());
                nc.attach(go);
                map[c] = nc;
            }
            foreach (Transform child in source.transform.children)
            {
                cloneTree(child.gameObject, map).transform.parent = go.transform;
            }
            return go;
        }

        private static void copyFields(object from, object to, Dictionary<Object, Object> map)
        {
            // Copies every instance field, private and [NonSerialized] ones included, where Unity
            // copies only serialized fields. Objects held in fields, other than Unity objects,
            // arrays and generic lists, are shared with the original rather than copied.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(to, remap(f.GetValue(from), map));
                }
            }
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        private static object remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) copy.SetValue(remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(remap(item, map));
                return copy;
            }
            return value;
        }

        /// <summary>Calls a method by name, as Unity calls messages, logging what it throws.</summary>
        internal static object Guard(Object target, string method, object arg)
        {
            try
            {
                return Call(target, method, arg);
            }
            catch (Exception ex)
            {
                log(ex);
                return null;
            }
        }

        private static void log(Exception ex)
        {
            exceptions.Add(ex);
            Debug.LogError(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);
        }

        /// <summary>
        /// Calls the named instance method of target (private ones and base classes' included), with
        /// the argument when the method takes one. A missing method does nothing.
        /// </summary>
        internal static object Call(object target, string method, object arg)
        {
            MethodInfo[] found = methods(target.GetType(), method);
            MethodInfo m = found.FirstOrDefault(x => x.GetParameters().Length == (arg == null ? 0 : 1))
                ?? found.FirstOrDefault(x => x.GetParameters().Length <= 1);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        private static MethodInfo[] methods(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo[] found;
            if (methodCache.TryGetValue(key, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && list.Count == 0; t = t.BaseType)
            {
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == name));
            }
            found = list.ToArray();
            methodCache[key] = found;
            return found;
        }
    }
}
