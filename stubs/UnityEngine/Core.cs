// Stand-in for UnityEngine (no Unity on this machine): objects, game objects, components, transforms,
// MonoBehaviour messages, Invoke and coroutines, and the frame loop that a host drives (Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        private static int nextId;
        private readonly int id = ++nextId;
        private string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public int GetInstanceID() { return id; }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return id; }

        private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static Object Instantiate(Object original) { return Instantiate(original, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate(original, null); }

        /// <summary>A fresh copy built from the layout that the original came from.</summary>
        public static Object Instantiate(Object original, Transform parent)
        {
            Component c = original as Component;
            GameObject go = c != null ? c.gameObject : original as GameObject;
            if (go == null || go.layoutFile == null)
            {
                throw new NotSupportedException("Instantiate: only objects built from a layout can be copied here (" + original.name + ")");
            }
            GameObject copy = Layout.Build(go.layoutNode, go.layoutFile, false, parent, go.name + "(Clone)");
            return c == null ? (Object)copy : copy.components[go.components.IndexOf(c)];
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float delay)
        {
            if (IsNull(obj)) return;
            if (delay > 0f) { Engine.delayedDestroys.Add(new KeyValuePair<Object, double>(obj, Engine.now + delay)); return; }
            GameObject go = obj as GameObject;
            if (go != null) { go.DestroyTree(); Engine.Remove(go); return; }
            Component c = obj as Component;
            if (c == null) { obj.destroyed = true; return; }
            if (c is Transform) return;
            c.DestroyComponent();
            c.gameObject.components.Remove(c);
        }

        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.SceneObjects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is T && !c.destroyed) return (T)(Object)c;
                }
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        private static long activationCounter;
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool wasActive;
        internal System.Text.Json.JsonElement layoutNode;
        internal string layoutFile;
        private bool active = true;
        private readonly Transform trans;

        /// <summary>Stand-in extra: stamped from a global counter each time the object becomes active in hierarchy.</summary>
        public long activeSince;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { wasActive = true; activeSince = ++activationCounter; }

        internal GameObject(string name, bool scene)
        {
            this.name = name;
            trans = new Transform();
            trans.go = this;
            components.Add(trans);
            inScene = scene;
            if (scene) Engine.SceneObjects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return trans; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return inScene && active && !destroyed && ((object)trans.parent == null || trans.parent.go.activeInHierarchy); } }
        internal void SetActiveFlag(bool value) { active = value; }
        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool before = activeInHierarchy;
            active = value;
            if (activeInHierarchy != before) { if (before) Deactivate(); else Activate(); }
        }

        /// <summary>Awake/OnEnable on this object and its children, parents first.</summary>
        internal void Activate()
        {
            if (wasActive || !activeInHierarchy) return;
            wasActive = true;
            activeSince = ++activationCounter;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && wasActive) b.Wake();
            }
            foreach (Transform child in trans.children.ToArray())
            {
                if (wasActive) child.go.Activate();
            }
        }

        internal void Deactivate()
        {
            if (!wasActive) return;
            wasActive = false;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null) continue;
                b.StopAllCoroutines();
                if (b.enableCalled) { b.enableCalled = false; b.Message("OnDisable"); }
            }
            foreach (Transform child in trans.children.ToArray()) child.go.Deactivate();
        }

        internal void DestroyTree()
        {
            if (destroyed) return;
            destroyed = true;
            wasActive = false;
            foreach (Component c in components.ToArray()) c.DestroyComponent();
            foreach (Transform child in trans.children.ToArray()) child.go.DestroyTree();
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T) return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components) if (c is T) list.Add((T)(object)c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components) if (c is T) list.Add((T)(object)c);
            foreach (Transform child in go.trans.children) Collect(child.go, includeInactive, list);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = trans; t != null; t = t.parent)
            {
                T c = t.go.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && inScene)
            {
                Engine.behaviours.Add(b);
                if (wasActive) b.Wake();
            }
            return c;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        /// <summary>Calls the method (any visibility, on the type or a base) on every MonoBehaviour here that has it.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b.destroyed) continue;
                MethodInfo m = Engine.FindMethod(b.GetType(), methodName, -1);
                if (m != null) Engine.Call(b, m, m.GetParameters().Length == 0 ? null : new object[] { value });
            }
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.SceneObjects) if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.SceneObjects) if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Engine.SceneObjects) if (go.tag == tag && go.activeInHierarchy) list.Add(go);
            return list.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return (object)go != null ? go.name : base.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) { return go.tag == t; }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }

        internal virtual void DestroyComponent() { destroyed = true; }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        public bool enabled { get { return isEnabled; } set { if (isEnabled != value) { isEnabled = value; EnabledChanged(); } } }
        internal virtual void EnabledChanged() { }
    }

    public class YieldInstruction { }
    public class AsyncOperation : YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double waitUntil;
        internal long steppedFrame;
        internal Coroutine waitFor;
        internal bool done;

        /// <summary>Runs until the next yield that waits; false once finished.</summary>
        internal void Step()
        {
            steppedFrame = Engine.frameCount;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Engine.Report(owner.GetType().Name + "." + top.GetType().Name, e); done = true; return; }
                if (!more) { stack.Pop(); if (stack.Count == 0) done = true; continue; }
                object y = top.Current;
                WaitForSeconds w = y as WaitForSeconds;
                if (w != null) { waitUntil = Engine.now + w.seconds; return; }
                if (y is Coroutine) { waitFor = (Coroutine)y; return; }
                if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                return;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enableCalled, started;

        /// <summary>Awake (once) then OnEnable, when the object is active in hierarchy.</summary>
        internal void Wake()
        {
            if (destroyed) return;
            if (!awoken) { awoken = true; Message("Awake"); }
            if (enabled && !enableCalled && !destroyed && go.wasActive) { enableCalled = true; Message("OnEnable"); }
        }

        internal object Message(string method)
        {
            MethodInfo m = Engine.FindMethod(GetType(), method, 0);
            return m == null ? null : Engine.Call(this, m, null);
        }

        internal override void EnabledChanged()
        {
            if (go == null || !go.wasActive || !awoken || destroyed) return;
            if (enabled && !enableCalled) { enableCalled = true; Message("OnEnable"); }
            else if (!enabled && enableCalled) { enableCalled = false; Message("OnDisable"); }
        }

        internal override void DestroyComponent()
        {
            if (destroyed) return;
            destroyed = true;
            StopAllCoroutines();
            Engine.behaviours.Remove(this);
            Engine.invokes.RemoveAll(i => i.owner == (object)this);
            if (enableCalled) { enableCalled = false; Message("OnDisable"); }
            if (awoken) Message("OnDestroy");
        }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Engine.now + time, rate = repeatRate, order = ++Engine.invokeOrder });
        }

        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == (object)this); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName); }
        public bool IsInvoking(string methodName) { return Engine.invokes.Exists(i => i.owner == (object)this && i.method == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine();
            co.owner = this;
            co.stack.Push(routine);
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) return;
            routine.done = true;
            Engine.coroutines.Remove(routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in Engine.coroutines.ToArray()) if (co.owner == this && co.stack.Contains(routine)) StopCoroutine(co);
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Engine.coroutines.ToArray()) if (co.owner == (object)this) StopCoroutine(co);
        }
    }

    /// <summary>Stand-in only: the frame loop and the host's hooks.</summary>
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; public long order; }

        public static readonly List<string> Errors = new List<string>();
        public static readonly List<GameObject> SceneObjects = new List<GameObject>();
        public static bool QuitRequested;

        internal static double now;
        internal static bool inFrame;
        internal static long frameCount;
        internal static long invokeOrder;
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GameObject> removals = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, double>> delayedDestroys = new List<KeyValuePair<Object, double>>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        /// <summary>Runs one frame of deltaTime seconds (unscaled).</summary>
        public static void Frame(float deltaTime)
        {
            Time.unscaledDeltaTime = deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            now += Time.deltaTime;
            frameCount++;
            inFrame = true;
            Input.BeginFrame();
            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour b in all)
            {
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    IEnumerator routine = b.Message("Start") as IEnumerator;
                    if (routine != null) b.StartCoroutine(routine);
                }
            }
            Broadcast(all, "FixedUpdate");
            Broadcast(all, "Update");
            RunInvokes();
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.owner.StopCoroutine(co); continue; }
                if (co.steppedFrame == frameCount || co.waitUntil > now || (co.waitFor != null && !co.waitFor.done)) continue;
                co.waitFor = null;
                co.Step();
                if (co.done) coroutines.Remove(co);
            }
            Broadcast(all, "LateUpdate");
            Broadcast(all, "OnGUI");
            foreach (KeyValuePair<Object, double> d in delayedDestroys.ToArray())
            {
                if (d.Value <= now) { delayedDestroys.Remove(d); Object.Destroy(d.Key); }
            }
            inFrame = false;
            foreach (GameObject go in removals.ToArray()) Remove(go);
            removals.Clear();
            Input.EndFrame();
        }

        private static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        private static void Broadcast(MonoBehaviour[] all, string message)
        {
            foreach (MonoBehaviour b in all) if (b.started && Runs(b)) b.Message(message);
        }

        private static void RunInvokes()
        {
            List<Invocation> due = invokes.FindAll(i => i.due <= now);
            due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.order.CompareTo(b.order));
            foreach (Invocation i in due)
            {
                if (!invokes.Contains(i)) continue;
                if (i.rate < 0) invokes.Remove(i);
                else i.due = Math.Max(i.due + i.rate, now + 1e-6);
                MethodInfo m = FindMethod(i.owner.GetType(), i.method, 0);
                if (m != null) Call(i.owner, m, null);
                else Report(i.owner.GetType().Name + "." + i.method, new MissingMethodException("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called."));
            }
        }

        /// <summary>Removes a destroyed object and its children from the scene: at the end of the frame, or at once between frames.</summary>
        internal static void Remove(GameObject go)
        {
            if (inFrame) { removals.Add(go); return; }
            Transform parent = go.transform.parent;
            if ((object)parent != null) parent.children.Remove(go.transform);
            Forget(go);
        }

        private static void Forget(GameObject go)
        {
            SceneObjects.Remove(go);
            foreach (Transform child in go.transform.children) Forget(child.go);
        }

        /// <summary>For tests: forgets the whole scene without callbacks, and resets time, input, prefs and errors.</summary>
        public static void Reset()
        {
            foreach (GameObject go in SceneObjects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            SceneObjects.Clear();
            behaviours.Clear();
            invokes.Clear();
            coroutines.Clear();
            removals.Clear();
            delayedDestroys.Clear();
            Resources.cache.Clear();
            Input.Clear();
            now = 0;
            Time.timeScale = 1f;
            Time.deltaTime = Time.unscaledDeltaTime = 0f;
            PlayerPrefs.Drop();
            Application.quitting = false;
            QuitRequested = false;
            Errors.Clear();
        }

        /// <summary>OnApplicationFocus(hasFocus) on every active behaviour.</summary>
        public static void SetFocus(bool hasFocus)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                MethodInfo m = Runs(b) ? FindMethod(b.GetType(), "OnApplicationFocus", 1) : null;
                if (m != null) Call(b, m, new object[] { hasFocus });
            }
        }

        internal static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray()) if (Runs(b)) b.Message(message);
        }

        /// <summary>The method of that name on the type or its bases, most derived first; argc -1 takes 0 or 1 parameters.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            Dictionary<string, MethodInfo> table;
            if (!methods.TryGetValue(type, out table)) methods[type] = table = new Dictionary<string, MethodInfo>();
            string key = argc == 0 ? name : name + "/" + argc;
            MethodInfo found;
            if (table.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int n = m.GetParameters().Length;
                    if (m.Name == name && (n == argc || (argc < 0 && n <= 1))) { found = m; break; }
                }
            }
            table[key] = found;
            return found;
        }

        /// <summary>Calls a callback; an exception is printed and kept in Errors, and the frame goes on.</summary>
        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Report((target != null ? target.GetType() : m.DeclaringType).Name + "." + m.Name, e); return null; }
        }

        internal static void Call(UnityEngine.Events.UnityAction action)
        {
            try { action(); }
            catch (Exception e) { Report(action.Method.DeclaringType.Name + "." + action.Method.Name, e); }
        }

        internal static void Report(string where, Exception e)
        {
            string line = "[exception] " + where + ": " + e.Message;
            string trace = e.StackTrace;
            if (!string.IsNullOrEmpty(trace)) line += " " + trace.Split('\n')[0].Trim();
            Console.WriteLine(line);
            Errors.Add(line);
        }

        /// <summary>Eases t (0..1) by a tween library's ease name (e.g. EaseOutCubic, easeInOutQuad, linear).</summary>
        internal static float Ease(string ease, float t)
        {
            string e = ease.ToLowerInvariant();
            Func<float, float> f;
            if (e.Contains("sine")) f = x => 1f - (float)Math.Cos(x * Math.PI / 2);
            else if (e.Contains("expo")) f = x => x <= 0f ? 0f : (float)Math.Pow(2, 10 * (x - 1));
            else if (e.Contains("circ")) f = x => 1f - (float)Math.Sqrt(1 - x * x);
            else if (e.Contains("back")) f = x => x * x * (2.70158f * x - 1.70158f);
            else if (e.Contains("quint")) f = x => x * x * x * x * x;
            else if (e.Contains("quart")) f = x => x * x * x * x;
            else if (e.Contains("cubic")) f = x => x * x * x;
            else if (e.Contains("quad")) f = x => x * x;
            else return t;
            if (e.Contains("inout")) return t < 0.5f ? f(2 * t) / 2 : 1 - f(2 - 2 * t) / 2;
            if (e.Contains("out")) return 1 - f(1 - t);
            return f(t);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
        public Transform root { get { return (object)parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Vector3 position
        {
            get { return (object)parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = (object)parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 eulerAngles
        {
            get { return (object)parentTransform == null ? localEulerAngles : parentTransform.eulerAngles + localEulerAngles; }
            set { localEulerAngles = (object)parentTransform == null ? value : value - parentTransform.eulerAngles; }
        }

        public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.eulerAngles; } }
        public Quaternion localRotation { get { return Quaternion.Euler(localEulerAngles); } set { localEulerAngles = value.eulerAngles; } }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = (object)parentTransform == null ? Vector3.one : parentTransform.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position, euler = eulerAngles;
            bool before = go.activeInHierarchy;
            if ((object)parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if ((object)newParent != null) newParent.children.Add(this);
            if (worldPositionStays) { position = pos; eulerAngles = euler; }
            if (go.activeInHierarchy != before) { if (before) go.Deactivate(); else go.Activate(); }
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.children) if (child.name == part) { next = child; break; }
                if ((object)next == null) return null;
                t = next;
            }
            return t;
        }

        private List<Transform> Siblings { get { return (object)parentTransform != null ? parentTransform.children : new List<Transform> { this }; } }
        public int GetSiblingIndex() { return Siblings.IndexOf(this); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public void SetSiblingIndex(int index)
        {
            List<Transform> list = Siblings;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        public void Translate(Vector3 translation) { position += translation; }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

        /// <summary>Plain yaw and pitch toward the target.</summary>
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude < 1e-10f) return;
            float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
            float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
            eulerAngles = new Vector3(pitch, yaw, 0f);
        }
    }
}
