// Stand-in for the Unity engine, not Unity's code: the members that the scripts and the start call,
// and Engine, a plain frame loop in place of the engine's player.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Takes effect at the end of the frame: the object and its children leave the scene.
        /// </summary>
        public static void Destroy(GameObject obj) => Engine.destroyed.Add(obj);

        public static void DontDestroyOnLoad(Object target) =>
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        public static T[] FindObjectsOfType<T>() => Engine.objects.SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string name;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        private Transform parent;
        private readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, next = Engine.now + Engine.Ms(time), rate = Engine.Ms(repeatRate) });
    }

    public class SerializeField : System.Attribute { }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// min inclusive, max exclusive; min when max is not above it.
        /// </summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public static class Screen
    {
        public static int width, height;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    /// <summary>
    /// The frame loop: a tenth of a second of game time a frame.
    /// </summary>
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public long next, rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static string sceneToLoad;
        // Game time in milliseconds.
        internal static long now;

        internal static long Ms(double seconds) => (long)System.Math.Round(seconds * 1000);

        /// <summary>
        /// Empties the scene, the kept objects too, and sets game time back to zero.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            destroyed.Clear();
            invokes.Clear();
            sceneToLoad = null;
            now = 0;
        }

        public static void Run(double seconds)
        {
            for (var end = now + Ms(seconds); now < end;)
            {
                Frame();
            }
        }

        /// <summary>
        /// Start for new behaviours, the due invokes, Update, then the destroys and the scene load.
        /// </summary>
        public static void Frame()
        {
            var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var invoke in invokes.Where(i => i.next <= now).ToList())
            {
                invoke.next += invoke.rate;
                Call(invoke.owner, invoke.method);
            }
            foreach (var behaviour in behaviours)
            {
                Call(behaviour, "Update");
            }
            foreach (var obj in destroyed)
            {
                obj.transform.SetParent(null);
                Remove(obj);
            }
            destroyed.Clear();
            if (sceneToLoad != null)
            {
                var scene = sceneToLoad;
                sceneToLoad = null;
                objects.RemoveAll(o => !o.kept);
                SceneManagement.SceneManager.scenes[scene]();
            }
            invokes.RemoveAll(i => !objects.Contains(i.owner.gameObject));
            now += 100;
        }

        private static void Remove(GameObject obj)
        {
            objects.Remove(obj);
            foreach (Transform child in obj.transform)
            {
                Remove(child.gameObject);
            }
        }

        /// <summary>
        /// Calls a method of any access by name; as in the engine, what it throws is logged and the
        /// game goes on.
        /// </summary>
        public static void Call(object target, string method)
        {
            try
            {
                target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log($"{e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scenes, built by the program's own code, by name.
        /// </summary>
        public static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();

        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}

// Namespaces that the scripts import and use nothing from.
namespace UnityEngine.UI { }
namespace UnityEngine.Rendering { }
namespace UnityEngine.UIElements { }
namespace Unity.VisualScripting { }
