// Stand-in for UnityEngine (no Unity on this machine): time, input set by the host, application, saved
// preferences, logging, screen, device and Android calls, a box-only raycast, the camera, and the plain
// components (physics bodies and colliders, renderers, canvas, particles, animator, audio) and assets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get { return (float)Engine.now; } }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode { None = 0, Return = 13, Escape = 27, Space = 32, Mouse0 = 323 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public int fingerId;
        public Vector2 position;
    }

    /// <summary>Mouse and keys as the host sets them; the host taps with the mouse, so there are no touches.</summary>
    public static class Input
    {
        private static bool pendingDown, down, held, up, upNext;
        private static Vector3 pendingPosition;
        private static readonly List<KeyCode> pendingKeys = new List<KeyCode>();
        private static readonly List<KeyCode> keys = new List<KeyCode>();

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// No touches are ever reported, and GetTouch gives a blank Touch for any index, while
        /// Unity reports real touches on a device.
        /// </summary>
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { return new Touch(); }
        /// <summary>
        /// Only button 0 is ever pressed here, so buttons 1 and 2 always read false, while Unity
        /// reports all mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        /// <summary>
        /// A simulated key lasts one frame, so GetKey equals GetKeyDown here, while Unity's GetKey
        /// stays true for every frame the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }

        /// <summary>Stand-in extra: button 0 goes down at that screen point in the next frame (and up in the one after).</summary>
        public static void SimulateMouseDown(Vector3 screenPosition) { pendingDown = true; pendingPosition = screenPosition; }

        /// <summary>Stand-in extra: the key is down in the next frame.</summary>
        public static void SimulateKeyDown(KeyCode key) { pendingKeys.Add(key); }

        internal static void BeginFrame()
        {
            up = upNext;
            upNext = false;
            if (pendingDown) { down = held = true; mousePosition = pendingPosition; pendingDown = false; }
            keys.AddRange(pendingKeys);
            pendingKeys.Clear();
        }

        internal static void EndFrame()
        {
            upNext = held;
            down = held = up = false;
            keys.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            upNext = pendingDown = false;
            pendingKeys.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Application
    {
        internal static bool quitting;
        public static int targetFrameRate = -1;
        public static bool isPlaying { get { return true; } }

        /// <summary>The first call: OnApplicationQuit on every active behaviour, prefs saved, Engine.QuitRequested set.</summary>
        public static void Quit()
        {
            if (quitting) return;
            quitting = true;
            Engine.Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }
    }

    /// <summary>Kept in PlayerPrefs.txt in the working folder: a line "i|f|s TAB "key" TAB "value"" each (JSON strings).</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> data;
        private static string path;

        private static Dictionary<string, object> Data
        {
            get
            {
                if (data != null) return data;
                path = Path.GetFullPath("PlayerPrefs.txt");
                data = new Dictionary<string, object>();
                foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
                {
                    string[] f = line.Split('\t');
                    string value = JsonSerializer.Deserialize<string>(f[2]);
                    data[JsonSerializer.Deserialize<string>(f[1])] = f[0] == "i" ? int.Parse(value) : f[0] == "f" ? float.Parse(value, CultureInfo.InvariantCulture) : (object)value;
                }
                return data;
            }
        }

        private static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Data.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Data[key] = value; }
        public static void SetFloat(string key, float value) { Data[key] = value; }
        public static void SetString(string key, string value) { Data[key] = value ?? ""; }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void DeleteKey(string key) { Data.Remove(key); }
        public static void DeleteAll() { Data.Clear(); }

        public static void Save()
        {
            if (data == null) return;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in data)
            {
                string value = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : kv.Value.ToString();
                sb.Append(kv.Value is int ? "i" : kv.Value is float ? "f" : "s").Append('\t').Append(JsonSerializer.Serialize(kv.Key)).Append('\t').Append(JsonSerializer.Serialize(value)).Append('\n');
            }
            File.WriteAllText(path, sb.ToString());
        }

        /// <summary>For Engine.Reset: the file is read again on next use.</summary>
        internal static void Drop() { data = null; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("[log] " + message); }
        public static void LogWarning(object message) { Console.WriteLine("[warning] " + message); }
        public static void LogError(object message) { Console.WriteLine("[error] " + message); }
    }

    public static class Screen
    {
        /// <summary>
        /// These sizes are fixed, while Unity reports the real screen or window size;
        /// ScreenPointToRay and any layout maths depend on them.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    public static class Handheld
    {
        /// <summary>
        /// Nothing vibrates; a line is printed instead.
        /// </summary>
        public static void Vibrate() { Console.WriteLine("[vibrate]"); }
    }

    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }

        /// <summary>The activity's "quitSelf" quits the application; any other call is printed.</summary>
        public void Call(string methodName, params object[] args)
        {
            if (methodName == "quitSelf") Application.Quit();
            else Console.WriteLine("[android] " + methodName);
        }

        /// <summary>
        /// Always returns default(T), such as null or 0, while Unity calls the Java method and
        /// returns its result.
        /// </summary>
        public T Call<T>(string methodName, params object[] args) { return default(T); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName)
        {
            if (fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("currentActivity");
            return default(T);
        }

        public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
    }

    public struct LayerMask
    {
        private static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }, { "createPanel", 8 }
        };
        private static int nextLayer = 9;

        /// <summary>The built-in layers, "createPanel" 8, and any other name a new index from 9 up.</summary>
        public static int NameToLayer(string layerName)
        {
            int layer;
            if (!layers.TryGetValue(layerName, out layer)) layers[layerName] = layer = nextLayer++;
            return layer;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames) mask |= 1 << NameToLayer(n);
            return mask;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;

        /// <summary>The nearest enabled box collider (axis-aligned) on an active object of the mask's layers.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            bool found = false;
            foreach (GameObject go in Engine.SceneObjects)
            {
                if ((layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy) continue;
                // Only BoxColliders are tested, and always as boxes aligned with the world axes,
                // so rotation is ignored and sphere and mesh colliders are never hit, while Unity
                // tests every collider type with its rotation.
                foreach (BoxCollider box in go.GetComponents<BoxCollider>())
                {
                    if (!box.enabled) continue;
                    Vector3 s = go.transform.lossyScale;
                    Vector3 center = go.transform.position + new Vector3(box.center.x * s.x, box.center.y * s.y, box.center.z * s.z);
                    Vector3 half = new Vector3(Math.Abs(box.size.x * s.x), Math.Abs(box.size.y * s.y), Math.Abs(box.size.z * s.z)) / 2f;
                    float d = Enter(ray, center - half, center + half);
                    if (d >= 0f && d <= best)
                    {
                        best = d;
                        found = true;
                        hitInfo.distance = d;
                        hitInfo.point = ray.origin + ray.direction * d;
                        hitInfo.collider = box;
                    }
                }
            }
            return found;
        }

        /// <summary>Distance along the ray to where it enters the box, or -1.</summary>
        private static float Enter(Ray ray, Vector3 min, Vector3 max)
        {
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < lo[i] || o[i] > hi[i]) return -1f; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && near >= 0f ? near : -1f;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The Camera of the first active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go != null ? go.GetComponent<Camera>() : null;
            }
        }

        /// <summary>A top-down camera: 100 pixels a unit around the screen's middle, looking straight down.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            // Position and rotation of the camera aside, no projection is applied: screen point
            // (460, 740) gives an origin offset of (1.0, 0, 1.0) from the camera, and screen y
            // moves along world z.
            Vector3 origin = transform.position + new Vector3((position.x - Screen.width / 2f) / 100f, 0f, (position.y - Screen.height / 2f) / 100f);
            return new Ray(origin, Vector3.down);
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        /// <summary>Keeps what it is given: the force is added to velocity (no physics is simulated).</summary>
        public void AddForce(Vector3 force) { velocity += force; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class MeshCollider : Collider { }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
    }

    /// <summary>What the host hands to OnCollisionEnter/Exit.</summary>
    public class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop is called, while Unity's turns false once the system has
        /// finished.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>Keeps the parameters it is given; no animation runs.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        private readonly List<string> bools = new List<string>();

        private float Get(string name) { float v; return parameters.TryGetValue(name, out v) ? v : 0f; }
        public void SetBool(string name, bool value) { parameters[name] = value ? 1f : 0f; if (!bools.Contains(name)) bools.Add(name); }
        public bool GetBool(string name) { return Get(name) != 0f; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return (int)Get(name); }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        /// <summary>
        /// The trigger stays set until it is overwritten, while Unity resets a trigger once a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = 1f; }
        public void Play(string stateName) { }

        /// <summary>The bools that are true, for the host's view of the screen.</summary>
        public List<string> TrueBools { get { return bools.FindAll(GetBool); } }
    }

    /// <summary>Prints the clip it plays (nothing while muted).</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop is called, while Unity's turns false when a
            // non-looping clip ends.
            isPlaying = clip != null;
            if (clip != null && !mute) Console.WriteLine("[sound] " + clip.name);
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null && !mute) Console.WriteLine("[sound] " + clip.name); }
        public void Stop() { isPlaying = false; }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { if (clip != null) Console.WriteLine("[sound] " + clip.name); }
    }

    /// <summary>Assets: blank placeholders named after their path (no art here); a text asset holds its file's text.</summary>
    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Texture2D : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }
}
