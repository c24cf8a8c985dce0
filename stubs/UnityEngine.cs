// Stand-in for the Unity engine (UnityEngine): what the scripts and the start call, doing as Unity does where a
// script relies on it. There is no renderer, physics, sound device or editor here: the start plays the host,
// registering the scenes and prefabs and running the frames through Engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        internal object MemberwiseCopy()
        {
            return MemberwiseClone();
        }

        public static implicit operator bool(Object o)
        {
            return o != null && !o.destroyed;
        }

        public static GameObject Instantiate(GameObject original)
        {
            return Engine.Instantiate(original);
        }

        public static void Destroy(Object o)
        {
            Engine.doomed.Add(o);
        }

        public static void DestroyImmediate(Object o)
        {
            Engine.Destroy(o);
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            go.transform.root.gameObject.kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, kept;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; internal set; }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            // Every object gets a RectTransform in this stub; Unity gives a plain Transform to
            // objects that are not UI.
            transform = AddComponent<RectTransform>();
            this.inScene = inScene;
            if (inScene)
            {
                Engine.scene.Add(this);
            }
        }

        public bool activeInHierarchy
        {
            get { return inScene && !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Activation here only wakes behaviours never awoken; Unity also sends OnEnable on
        /// activation and OnDisable on deactivation, which this stub never sends.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
            {
                Engine.Wake(this);
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(c) == null)
                {
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
            }
            components.Add(c);
            Engine.Wake(this);
            return c;
        }

        /// <summary>
        /// A method that no behaviour has is skipped silently here; Unity's default SendMessage
        /// options require a receiver and log an error.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(b, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        Vector3 angles;
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; internal set; }
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public int childCount { get { return children.Count; } }
        public Transform root { get { return parent == null ? this : parent.root; } }

        public Vector3 eulerAngles
        {
            get { return angles; }
            set { angles = new Vector3((value.x % 360 + 360) % 360, (value.y % 360 + 360) % 360, (value.z % 360 + 360) % 360); }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Local position, rotation and scale stay as they are in this stub; Unity's SetParent
        /// keeps the world position by default and changes the local values to do so.
        /// </summary>
        public void SetParent(Transform p)
        {
            if (gameObject.destroyed)
            {
                return;
            }
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            parent = p;
            if (p != null)
            {
                p.children.Add(this);
            }
            Engine.Wake(gameObject);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    /// <summary>
    /// There is no enabled flag here, so each behaviour on an active object gets Start and Update;
    /// in Unity a disabled behaviour gets neither.
    /// </summary>
    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Engine.scene.Where(go => go.tag == "MainCamera" && go.activeInHierarchy).Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c); }
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static int Abs(int value)
        {
            return Math.Abs(value);
        }

        public static float Abs(float value)
        {
            return Math.Abs(value);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return max > min ? random.Next(min, max) : min;
        }

        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float unscaledDeltaTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// The link is only printed here; Unity hands it to the platform to open.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("Opens " + url);
        }
    }

    /// <summary>
    /// Prefs reach disk only through Load and Save of a tab-separated file named by Load; Unity
    /// keeps them in the platform's own storage and also writes them when the application quits.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        static string file;

        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return prefs.TryGetValue(key, out object v) && v is int i ? i : 0;
        }

        public static float GetFloat(string key)
        {
            return prefs.TryGetValue(key, out object v) && v is float f ? f : 0;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            prefs[key] = value;
        }

        public static void Load(string path)
        {
            file = path;
            prefs.Clear();
            if (!File.Exists(path))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split('\t');
                prefs[p[1]] = p[0] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)int.Parse(p[2]);
            }
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, prefs.Select(p => (p.Value is float ? "f\t" : "i\t") + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject))
            {
                return Engine.prefabs.TryGetValue(path, out GameObject prefab) ? (T)(Object)prefab : null;
            }
            string dir = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null)
            {
                return null;
            }
            // Any type but TextAsset is made an empty Sprite named by its full path, where Unity
            // loads the asset of the asked type and names it after its file.
            Object o = typeof(T) == typeof(TextAsset) ? new TextAsset { text = File.ReadAllText(file) } : (Object)new Sprite();
            o.name = path;
            return (T)o;
        }
    }

    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static int activeScene = -1, sceneToLoad = -1;
        static bool loading;
        internal static readonly List<Object> doomed = new List<Object>();
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static IEnumerable<GameObject> Objects
        {
            get { return scene.ToList(); }
        }

        public static void Frame(float unscaledDeltaTime)
        {
            Time.unscaledDeltaTime = unscaledDeltaTime;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                if (b.gameObject.activeInHierarchy && !b.destroyed)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
            {
                if (b.gameObject.activeInHierarchy && !b.destroyed)
                {
                    Send(b, "Update");
                }
            }
            while (doomed.Count > 0)
            {
                Object o = doomed[0];
                doomed.RemoveAt(0);
                if (!o.destroyed)
                {
                    Destroy(o);
                }
            }
            if (sceneToLoad >= 0)
            {
                LoadScene();
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        static void LoadScene()
        {
            foreach (GameObject go in scene.Where(go => go.transform.parent == null && !go.kept).ToList())
            {
                Destroy(go);
            }
            activeScene = sceneToLoad;
            sceneToLoad = -1;
            loading = true;
            scenes[activeScene]();
            loading = false;
            foreach (GameObject go in scene.Where(go => go.transform.parent == null).ToList())
            {
                Wake(go);
            }
        }

        internal static void Destroy(Object o)
        {
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component c = (Component)o;
                c.gameObject.components.Remove(c);
                Gone(c);
                return;
            }
            if (go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
                go.transform.parent = null;
            }
            foreach (Transform t in Tree(go.transform))
            {
                t.gameObject.components.ForEach(Gone);
                t.gameObject.destroyed = true;
                scene.Remove(t.gameObject);
            }
        }

        static void Gone(Component c)
        {
            if (c is MonoBehaviour b && b.awoken)
            {
                Send(b, "OnDestroy");
            }
            c.destroyed = true;
        }

        public static GameObject Prefab(GameObject go)
        {
            foreach (Transform t in Tree(go.transform))
            {
                t.gameObject.inScene = false;
                scene.Remove(t.gameObject);
            }
            return go;
        }

        public static List<Transform> Tree(Transform t)
        {
            List<Transform> all = new List<Transform> { t };
            foreach (Transform child in t.children)
            {
                all.AddRange(Tree(child));
            }
            return all;
        }

        internal static void Wake(GameObject go)
        {
            if (loading || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Transform t in Tree(go.transform))
            {
                foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!b.awoken && t.gameObject.activeInHierarchy)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                    }
                }
            }
        }

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (m != null)
                {
                    try
                    {
                        m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
                    }
                    catch (TargetInvocationException e)
                    {
                        Console.WriteLine(e.InnerException);
                    }
                    return;
                }
            }
        }

        internal static GameObject Instantiate(GameObject original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            GameObject copy = Copy(original, copies);
            loading = wasLoading;
            copy.name = original.name + "(Clone)";
            foreach (Component c in copies.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c);
                        if (v is Object o && copies.ContainsKey(o))
                        {
                            f.SetValue(c, copies[o]);
                        }
                        else if (v is Events.UnityEventBase e)
                        {
                            f.SetValue(c, e.Copy());
                        }
                    }
                }
            }
            Wake(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject go = new GameObject(original.name, true) { tag = original.tag, activeSelf = original.activeSelf };
            go.components.Clear();
            foreach (Component c in original.components)
            {
                // Fields are copied one by one, so lists and other references that are not engine
                // objects are shared with the original in this stub; Unity's Instantiate gives the
                // clone its own copies of serialized fields.
                Component copy = (Component)c.MemberwiseCopy();
                copy.gameObject = go;
                if (copy is MonoBehaviour b)
                {
                    b.awoken = b.started = false;
                }
                go.components.Add(copy);
                copies[c] = copy;
            }
            go.transform = (Transform)copies[original.transform];
            go.transform.children = new List<Transform>();
            go.transform.parent = null;
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copies).transform.SetParent(go.transform);
            }
            return go;
        }
    }
}
