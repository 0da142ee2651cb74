// Stand-in for the Unity engine's player loop and services: it keeps the registered scenes, loads
// one, and runs frames (Awake, Start, FixedUpdate, contacts, Update, coroutines). The example and
// the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<string> Scenes = new List<string>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Behaviour> Behaviours = new List<Behaviour>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static bool building;
        static int frame;
        static double clock;
        internal static string pending;

        public static string Scene { get; private set; }
        public static bool Stopped;

        public static void Register(string name, Action build)
        {
            if (!builders.ContainsKey(name)) Scenes.Add(name);
            builders[name] = build;
        }

        public static void Load(string name)
        {
            foreach (var old in Objects)
            {
                old.destroyed = true;
                foreach (var part in old.parts) part.destroyed = true;
            }
            Objects.Clear();
            Behaviours.Clear();
            routines.Clear();
            touching.Clear();
            Scene = name;
            Console.WriteLine("Scene: " + name);
            building = true;
            if (builders.TryGetValue(name, out var build)) build();
            building = false;
            Wake();
        }

        /// <summary>
        /// Awake, once, for every behaviour whose object is active, and OnEnable for each one that
        /// has just come alive; called after a build and on SetActive.
        /// </summary>
        internal static void Wake()
        {
            for (int i = 0; !building && i < Behaviours.Count; i++)
            {
                var b = Behaviours[i];
                if (!b.awake && b.gameObject.activeInHierarchy)
                {
                    b.awake = true;
                    Send(b, "Awake");
                }
                bool was = b.on;
                b.on = Live(b);
                if (b.on && !was) Send(b, "OnEnable");
            }
        }

        public static void Frame()
        {
            // Every frame advances a fixed 0.02 seconds times timeScale, unlike Unity, where
            // deltaTime follows the real time of the last frame.
            Time.deltaTime = 0.02f * Time.timeScale;
            clock += Time.deltaTime;
            frame++;
            for (int i = 0; i < Behaviours.Count; i++)
            {
                var b = Behaviours[i];
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            // FixedUpdate runs exactly once a frame here, before Update; Unity may run it several
            // times or not at all in one frame.
            Each("FixedUpdate");
            Contacts();
            Each("Update");
            for (int i = 0; i < routines.Count; i++)
            {
                var r = routines[i];
                if (!r.owner.gameObject.activeInHierarchy
                    || r.frame < frame && clock >= r.at - Time.deltaTime / 2 && !Step(r)) routines.RemoveAt(i--);
            }
            Input.held.Clear();
            if (pending != null)
            {
                var name = pending;
                pending = null;
                Load(name);
            }
        }

        static bool Live(Behaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        static void Each(string message)
        {
            for (int i = 0; i < Behaviours.Count; i++)
                if (Behaviours[i].started && Live(Behaviours[i])) Send(Behaviours[i], message);
        }

        /// <summary>
        /// Every collider is a sphere of its radius; a trigger pair gets Enter once and Stay each
        /// frame, a solid pair with a Rigidbody gets OnCollisionEnter once.
        /// </summary>
        static void Contacts()
        {
            var colliders = new List<Collider>();
            foreach (var go in Objects)
                if (go.activeInHierarchy) colliders.AddRange(go.GetComponents<Collider>());
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy
                        || Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) continue;
                    now.Add((a, b));
                    bool first = !touching.Contains((a, b));
                    // Trigger messages need no Rigidbody on either collider here, unlike Unity,
                    // and no Exit message is ever sent when a pair separates.
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (first) Tell(a, b, "OnTriggerEnter", b, a);
                        Tell(a, b, "OnTriggerStay", b, a);
                    }
                    else if (first && (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null))
                        Tell(a, b, "OnCollisionEnter", new Collision(b.gameObject), new Collision(a.gameObject));
                }
            touching = now;
        }

        static void Tell(Collider a, Collider b, string message, object toA, object toB)
        {
            foreach (var part in a.GetComponents<Behaviour>())
                if (part.started && Live(part)) Send(part, message, toA);
            foreach (var part in b.GetComponents<Behaviour>())
                if (part.started && Live(part)) Send(part, message, toB);
        }

        static void Send(Behaviour b, string message, params object[] args)
        {
            var key = (b.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(key.Item1.Name + "." + message + ": " + e.InnerException);
            }
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public double at;
        }

        internal static void Begin(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            if (Step(r)) routines.Add(r);
        }

        /// <summary>
        /// Runs a coroutine to its next yield: 0 waits a frame, WaitForSeconds waits scaled time.
        /// </summary>
        static bool Step(Routine r)
        {
            if (!r.steps.MoveNext()) return false;
            r.frame = frame;
            r.at = clock + (r.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        /// <summary>Presses the key down in the next frame.</summary>
        public static void Hold(KeyCode key) => held.Add(key);

        public static bool GetKeyDown(KeyCode key) => held.Contains(key);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs live only in memory for the run and hold only ints, unlike Unity, which stores
        /// them between runs.
        /// </summary>
        public static readonly Dictionary<string, int> Saved = new Dictionary<string, int>();

        public static int GetInt(string key) => Saved.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => Saved[key] = value;
    }

    public static class Application
    {
        public static int loadedLevel => Engine.Scenes.IndexOf(Engine.Scene);

        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(Engine.Scenes[index]);

        /// <summary>
        /// Only prints the address; Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Opens " + url);

        public static void Quit()
        {
            // Unity closes the player; here Stopped ends the host's input loop.
            Console.WriteLine("The game quits.");
            Engine.Stopped = true;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class AudioSource
    {
        /// <summary>
        /// Plays nothing, unlike Unity, which plays the clip at that point.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The load happens at the end of the current frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
    }
}
