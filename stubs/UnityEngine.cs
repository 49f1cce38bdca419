/*
 * Stand-in for the Unity engine (UnityEngine and UnityEngine.SceneManagement), written for this
 * project so that its scripts run without Unity. It keeps a hierarchy of GameObjects and
 * components, calls the MonoBehaviour lifecycle by reflection, runs a frame loop on a simulated
 * clock that the host steps through Engine, builds the scenes that the host registers and fills
 * their empty serialized fields, and offers the few services that the scripts call. Nothing is
 * drawn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // Unity's test: false for null and for a destroyed object.
        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        /// <summary>
        /// Only sets the flag, and does so at once; Unity waits for the end of the frame, calls
        /// OnDisable and OnDestroy on behaviours and takes a destroyed component off its
        /// GameObject, while here it stays in the component list.
        /// </summary>
        public static void Destroy(Object obj) => obj.destroyed = true;

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

        public static Object[] FindObjectsOfType(Type type) =>
            SceneManager.Components().Where(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToArray();

        /// <summary>
        /// The copy keeps the original's name; Unity names it with "(Clone)" appended.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = source.Clone(map);
            foreach (Component component in map.Values.OfType<Component>())
                foreach (FieldInfo field in Engine.Fields(component.GetType()))
                    if (field.GetValue(component) is Object value && map.TryGetValue(value, out Object mapped))
                        field.SetValue(component, mapped);
            copy.transform.SetParent(parent);
            Engine.Refresh(copy);
            return (T)map[original];
        }

        internal Object Copy() => (Object)MemberwiseClone();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this, name = name };
            components.Add(transform);
            SceneManager.roots.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            Engine.Refresh(this);
            return component;
        }

        internal IEnumerable<GameObject> Tree() =>
            new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Tree()));

        internal GameObject Clone(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component component in components.Skip(1))
            {
                var clone = (Component)component.Copy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                    behaviour.awoken = behaviour.enabledState = behaviour.started = false;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in transform.children)
                child.gameObject.Clone(map).transform.SetParent(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public int GetSiblingIndex() => parent == null ? SceneManager.roots.IndexOf(gameObject) : parent.children.IndexOf(this);

        public void SetParent(Transform newParent)
        {
            if (parent == null) SceneManager.roots.Remove(gameObject); else parent.children.Remove(this);
            parent = newParent;
            if (parent == null) SceneManager.roots.Add(gameObject); else parent.children.Add(this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, enabledState, started;

        public void Invoke(string methodName, float time) => Engine.Schedule(this, time, () => Call(methodName));

        /// <summary>
        /// The routine runs to its first yield at once, as in Unity, but only a yielded
        /// WaitForSecondsRealtime delays it; any other value, such as WaitForSeconds or a nested
        /// coroutine, resumes it with no wait. It also keeps running while its GameObject is
        /// inactive and stops only once the owner is destroyed, whereas Unity stops coroutines when
        /// the object is deactivated.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
            return new Coroutine();
        }

        internal void Call(string methodName) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public class Coroutine { }

    public class WaitForSecondsRealtime
    {
        public float waitTime;

        public WaitForSecondsRealtime(float time) => waitTime = time;
    }

    /// <summary>
    /// The host's side of the stand-in: the simulated clock, the frame loop and key presses.
    /// </summary>
    public static class Engine
    {
        private static readonly List<(float due, MonoBehaviour owner, Action action)> timers = new List<(float, MonoBehaviour, Action)>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static float time { get; private set; }
        public static bool quit { get; internal set; }

        public static void Press(KeyCode key) => keysDown.Add(key);

        /// <summary>One frame: a pending scene load, Start, Update, then the delays that are due.</summary>
        public static void Step(float deltaTime = 0.1f)
        {
            SceneManager.LoadPending();
            time += deltaTime;
            List<MonoBehaviour> behaviours = SceneManager.Components().OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b && b.enabledState && !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b && b.enabledState))
                behaviour.Call("Update");
            foreach (var timer in timers.Where(t => t.due <= time).ToList())
            {
                timers.Remove(timer);
                if (timer.owner) timer.action();
            }
            keysDown.Clear();
        }

        /// <summary>Steps until the pending delays and scene loads are over.</summary>
        public static void Run()
        {
            int frames = 0;
            do Step(); while ((timers.Count > 0 || SceneManager.pending != null) && !quit && ++frames < 1000);
        }

        internal static void Schedule(MonoBehaviour owner, float delay, Action action) => timers.Add((time + delay, owner, action));

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                Schedule(owner, (routine.Current as WaitForSecondsRealtime)?.waitTime ?? 0f, () => Resume(owner, routine));
        }

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (; type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return field;
        }

        /// <summary>Calls Awake, OnEnable and OnDisable where a behaviour's active state changed.</summary>
        internal static void Refresh(GameObject root)
        {
            if (SceneManager.building) return;
            foreach (GameObject gameObject in root.Tree().ToList())
                foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    bool active = !behaviour.destroyed && gameObject.activeInHierarchy;
                    if (active == behaviour.enabledState) continue;
                    if (active && !behaviour.awoken)
                    {
                        behaviour.awoken = true;
                        behaviour.Call("Awake");
                        if (!gameObject.activeInHierarchy) continue;
                    }
                    behaviour.enabledState = active;
                    behaviour.Call(active ? "OnEnable" : "OnDisable");
                }
        }
    }

    public enum KeyCode { Escape, Return, Space }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    public static class Application
    {
        /// <summary>
        /// A writable field here, under the local application data folder; in Unity it is a
        /// read-only property.
        /// </summary>
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UndercoverID");

        /// <summary>
        /// Only raises Engine.quit, which ends Engine.Run; Unity closes the player instead.
        /// </summary>
        public static void Quit() => Engine.quit = true;
    }

    /// <summary>Kept as a JSON file in persistentDataPath, written on each change.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string file;

        private static Dictionary<string, string> Values
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (file != path)
                {
                    file = path;
                    values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        /// <summary>
        /// Every value is stored as a string, so a key written with SetString is parsed here; Unity
        /// keeps the types apart and returns defaultValue.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string value) ? value : defaultValue;

        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        private static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Reads the Resources folder shipped next to the build output.</summary>
    public static class Resources
    {
        /// <summary>
        /// Only text is loaded: the first file with that name and any extension becomes a
        /// TextAsset, so loading any other type gives null, unlike Unity.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) } as T;
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public class Animator : Component
    {
        private readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();

        /// <summary>
        /// Uses string.GetHashCode, which differs from Unity's hash and, in .NET, changes between
        /// processes, so ids only match within one run.
        /// </summary>
        public static int StringToHash(string name) => name.GetHashCode();

        /// <summary>
        /// Any id is stored; Unity ignores a parameter that its controller does not define.
        /// </summary>
        public void SetBool(int id, bool value) => bools[id] = value;

        public bool GetBool(string name) => bools.TryGetValue(StringToHash(name), out bool value) && value;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1f, 1f, 1f);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);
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

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        /// <summary>
        /// Keeps only the texture; rect and pivot are ignored.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;

        public GameObject[] GetRootGameObjects() => SceneManager.roots.ToArray();
    }

    /// <summary>
    /// The host registers a builder for each scene name. A load unloads the current scene at the
    /// start of the next frame, builds the new one and fills its empty serialized fields.
    /// </summary>
    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static List<GameObject> roots = new List<GameObject>();
        internal static string pending;
        internal static bool building;
        private static string activeScene;

        public static Scene GetActiveScene() => new Scene { name = activeScene };

        public static void LoadScene(string sceneName) => pending = sceneName;

        internal static IEnumerable<Component> Components() => roots.ToList().SelectMany(root => root.Tree()).SelectMany(o => o.components);

        internal static void LoadPending()
        {
            if (pending == null) return;
            string sceneName = pending;
            pending = null;
            if (!scenes.TryGetValue(sceneName, out Action build))
                throw new ArgumentException("Scene '" + sceneName + "' is not registered");
            List<GameObject> old = roots;
            roots = new List<GameObject>();
            foreach (GameObject root in old)
            {
                foreach (GameObject gameObject in root.Tree())
                    foreach (Object obj in gameObject.components.Append<Object>(gameObject))
                        obj.destroyed = true;
                Engine.Refresh(root);
            }
            building = true;
            build();
            foreach (Component component in Components().ToList())
                Fill(component);
            building = false;
            activeScene = sceneName;
            foreach (GameObject root in roots.ToList())
                Engine.Refresh(root);
        }

        // As a scene file would: an empty field gets the scene's component of that MonoBehaviour
        // type, or else a child object named after the field, carrying that component.
        private static void Fill(Component component)
        {
            foreach (FieldInfo field in Engine.Fields(component.GetType()))
            {
                Type type = field.FieldType;
                if (!field.IsPublic && !field.IsDefined(typeof(SerializeField)) || field.GetValue(component) != null
                    || type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
                    continue;
                Object value = typeof(MonoBehaviour).IsAssignableFrom(type) ? Components().FirstOrDefault(type.IsInstanceOfType) : null;
                if (value == null)
                {
                    var child = new GameObject(field.Name);
                    child.transform.SetParent(component.transform);
                    value = type == typeof(GameObject) ? child : type == typeof(Transform) ? child.transform : child.AddComponent(type);
                    if (value is Component created) Fill(created);
                }
                field.SetValue(component, value);
            }
        }
    }
}
