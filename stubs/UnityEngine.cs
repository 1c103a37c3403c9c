// Stand-in for the Unity engine (UnityEngine): not the engine, only the members the game's scripts call,
// run headless with Unity's rules for the scripts' lifecycle, plus host hooks (Host) to build a scene and run frames.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return !a || !b ? !a && !b : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Destruction takes effect at once here: the object is marked dead, removed, and OnDestroy
        /// runs immediately. Unity delays destruction until after the current frame's update loop.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (!o)
                return;
            o.destroyed = true;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList())
                    Destroy(child.gameObject);
                foreach (Component c in go.components.ToList())
                    Destroy(c);
                Engine.objects.Remove(go);
                go.transform.parent = null;
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour mb && mb.awoken)
                    Engine.Call(mb, "OnDestroy");
            }
        }

        /// <summary>
        /// The clone keeps the source's name, whereas Unity appends "(Clone)" to it.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject clone = Engine.Clone(source, null, map);
            foreach (Component c in map.Values.OfType<Component>())
                for (System.Type t = c.GetType(); t != null; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object v && map.TryGetValue(v, out Object to))
                            f.SetValue(c, to);
            Engine.Wake(clone);
            return map[original];
        }

        public static Object FindObjectOfType(System.Type type)
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        }

        public static void DontDestroyOnLoad(Object o)
        {
            (o is Component c ? c.gameObject : (GameObject)o).keepOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool inScene = true, keepOnLoad;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Add(new Transform());
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Add((Component)System.Activator.CreateInstance(typeof(T)));
            if (!Engine.building && inScene && activeInHierarchy)
                Engine.Awake(c);
            return c;
        }

        internal Component Add(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && !Engine.building && inScene)
                Engine.Wake(this);
        }

        /// <summary>
        /// This matches only a plain name and returns the last active match, whereas Unity also
        /// accepts a slash-separated hierarchy path.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.LastOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        internal virtual Component CloneFor(GameObject go) { return go.Add((Component)MemberwiseClone()); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(new Engine.Routine { owner = this, body = routine });
        }

        internal override Component CloneFor(GameObject go)
        {
            var c = (MonoBehaviour)base.CloneFor(go);
            c.awoken = c.started = false;
            return c;
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition { get; set; }
        public Vector3 eulerAngles;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// World position is only the sum of local positions up the parents; Unity also applies
        /// each parent's rotation and scale.
        /// </summary>
        public Vector3 position { get { return parent == null ? localPosition : parent.position + localPosition; } }

        /// <summary>
        /// This adds angle times axis to the Euler angles and ignores relativeTo, whereas Unity
        /// rotates about the object's local axes for Space.Self.
        /// </summary>
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            eulerAngles = eulerAngles + axis * angle;
        }
    }

    public class Texture : Object { }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();

        internal override Component CloneFor(GameObject go)
        {
            var r = (Renderer)base.CloneFor(go);
            r.material = new Material { mainTexture = material.mainTexture };
            return r;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// This returns the camera on the first active object, without checking whether it is
        /// enabled or tagged. Unity's Camera.main is the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return (Camera)Object.FindObjectOfType(typeof(Camera)); } }

        /// <summary>
        /// The camera is treated as orthographic and unrotated, and p.z is ignored, whereas Unity
        /// uses the camera's full projection and transform.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            return transform.position + new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, 0);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// No audio plays here, and isPlaying never goes back to false, unlike Unity, which clears
        /// it when a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static Vector2 operator *(Vector2 v, float f) { return new Vector2(v.x * f, v.y * f); }
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
        public override string ToString() { return $"({x:0.##}, {y:0.##}, {z:0.##})"; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color Lerp(Color x, Color y, float t) { return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t); }
    }

    public enum Space { World, Self }
    public enum KeyCode { None, Escape }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { English }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 768;
        public static int height { get; internal set; } = 1024;
    }

    public static class Input
    {
        internal static bool down, up;
        internal static KeyCode key;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// The button number is ignored, so every button reports the one simulated button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return down; }
        public static bool GetMouseButtonUp(int button) { return up; }
        public static bool GetKeyDown(KeyCode k) { return key == k; }
    }

    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }
    }

    public static class Application
    {
        internal static string levelToLoad;
        internal static bool quit;
        public static string loadedLevelName { get; internal set; } = "MainMenu";
        public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// This is always English here, whereas Unity reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static void Quit() { Debug.Log("Application.Quit"); quit = true; }
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
        /// <summary>
        /// This only records the name; at the end of the host's frame the root objects not marked
        /// to keep are destroyed and no new scene is loaded, unlike Unity, which loads the named
        /// scene.
        /// </summary>
        public static void LoadLevel(string name) { Debug.Log("Application.LoadLevel " + name); levelToLoad = name; }
    }

    public static class Resources
    {
        /// <summary>
        /// This never fails: it returns a new Texture named after the path, whereas Unity returns
        /// null when nothing is found there.
        /// </summary>
        public static Object Load(string path) { return new Texture { name = path }; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in a text file in the working directory and reach it only on Save; Unity
        /// keeps them in platform storage and also writes them when the application quits.
        /// </summary>
        const string FILE = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FILE) ? File.ReadAllLines(FILE).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue) { return HasKey(key) ? int.Parse(Values[key]) : defaultValue; }
        public static string GetString(string key, string defaultValue) { return HasKey(key) ? Values[key] : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void Save() { File.WriteAllLines(FILE, Values.Select(p => p.Key + "=" + p.Value)); }

        // host: forget every saved value
        public static void DeleteAll() { values = new Dictionary<string, string>(); File.Delete(FILE); }
    }

    internal static class Engine
    {
        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal float wait;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<System.Action> nextFrame = new List<System.Action>();
        internal static bool building;

        internal static void Call(MonoBehaviour mb, string method)
        {
            for (System.Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, System.Type.EmptyTypes);
                if (m != null)
                {
                    m.Invoke(mb, null);
                    return;
                }
            }
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour mb && !mb.awoken && c)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
        }

        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToList())
                Awake(c);
            foreach (Transform child in go.transform.children.ToList())
                Wake(child.gameObject);
        }

        internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.SetActive(source.activeSelf);
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.eulerAngles = source.transform.eulerAngles;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
                map[c] = c.CloneFor(go);
            foreach (Transform child in source.transform.children)
                Clone(child.gameObject, go.transform, map);
            return go;
        }

        internal static void Resume(Routine r)
        {
            if (!r.body.MoveNext())
                routines.Remove(r);
            else
            {
                r.wait = r.body.Current is WaitForSeconds w ? w.seconds : 0;
                if (!routines.Contains(r))
                    routines.Add(r);
            }
        }
    }

    // host: what the engine's player does around the scripts
    public static class Host
    {
        public static IEnumerable<GameObject> objects { get { return Engine.objects; } }
        public static bool quitAsked { get { return Application.quit; } }

        public static void Build(System.Action build)
        {
            Engine.building = true;
            try
            {
                build();
            }
            finally
            {
                Engine.building = false;
            }
            foreach (GameObject go in Engine.objects.ToList())
                if (go.transform.parent == null)
                    Engine.Wake(go);
        }

        public static T Prefab<T>(T original) where T : Object
        {
            GameObject go = original is Component c ? c.gameObject : original as GameObject;
            go.inScene = false;
            Engine.objects.Remove(go);
            foreach (Transform child in go.transform.children)
                Prefab(child.gameObject);
            return original;
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            System.Action[] due = Engine.nextFrame.ToArray();
            Engine.nextFrame.Clear();
            foreach (System.Action answer in due)
                answer();
            // Coroutines resume here before Start and Update, whereas Unity resumes yield-null and
            // WaitForSeconds coroutines after Update.
            foreach (Engine.Routine r in Engine.routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy)
                    Engine.routines.Remove(r);
                else if ((r.wait -= deltaTime) <= 0)
                    Engine.Resume(r);
            }
            List<MonoBehaviour> live = Engine.objects.ToList().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
            foreach (MonoBehaviour b in live.Where(b => !b.started && b))
            {
                b.started = true;
                Engine.Call(b, "Start");
            }
            foreach (MonoBehaviour b in live.Where(b => b && b.started && b.enabled && b.gameObject.activeInHierarchy))
                Engine.Call(b, "Update");
            Input.down = Input.up = false;
            Input.key = KeyCode.None;
            if (Application.levelToLoad != null)
            {
                foreach (GameObject go in Engine.objects.ToList())
                    if (go.transform.parent == null && !go.keepOnLoad)
                        Object.Destroy(go);
                Application.loadedLevelName = Application.levelToLoad;
                Application.levelToLoad = null;
            }
        }

        public static void Mouse(Vector3 world, bool down)
        {
            Camera cam = Camera.main;
            float unit = 2 * cam.orthographicSize / Screen.height;
            Vector3 p = world - cam.transform.position;
            Input.mousePosition = new Vector3(p.x / unit + Screen.width / 2f, p.y / unit + Screen.height / 2f, 0);
            Input.down = down;
            Input.up = !down;
        }

        public static void Key(KeyCode key) { Input.key = key; }
        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void SetReachable(bool reachable) { Application.internetReachability = reachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
    }
}
