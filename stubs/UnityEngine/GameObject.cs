// Stand-in for UnityEngine.GameObject, Component, Behaviour and MonoBehaviour (Unity engine):
// components, tags, activation with OnEnable/OnDisable, lookups, Invoke and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keptOnLoad;
        internal bool isPrefab;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true)
        {
            Host.AddLive(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type type in components) AddComponent(type);
        }

        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            // Every object gets a RectTransform here, where Unity gives a plain Transform to
            // objects built outside UI.
            var t = new RectTransform();
            t.gameObject = this;
            components.Add(t);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool IsScene { get { return !isPrefab && !isDestroyed; } }

        public void SetActive(bool value)
        {
            if (value == activeSelfValue) return;
            var before = transform.SelfAndDescendants().Select(t => t.gameObject.activeInHierarchy).ToList();
            activeSelfValue = value;
            var all = transform.SelfAndDescendants().ToList();
            for (int i = 0; i < all.Count; i++)
            {
                if (before[i] != all[i].gameObject.activeInHierarchy) all[i].gameObject.ActivationChanged(!before[i]);
            }
        }

        private void ActivationChanged(bool nowActive)
        {
            if (!IsScene) return;
            foreach (Component c in components.ToArray())
            {
                var b = c as Behaviour;
                if (b == null || !b.enabled) continue;
                if (!b.awoken)
                {
                    // Activation outside a frame leaves Awake to the next Step's wake pass, where
                    // Unity would run it at once.
                    if (nowActive && Host.InFrame) b.Wake();
                    continue;
                }
                if (nowActive) Host.Send(b, "OnEnable"); else { b.StopCoroutinesOnDisable(); Host.Send(b, "OnDisable"); }
            }
        }

        internal void Wake(bool recursive)
        {
            if (!IsScene) return;
            foreach (Transform t in recursive ? transform.SelfAndDescendants().ToList() : new List<Transform> { transform })
            {
                if (!t.gameObject.activeInHierarchy) continue;
                foreach (Component c in t.gameObject.components.ToArray())
                {
                    var b = c as Behaviour;
                    if (b != null && !b.awoken && !b.isDestroyed) b.Wake();
                }
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            // Unity calls Awake inside AddComponent on an active object at any time; this stub
            // does so only during a frame, so otherwise Awake waits for the next Step.
            if (Host.InFrame && IsScene && activeInHierarchy && c is Behaviour) ((Behaviour)c).Wake();
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.isDestroyed);
        }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponents<T>()
        {
            return components.Where(c => c is T && !c.isDestroyed).Cast<T>().ToArray();
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return transform.SelfAndDescendants()
                .Where(t => includeInactive || t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
        }

        /// <summary>
        /// Unity reports a tag that is not defined as an error; this stub only compares strings, so
        /// an unknown tag gives false (and null or empty results from the tag lookups below).
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        public static GameObject Find(string name)
        {
            // Unity also accepts a slash-separated path here; this stub matches only the object's
            // own name.
            return Host.ActiveObjects().FirstOrDefault(g => g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.ActiveObjects().FirstOrDefault(g => g.tag == tag);
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.ActiveObjects().Where(g => g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        internal override bool IsAlive() { return !isDestroyed && gameObject != null && !gameObject.isDestroyed; }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

        public T GetComponentInParent<T>()
        {
            // Unity skips inactive objects here by default; this loop checks every parent, active
            // or not.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public bool CompareTag(string tag) { return gameObject.tag == tag; }
    }

    public class Behaviour : Component
    {
        private bool enabledValue = true;
        internal bool awoken;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (!awoken || !gameObject.activeInHierarchy || !gameObject.IsScene) return;
                if (value) Host.Send(this, "OnEnable"); else { StopCoroutinesOnDisable(); Host.Send(this, "OnDisable"); }
            }
        }

        public bool isActiveAndEnabled { get { return enabledValue && gameObject.activeInHierarchy; } }

        internal void Wake()
        {
            awoken = true;
            Host.Send(this, "Awake");
            if (enabledValue && gameObject.activeInHierarchy && !isDestroyed) Host.Send(this, "OnEnable");
        }

        internal virtual void StopCoroutinesOnDisable() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal readonly List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
        }

        public void CancelInvoke() { invokes.Clear(); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.Key == methodName); }
        public bool IsInvoking(string methodName) { return invokes.Any(i => i.Key == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Unity refuses to start a coroutine on an inactive object and logs an error; this
            // stub starts it regardless.
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            co.Step();
            return co;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            object[] args = value == null ? new object[0] : new[] { value };
            return StartCoroutine((IEnumerator)Host.Call(this, methodName, args));
        }

        /// <summary>
        /// Unity's string overload stops only coroutines started by that method name; here it
        /// matches the name taken from each routine's type, however the routine was started.
        /// </summary>
        public void StopCoroutine(string methodName) { coroutines.RemoveAll(c => c.name == methodName); }
        public void StopCoroutine(IEnumerator routine) { coroutines.RemoveAll(c => c.routine == routine); }
        public void StopCoroutine(Coroutine routine) { coroutines.Remove(routine); }
        public void StopAllCoroutines() { coroutines.Clear(); }

        internal override void StopCoroutinesOnDisable()
        {
            if (!gameObject.activeInHierarchy) coroutines.Clear();
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string name;
        internal bool done;
        private object waitingFor;
        private float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            name = routine.GetType().Name.Split('>')[0].TrimStart('<');
        }

        internal bool Ready()
        {
            if (waitingFor is WaitForSeconds) return Time.time >= resumeAt;
            if (waitingFor is AsyncOperation) return ((AsyncOperation)waitingFor).isDone;
            if (waitingFor is Coroutine) return ((Coroutine)waitingFor).done;
            // Unity also waits on a yielded IEnumerator, WaitForEndOfFrame, WaitForFixedUpdate and
            // the like; any such value here resumes on the next frame.
            return true;
        }

        internal void Step()
        {
            bool more = false;
            try
            {
                more = routine.MoveNext();
            }
            finally
            {
                if (!more)
                {
                    done = true;
                    owner.coroutines.Remove(this);
                }
            }
            if (!more) return;
            waitingFor = routine.Current;
            if (waitingFor is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)waitingFor).seconds;
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
