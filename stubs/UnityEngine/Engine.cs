// Stand-in for the Unity engine, not Unity's code: objects and components, the MonoBehaviour
// lifecycle, coroutines on game time and the frame loop that the host (example/, tests/) steps.
// Nothing is drawn; what a player would see of the engine is printed as one line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Component =>
            GameObject.all.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeInHierarchy =>
            activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag: unlike Unity, no OnEnable or OnDisable runs, and deactivating an
        /// object leaves its coroutines running.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(required.m_Type0.IsInstanceOfType))
                {
                    AddComponent(required.m_Type0);
                }
            }
            // Awake and Start wait for Wake, which runs at Begin and at the end of each frame.
            // Unity instead calls Awake at once when a component is added to an active object.
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            found.AddRange(components.OfType<T>());
            foreach (var child in transform.children)
            {
                child.gameObject.Collect(found, includeInactive);
            }
        }

        public static GameObject Find(string name) =>
            all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public sealed class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Sums local positions up the parent chain and ignores parent scale and rotation,
            // which Unity applies.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void Translate(Vector3 translation) => position += translation;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine);
            coroutine.Step();
            return coroutine;
        }

        internal void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    /// <summary>
    /// Runs its routine to the next yield, then waits for the frame that game time makes due; a
    /// scene change ends it with its object.
    /// </summary>
    public sealed class Coroutine
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        readonly IEnumerator routine;
        internal long due;

        internal Coroutine(IEnumerator routine) => this.routine = routine;

        internal void Step()
        {
            running.Remove(this);
            if (!routine.MoveNext())
            {
                return;
            }
            // WaitForSeconds is rounded to whole 60 Hz frames, e.g. 0.45 s waits 27 frames. Unity
            // resumes on the first frame after that much scaled time has passed.
            var frames = routine.Current is WaitForSeconds wait ? Math.Round(wait.seconds * Player.FramesPerSecond) : 1;
            due = Player.frame + (long)frames;
            running.Add(this);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// A fixed 1/60 s per frame here; in Unity it is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => 1f / Player.FramesPerSecond;
    }

    public enum KeyCode
    {
        None,
        /// <summary>
        /// Escape is 1 here, while Unity's KeyCode.Escape is 27.
        /// </summary>
        Escape,
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => key != KeyCode.None && Player.HeldKey == key;
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("open " + url);

        public static void Quit()
        {
            Console.WriteLine("quit");
            Player.Quit = true;
        }
    }

    /// <summary>
    /// The host's side of the stand-in, as the Unity player would do it: scene builders by name,
    /// fixed-step frames on game time, a key held for a frame, and the end of the run on quit.
    /// </summary>
    public static class Player
    {
        public const int FramesPerSecond = 60;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static long frame;
        internal static string sceneName;
        internal static string pendingScene;
        internal static KeyCode HeldKey;
        public static bool Quit { get; internal set; }

        /// <summary>Starts a fresh run: forgets every object, the time and the loaded PlayerPrefs.</summary>
        public static void Reset()
        {
            Unload();
            frame = 0;
            Time.time = 0;
            pendingScene = null;
            Quit = false;
            AudioListener.level = 1;
            PlayerPrefs.Unload();
        }

        /// <summary>Builds and starts the first scene; a scene is ready for input once loaded.</summary>
        public static void Begin(string scene)
        {
            Load(scene);
            Wake();
        }

        public static void Run(float seconds)
        {
            for (var n = Math.Round(seconds * FramesPerSecond); n > 0 && !Quit; n--)
            {
                Frame();
            }
        }

        public static void Press(KeyCode key)
        {
            HeldKey = key;
            Frame();
            HeldKey = KeyCode.None;
        }

        /// <summary>One frame; the player's input, if any, is handled before the updates.</summary>
        public static void Frame(Action input = null)
        {
            frame++;
            Time.time = (float)(frame / (double)FramesPerSecond);
            input?.Invoke();
            foreach (var behaviour in Behaviours().Where(b => b.started))
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Call("Update");
                }
            }
            foreach (var coroutine in Coroutine.running.Where(c => c.due <= frame).ToList())
            {
                coroutine.Step();
            }
            if (pendingScene != null)
            {
                Load(pendingScene);
            }
            Wake();
            if (Quit)
            {
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Awake, then Start, for each behaviour that has become active since; run at the end of a
        /// frame, so that what a frame shows is started before the player's next input.
        /// </summary>
        static void Wake()
        {
            foreach (var behaviour in Behaviours().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                behaviour.Call("Awake");
            }
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
        }

        static List<MonoBehaviour> Behaviours() =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void Load(string scene)
        {
            Unload();
            pendingScene = null;
            sceneName = scene;
            Console.WriteLine("scene " + scene);
            Scenes[scene]();
        }

        static void Unload()
        {
            foreach (var gameObject in GameObject.all)
            {
                gameObject.destroyed = true;
                gameObject.components.ForEach(c => c.destroyed = true);
            }
            GameObject.all.Clear();
            Coroutine.running.Clear();
        }
    }
}
