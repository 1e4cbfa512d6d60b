// Stand-in hook (not a Unity API): the engine's part that a host program drives. It keeps the
// live scene objects, registers prefabs for Resources.Load, names the scene build order, steps
// frames (Start, FixedUpdate, contacts, Update, Invoke and coroutines, LateUpdate, destroys,
// scene loads) and sends messages by name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        private static readonly List<GameObject> live = new List<GameObject>();
        private static readonly Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();
        private static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static bool InFrame { get; private set; }

        /// <summary>Exceptions thrown by game messages, logged and kept as Unity would go on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Registers a prefab under a Resources path; it leaves the scene.</summary>
        public static GameObject RegisterResource(string path, GameObject prefab)
        {
            resources[path] = MakePrefab(prefab);
            return prefab;
        }

        internal static Object LoadResource(string path)
        {
            GameObject prefab;
            return resources.TryGetValue(path, out prefab) ? prefab : null;
        }

        /// <summary>Takes a host-built object out of the scene: a prefab gets no messages and is not found.</summary>
        public static GameObject MakePrefab(GameObject prefab)
        {
            foreach (Transform t in prefab.transform.SelfAndDescendants())
            {
                t.gameObject.isPrefab = true;
                live.Remove(t.gameObject);
            }
            return prefab;
        }

        internal static void AddLive(GameObject go)
        {
            foreach (Transform t in go.transform.SelfAndDescendants())
            {
                if (!live.Contains(t.gameObject)) live.Add(t.gameObject);
            }
        }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            return live.Where(g => !g.isDestroyed && g.activeInHierarchy).ToList();
        }

        /// <summary>Every live scene object, active or not.</summary>
        public static IEnumerable<GameObject> SceneObjects { get { return live.Where(g => !g.isDestroyed).ToList(); } }

        /// <summary>Runs frames of dt unscaled seconds for the given time.</summary>
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt);
        }

        /// <summary>Runs one frame of dt unscaled seconds.</summary>
        public static void Step(float dt = 1f / 60f)
        {
            InFrame = true;
            Time.Advance(dt);
            Input.BeginFrame();
            try
            {
                // Objects created outside a frame get their Awake here, at the start of the next
                // Step, where Unity calls it at creation.
                foreach (GameObject go in live.ToList()) go.Wake(false);
                foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
                {
                    b.started = true;
                    Send(b, "Start");
                }
                // Unity runs FixedUpdate on its own fixed timestep, so zero or several times in a
                // frame; this stub sends it exactly once per Step, whatever dt is.
                foreach (MonoBehaviour b in Behaviours()) Send(b, "FixedUpdate");
                Physics2D.ContactStep();
                foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Send(b, "Update");
                RunInvokesAndCoroutines();
                foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Send(b, "LateUpdate");
                RunDestroys();
                SceneManager.ApplyPendingLoad();
            }
            finally
            {
                InFrame = false;
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return live.Where(g => !g.isDestroyed && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>())
                .Where(b => b.awoken && b.enabled && !b.isDestroyed).ToList();
        }

        private static void RunInvokesAndCoroutines()
        {
            foreach (GameObject go in live.ToList())
            {
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (b.isDestroyed || go.isDestroyed) continue;
                    foreach (var invoke in b.invokes.Where(i => i.Value <= Time.time).ToList())
                    {
                        b.invokes.Remove(invoke);
                        Call(b, invoke.Key, new object[0]);
                    }
                    foreach (Coroutine co in b.coroutines.ToList())
                    {
                        if (b.coroutines.Contains(co) && co.Ready() && b.IsAlive()) Guard(co.Step);
                    }
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float when)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, when));
        }

        private static void RunDestroys()
        {
            foreach (var d in destroys.Where(d => d.Value <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            var go = obj as GameObject;
            if (go == null)
            {
                var c = (Component)obj;
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
                return;
            }
            if (go.transform.parent != null) go.transform.SetParent(null, true);
            foreach (Transform t in go.transform.SelfAndDescendants().ToList())
            {
                foreach (Component c in t.gameObject.components.ToList()) DestroyComponent(c);
                t.gameObject.isDestroyed = true;
                live.Remove(t.gameObject);
            }
        }

        private static void DestroyComponent(Component c)
        {
            var b = c as Behaviour;
            if (b != null && b.awoken && !b.isDestroyed)
            {
                if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnDisable");
                Send(b, "OnDestroy");
            }
            if (c is MonoBehaviour) ((MonoBehaviour)c).coroutines.Clear();
            c.isDestroyed = true;
        }

        internal static void UnloadScene()
        {
            foreach (GameObject root in live.Where(g => g.transform.parent == null && !g.keptOnLoad).ToList()) DestroyNow(root);
            destroys.RemoveAll(d => d.Key == null);
        }

        /// <summary>Sends a message by name to one component (private methods too), as Unity does.</summary>
        public static void Send(Component target, string message, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), message, args.Length);
            if (m != null) Guard(() => m.Invoke(target, args));
        }

        /// <summary>Sends a message to every component of a game object.</summary>
        public static void SendToObject(GameObject go, string message, params object[] args)
        {
            foreach (Component c in go.components.ToList())
            {
                if (c is MonoBehaviour && !c.isDestroyed) Send(c, message, args);
            }
        }

        internal static object Call(MonoBehaviour target, string method, object[] args)
        {
            MethodInfo m = Find(target.GetType(), method, args.Length);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + method + " couldn't be called.");
                return null;
            }
            object result = null;
            Guard(() => result = m.Invoke(target, args));
            return result;
        }

        private static MethodInfo Find(Type type, string name, int argCount)
        {
            string key = type.FullName + "." + name + "/" + argCount;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
            }
            methods[key] = found;
            return found;
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Debug.LogError(e.InnerException.ToString());
            }
            catch (Exception e)
            {
                Errors.Add(e);
                Debug.LogError(e.ToString());
            }
        }

        /// <summary>Ends every scene object (kept ones too), pending destroys and loads, Time and input: a fresh start for the next run.</summary>
        public static void Reset()
        {
            foreach (GameObject go in live.ToList()) go.keptOnLoad = false;
            UnloadScene();
            live.Clear();
            destroys.Clear();
            Errors.Clear();
            resources.Clear();
            Time.Reset();
            SceneManager.Reset();
            Physics2D.Reset();
        }
    }
}
