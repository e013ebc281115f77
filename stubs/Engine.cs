// Stand-in for the Unity engine (not Unity's code): only the members the game's scripts call, and
// a plain engine loop. Scenes are builders registered by name; there is no rendering, physics or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine loop: scenes, the objects in the loaded scene, frames at 60 a second, pressed keys.
    /// </summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly List<(Object target, float left)> destroyQueue = new List<(Object, float)>();
        internal static AsyncOperation pending;
        public static bool loading => pending != null;
        static bool building;

        /// <summary>
        /// Destroys every root object not kept by DontDestroyOnLoad, builds the scene, then wakes its
        /// active objects.
        /// </summary>
        public static void Load(string scene)
        {
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.kept).ToList())
                g.DestroyNow();
            building = true;
            try { scenes[scene](); }
            finally { building = false; }
            Application.loadedLevelName = scene;
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList())
                Refresh(g);
        }

        /// <summary>
        /// Keeps a built object out of the scene, as a prefab for Instantiate.
        /// </summary>
        public static GameObject Prefab(GameObject g)
        {
            objects.Remove(g);
            foreach (var c in g.transform.children)
                Prefab(c.gameObject);
            return g;
        }

        public static void Frame()
        {
            if (pending != null)
            {
                var load = pending;
                pending = null;
                Load(load.scene);
                load.isDone = true;
            }
            var live = Live().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.live).ToList();
            foreach (var b in live.Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var b in live.Where(b => b.live))
                b.Call("Update");
            foreach (var b in live.Where(b => b.live))
                foreach (var r in b.routines.ToList())
                {
                    if (r.wait is WaitForSeconds w && (w.left -= Time.deltaTime) > 1e-5f)
                        continue;
                    b.routines.Remove(r);
                    b.Resume(r.name, r.routine);
                }
            for (int i = destroyQueue.Count - 1; i >= 0; i--)
            {
                var (target, left) = destroyQueue[i];
                destroyQueue[i] = (target, left -= Time.deltaTime);
                if (left <= 0f)
                {
                    destroyQueue.RemoveAt(i);
                    target.DestroyNow();
                }
            }
            keys.Clear();
        }

        internal static List<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();

        /// <summary>
        /// Runs Awake (once) and OnEnable on scripts that have just become active and enabled.
        /// </summary>
        internal static void Refresh(GameObject g)
        {
            if (building || !objects.Contains(g))
                return;
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
            {
                bool on = g.activeInHierarchy && b.enabled && !b.destroyed;
                if (on && !b.live)
                {
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        b.Call("Awake");
                    }
                    b.live = true;
                    b.Call("OnEnable");
                }
                else if (!on && b.live)
                {
                    // Going inactive or disabled drops the coroutines and calls no OnDisable.
                    // Unity calls OnDisable, and it keeps a disabled script's coroutines running,
                    // stopping them only when the object is deactivated.
                    b.live = false;
                    b.routines.Clear();
                }
            }
            foreach (var c in g.transform.children.ToList())
                Refresh(c.gameObject);
        }
    }

    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// A delay of 0 destroys at once here, while Unity defers destruction until after the
        /// current Update loop.
        /// </summary>
        public static void Destroy(Object o, float t = 0f)
        {
            if (t > 0f)
                Engine.destroyQueue.Add((o, t));
            else
                o.DestroyNow();
        }

        internal virtual void DestroyNow() => destroyed = true;

        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;

        /// <summary>
        /// Only a GameObject can be copied here, and passing a component throws; Unity copies the
        /// component's object and returns the copy's component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)((GameObject)(Object)original).Clone(null);

        public static T FindObjectOfType<T>() where T : Object => Engine.Live().SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        internal Object Copy() => (Object)MemberwiseClone();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Engine.Refresh(this);
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>() where T : Component => GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

        public void SetActive(bool value)
        {
            active = value;
            Engine.Refresh(this);
        }

        /// <summary>
        /// Matches the name only, while Unity also accepts a path such as "Parent/Child".
        /// </summary>
        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);

        /// <summary>
        /// Calls the named method, with the argument where it takes one, on each script of the object.
        /// </summary>
        public void SendMessage(string method, object value = null)
        {
            // A method that no script has is skipped silently, whereas Unity by default logs an
            // error that the message had no receiver.
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                b.Call(method, value);
        }

        internal override void DestroyNow()
        {
            base.DestroyNow();
            Engine.objects.Remove(this);
            transform.parent = null;
            foreach (var c in components)
                c.destroyed = true;
            foreach (var c in transform.children.ToList())
                c.gameObject.DestroyNow();
        }

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, active = active };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (var c in components.Where(c => c != transform))
            {
                // Fields are copied shallowly, so a reference to an object inside the original
                // still points there; Unity points such references at the matching copy.
                var clone = (Component)c.Copy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b)
                    b.Reset();
                copy.components.Add(clone);
            }
            foreach (var c in transform.children.ToList())
                c.gameObject.Clone(copy.transform);
            Engine.Refresh(copy);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() where T : Component => gameObject.GetComponentInParent<T>();

        internal override void DestroyNow()
        {
            base.DestroyNow();
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set { isEnabled = value; Engine.Refresh(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;
        internal List<(string name, IEnumerator routine, object wait)> routines = new List<(string, IEnumerator, object)>();

        internal void Reset()
        {
            awoken = started = live = false;
            routines = new List<(string, IEnumerator, object)>();
        }

        internal object Call(string method, object value = null)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m?.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
        }

        /// <summary>
        /// Runs the named coroutine up to its first yield now, and on from there in later frames.
        /// </summary>
        public void StartCoroutine(string method) => Resume(method, (IEnumerator)Call(method));

        public void StopCoroutine(string method) => routines.RemoveAll(r => r.name == method);

        internal void Resume(string method, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((method, routine, routine.Current));
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                Engine.Refresh(gameObject);
            }
        }

        public Vector3 position
        {
            // Parent rotation and scale are ignored here: world position is the parent's position
            // plus the local one, while Unity applies both.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Quaternion rotation { get => localRotation; set => localRotation = value; }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => default;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        // A straight line rather than an arc: enough for a camera easing towards a point.
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(Vector3 e) => new Quaternion { eulerAngles = e };
        public static Quaternion Euler(float x, float y, float z) => Euler(new Vector3(x, y, z));
    }

    public struct Color
    {
        public float r, g, b, a;
        public static implicit operator Color(Color32 c) => new Color { r = c.r / 255f, g = c.g / 255f, b = c.b / 255f, a = c.a / 255f };
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public enum RigidbodyConstraints { None, FreezePosition }
    public enum KeyCode { Escape }
    public enum RuntimePlatform { LinuxPlayer, Android }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public RigidbodyConstraints constraints;
    }

    public struct SoftJointLimit { public float limit; }

    public class ConfigurableJoint : Component
    {
        public SoftJointLimit lowAngularXLimit, highAngularXLimit, angularZLimit;
    }

    public class MeshRenderer : Behaviour { }
    public class Collider : Component { }
    public struct ContactPoint { public Collider thisCollider; }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public class Camera : Behaviour { public float orthographicSize; }
    public class AudioClip : Object { }
    public class CanvasGroup : Component { public float alpha = 1f; }
    public static class AudioListener { public static bool pause; }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying;
        /// <summary>
        /// Play only sets a flag that nothing clears, and PlayOneShot does nothing, so no sound is
        /// made; in Unity isPlaying turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// A fixed sixtieth of a second times timeScale, whereas Unity measures the real frame
        /// time.
        /// </summary>
        public static float deltaTime => timeScale / 60f;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public class AsyncOperation
    {
        internal string scene;
        public bool isDone;
        public float progress;
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string loadedLevelName;
        public static void OpenURL(string url) => Debug.Log("open " + url);
        public static void LoadLevel(string scene) => Engine.Load(scene);

        /// <summary>
        /// The scene is ready at once (progress 0.9) and replaces the current one at the next frame.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string scene) => Engine.pending = new AsyncOperation { scene = scene, progress = 0.9f };
    }

    public class WaitForSeconds
    {
        internal float left;
        public WaitForSeconds(float seconds) => left = seconds;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// Kept in a text file, a key and a value a line; path may point it elsewhere.
    /// </summary>
    public static class PlayerPrefs
    {
        static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, string> prefs;

        public static string path { get => file; set { file = value; prefs = null; } }

        static Dictionary<string, string> Prefs => prefs ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        static void Save() => File.WriteAllLines(file, Prefs.Select(p => p.Key + "\t" + p.Value));

        static void Set(string key, string value)
        {
            // Each change is written to the file at once; Unity keeps changes in memory until
            // PlayerPrefs.Save or the application quits.
            Prefs[key] = value;
            Save();
        }

        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
        public static float GetFloat(string key, float defaultValue = 0f) => Prefs.TryGetValue(key, out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static void DeleteKey(string key)
        {
            Prefs.Remove(key);
            Save();
        }
    }

    public class HideInInspector : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color;
    }

    public class Slider : Behaviour { public float value; }
}
