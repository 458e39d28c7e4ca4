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
            // Unity can copy any object or asset; this throws for any object not built from a
            // layout, such as one made with new GameObject.
            if (go == null || go.layoutFile == null) throw new NotSupportedException("Instantiate: only objects built from a layout can be copied (" + original.name + ")");
            GameObject copy = Layout.Copy(go, parent);
            return c == null ? (Object)copy : copy.components[go.components.IndexOf(c)];
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float delay)
        {
            // A Transform is skipped silently, where Unity logs an error. With no delay, Unity
            // destroys after the current Update loop, while here the object counts as null and
            // gets OnDisable and OnDestroy at once.
            if (IsNull(obj) || obj is Transform) return;
            if (delay > 0f) { Engine.delayedDestroys.Add(new KeyValuePair<Object, double>(obj, Engine.now + delay)); return; }
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            if (go != null) { go.DestroyTree(); Engine.Remove(go); }
            else if (c != null) { c.DestroyComponent(); c.gameObject.components.Remove(c); }
            else obj.destroyed = true;
        }

        /// <summary>
        /// Empty here; Unity keeps the object across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.SceneObjects)
            {
                if (go.activeInHierarchy) foreach (Component c in go.components) if (c is T) return (T)(Object)c;
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        private static long activationCounter;
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, wasActive;
        internal System.Text.Json.JsonElement layoutNode;
        internal string layoutFile, layoutPath;
        private bool active = true;
        private readonly Transform trans;

        /// <summary>Stand-in extra: a global counter value stamped each time the object becomes active in hierarchy.</summary>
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
        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool before = activeInHierarchy;
            active = value;
            if (activeInHierarchy != before) { if (before) Deactivate(); else Activate(); }
        }

        /// <summary>Awake (once) then OnEnable per behaviour, this object before its children.</summary>
        internal void Activate()
        {
            if (wasActive || !activeInHierarchy) return;
            wasActive = true;
            activeSince = ++activationCounter;
            foreach (Component c in components.ToArray()) if (c is MonoBehaviour && wasActive) ((MonoBehaviour)c).Wake();
            foreach (Transform child in trans.children.ToArray()) if (wasActive) child.go.Activate();
        }

        internal void Deactivate()
        {
            if (!wasActive) return;
            wasActive = false;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if ((object)b == null) continue;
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

        public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray(); }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            if (includeInactive || activeInHierarchy) list.AddRange(GetComponents<T>());
            foreach (Transform child in trans.children) list.AddRange(child.go.GetComponentsInChildren<T>(includeInactive));
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = trans; (object)t != null; t = t.parent)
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
            if ((object)b != null && inScene)
            {
                Engine.behaviours.Add(b);
                if (wasActive) b.Wake();
            }
            return c;
        }

        /// <summary>Calls the method (any visibility, on the type or a base) on every MonoBehaviour here that has it.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // options is ignored: with RequireReceiver, Unity logs an error when no component has
            // the method, while here nothing is reported.
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = c is MonoBehaviour && !c.destroyed ? Engine.FindMethod(c.GetType(), methodName, -1) : null;
                if (m != null) Engine.Call(c, m, m.GetParameters().Length == 0 ? null : new object[] { value });
            }
        }

        /// <summary>
        /// Unity's Find also accepts a path with '/' through parents; here only an object whose
        /// whole name matches is found.
        /// </summary>
        public static GameObject Find(string name) { return Engine.SceneObjects.Find(go => go.name == name && go.activeInHierarchy); }
        /// <summary>
        /// An undefined tag gives null here, or an empty array from FindGameObjectsWithTag, where
        /// Unity throws a UnityException.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.SceneObjects.Find(go => go.tag == tag && go.activeInHierarchy); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.SceneObjects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray(); }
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
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }

        internal virtual void DestroyComponent() { destroyed = true; }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        public bool enabled { get { return isEnabled; } set { if (isEnabled != value) { isEnabled = value; EnabledChanged(); } } }
        internal virtual void EnabledChanged() { }
    }

    public class YieldInstruction { }
    /// <summary>
    /// Yielding one resumes after a frame, like null, since nothing here tracks completion; Unity
    /// waits until the operation is done.
    /// </summary>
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

        /// <summary>Runs to the next yield that waits: null (a frame), WaitForSeconds, a Coroutine; an IEnumerator runs nested.</summary>
        internal void Step()
        {
            steppedFrame = Engine.frameCount;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more = false;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    string n = top.GetType().Name;
                    Engine.Report(owner.GetType().Name + "." + (n.StartsWith("<") ? n.Substring(1, n.IndexOf('>') - 1) : n), e);
                    done = true;
                }
                if (done) break;
                if (!more) { stack.Pop(); done = stack.Count == 0; continue; }
                object y = top.Current;
                if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                if (y is WaitForSeconds) waitUntil = Engine.now + ((WaitForSeconds)y).seconds;
                waitFor = y as Coroutine;
                return;
            }
            Engine.coroutines.Remove(this);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enableCalled, started;

        internal void Wake()
        {
            if (!awoken && !destroyed) { awoken = true; Message("Awake"); }
            if (enabled && !enableCalled && !destroyed && go.wasActive) { enableCalled = true; Message("OnEnable"); }
        }

        internal object Message(string method)
        {
            MethodInfo m = Engine.FindMethod(GetType(), method, 0);
            return m == null ? null : Engine.Call(this, m, null);
        }

        internal override void EnabledChanged()
        {
            if ((object)go == null || !go.wasActive || !awoken || destroyed) return;
            if (enabled != enableCalled) { enableCalled = enabled; Message(enabled ? "OnEnable" : "OnDisable"); }
        }

        internal override void DestroyComponent()
        {
            if (destroyed) return;
            destroyed = true;
            StopAllCoroutines();
            CancelInvoke();
            Engine.behaviours.Remove(this);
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
            // Unity logs an error and starts nothing when the game object is inactive; here the
            // routine runs to its first yield, and the frame loop stops it on the next frame.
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

        public void StopCoroutine(IEnumerator routine) { Engine.coroutines.FindAll(co => co.owner == (object)this && co.stack.Contains(routine)).ForEach(StopCoroutine); }
        public void StopAllCoroutines() { Engine.coroutines.FindAll(co => co.owner == (object)this).ForEach(StopCoroutine); }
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
        internal static long frameCount, invokeOrder;
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GameObject> removals = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, double>> delayedDestroys = new List<KeyValuePair<Object, double>>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        /// <summary>Runs one frame of deltaTime (unscaled) seconds.</summary>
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
                if (b.started || !Runs(b)) continue;
                b.started = true;
                IEnumerator routine = b.Message("Start") as IEnumerator;
                if (routine != null) b.StartCoroutine(routine);
            }
            // FixedUpdate runs exactly once per frame with the frame's deltaTime; Unity runs it
            // zero or more times per frame on a fixed step, with Time.deltaTime equal to
            // fixedDeltaTime inside it.
            Broadcast(all, "FixedUpdate");
            Broadcast(all, "Update");
            List<Invocation> due = invokes.FindAll(i => i.due <= now);
            due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.order.CompareTo(b.order));
            foreach (Invocation i in due)
            {
                if (!invokes.Contains(i)) continue;
                if (i.rate < 0) invokes.Remove(i);
                else i.due = Math.Max(i.due + i.rate, now + 1e-6);
                MethodInfo m = FindMethod(i.owner.GetType(), i.method, 0);
                if (m != null) Call(i.owner, m, null);
                else Report(i.owner.GetType().Name + "." + i.method, new MissingMethodException("Invoke: no method " + i.method));
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.owner.StopCoroutine(co);
                else if (co.steppedFrame != frameCount && co.waitUntil <= now && (co.waitFor == null || co.waitFor.done)) co.Step();
            }
            Broadcast(all, "LateUpdate");
            Broadcast(all, "OnGUI");
            foreach (KeyValuePair<Object, double> d in delayedDestroys.FindAll(d => d.Value <= now))
            {
                delayedDestroys.Remove(d);
                Object.Destroy(d.Key);
            }
            inFrame = false;
            removals.ForEach(Remove);
            removals.Clear();
            Input.EndFrame();
        }

        private static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        private static void Broadcast(MonoBehaviour[] all, string message)
        {
            foreach (MonoBehaviour b in all) if (b.started && Runs(b)) b.Message(message);
        }

        internal static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray()) if (Runs(b)) b.Message(message);
        }

        /// <summary>A destroyed object leaves its parent and the scene at the end of the frame, or at once between frames.</summary>
        internal static void Remove(GameObject go)
        {
            if (inFrame) { removals.Add(go); return; }
            if ((object)go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            Forget(go);
        }

        private static void Forget(GameObject go)
        {
            SceneObjects.Remove(go);
            foreach (Transform child in go.transform.children) Forget(child.go);
        }

        /// <summary>For tests: forgets the scene without callbacks; time, input, prefs (re-read), quit and errors as at start.</summary>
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
            Application.quitting = QuitRequested = false;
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

        /// <summary>The method of that name on the type or a base, most derived first; argc -1 takes 0 or 1 parameters.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            Dictionary<string, MethodInfo> table;
            if (!methods.TryGetValue(type, out table)) methods[type] = table = new Dictionary<string, MethodInfo>();
            string key = argc == 0 ? name : name + "/" + argc;
            MethodInfo found;
            if (table.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    m => m.Name == name && (m.GetParameters().Length == argc || (argc < 0 && m.GetParameters().Length <= 1)));
            }
            return table[key] = found;
        }

        /// <summary>Runs a callback; an exception is printed and kept in Errors, and the frame goes on.</summary>
        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Report(target.GetType().Name + "." + m.Name, e); return null; }
        }

        internal static void Call(UnityEngine.Events.UnityAction action)
        {
            try { action(); }
            catch (Exception e) { Report(action.Method.DeclaringType.Name + "." + action.Method.Name, e); }
        }

        internal static void Report(string where, Exception e)
        {
            string line = "[exception] " + where + ": " + e.Message;
            if (!string.IsNullOrEmpty(e.StackTrace)) line += " " + e.StackTrace.Split('\n')[0].Trim();
            Console.WriteLine(line);
            Errors.Add(line);
        }

        /// <summary>Eases t (0..1) by a tween library's ease name (EaseOutCubic, easeInOutQuad, linear…).</summary>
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
            return e.Contains("out") ? 1 - f(1 - t) : f(t);
        }
    }

    /// <summary>World position is the parents' positions plus the local one (their rotation and scale are left out).</summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform above;
        public Vector3 localPosition, localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return above; } set { SetParent(value, true); } }
        public Transform root { get { return (object)above == null ? this : above.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
        public Vector3 position { get { return localPosition + ParentPosition; } set { localPosition = value - ParentPosition; } }
        private Vector3 ParentPosition { get { return (object)above == null ? Vector3.zero : above.position; } }
        /// <summary>
        /// Angles are added per axis; Unity composes rotations as quaternions, so under a rotated
        /// parent the results differ.
        /// </summary>
        public Vector3 eulerAngles { get { return localEulerAngles + ParentAngles; } set { localEulerAngles = value - ParentAngles; } }
        private Vector3 ParentAngles { get { return (object)above == null ? Vector3.zero : above.eulerAngles; } }
        public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.eulerAngles; } }
        public Quaternion localRotation { get { return Quaternion.Euler(localEulerAngles); } set { localEulerAngles = value.eulerAngles; } }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = (object)above == null ? Vector3.one : above.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position, euler = eulerAngles;
            bool before = go.activeInHierarchy;
            if ((object)above != null) above.children.Remove(this);
            above = newParent;
            if ((object)above != null) above.children.Add(this);
            // Position and angles are kept, but localScale is not adjusted; Unity also rescales to
            // keep the world scale.
            if (worldPositionStays) { position = pos; eulerAngles = euler; }
            if (go.activeInHierarchy != before) { if (before) go.Deactivate(); else go.Activate(); }
        }

        /// <summary>A descendant by names separated by '/'.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if ((object)t == null) return null;
            }
            return t;
        }

        /// <summary>
        /// A root transform gets a throwaway list, so setting its sibling index has no effect;
        /// Unity reorders root objects in the scene.
        /// </summary>
        private List<Transform> Siblings { get { return (object)above != null ? above.children : new List<Transform> { this }; } }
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
            // worldUp is ignored and roll comes out 0; Unity uses worldUp to orient the up
            // direction.
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude < 1e-10f) return;
            float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
            eulerAngles = new Vector3(pitch, (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0f);
        }
    }
}
