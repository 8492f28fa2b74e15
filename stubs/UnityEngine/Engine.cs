// Stands in for the Unity engine's player loop and scene loading. Unity cannot run here; the host
// (the example, or a test) registers a scene builder and steps the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The player loop as Unity runs it: when a scene loads, Awake on each of its scripts; Start on
    /// each before its first Update; Update once a frame; coroutines and Invoke on simulated time;
    /// a scene load at the end of the frame that asked for it. Not part of Unity's own API.
    /// </summary>
    public static class Engine
    {
        private const float FrameTime = 1f / 60;

        /// <summary>
        /// Builds the objects of the named scene; the host registers it, as no scene files exist.
        /// </summary>
        public static Action<string> SceneBuilder;

        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<GameObject> kept = new List<GameObject>();
        private static readonly List<Timer> timers = new List<Timer>();
        private static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static string pendingScene;
        private static float time;

        private class Timer
        {
            public MonoBehaviour owner;
            public float at;
            public Action run;
        }

        public static IReadOnlyList<GameObject> Roots
        {
            get { return roots; }
        }

        /// <summary>
        /// Drops every object, kept ones included, as a fresh start of the program would.
        /// </summary>
        public static void Reset()
        {
            roots.Clear();
            kept.Clear();
            timers.Clear();
            unstarted.Clear();
            pendingScene = null;
        }

        public static void Frame()
        {
            time += FrameTime;
            foreach (MonoBehaviour behaviour in unstarted.ToList())
            {
                unstarted.Remove(behaviour);
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in LiveComponents().OfType<MonoBehaviour>().Where(b => b.enabled).ToList())
            {
                Call(behaviour, "Update");
            }
            Input.EndFrame();

            List<Timer> due = timers.Where(t => t.at <= time).ToList();
            timers.RemoveAll(due.Contains);
            foreach (Timer timer in due.Where(t => IsLive(t.owner.gameObject)))
            {
                timer.run();
            }

            if (pendingScene != null)
            {
                Load();
            }
        }

        /// <summary>
        /// Runs frames until the scene asked for is loaded and started and every coroutine and
        /// Invoke has run; always at least one frame.
        /// </summary>
        public static void RunUntilIdle()
        {
            do
            {
                Frame();
            }
            while (timers.Count > 0 || unstarted.Count > 0 || pendingScene != null);
        }

        public static bool IsLive(GameObject gameObject)
        {
            return roots.Contains(gameObject.transform.root.gameObject);
        }

        internal static IEnumerable<Component> LiveComponents()
        {
            return roots.ToList().SelectMany(root => root.GetComponentsInChildren<Component>());
        }

        internal static void AddRoot(GameObject root)
        {
            roots.Add(root);
        }

        internal static void RemoveRoot(GameObject root)
        {
            roots.Remove(root);
        }

        internal static void KeepOnLoad(GameObject root)
        {
            kept.Add(root);
        }

        internal static void LoadScene(string name)
        {
            pendingScene = name;
        }

        internal static void Schedule(MonoBehaviour owner, float delay, Action run)
        {
            timers.Add(new Timer { owner = owner, at = time + delay, run = run });
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                Schedule(owner, wait == null ? 0 : wait.seconds, delegate { Step(owner, routine); });
            }
        }

        /// <summary>
        /// Calls the most derived method of that name with no parameters, private and new ones
        /// included, if the script has one.
        /// </summary>
        internal static void Call(MonoBehaviour behaviour, string methodName)
        {
            Type type = behaviour.GetType();
            if (!methods.TryGetValue((type, methodName), out MethodInfo method))
            {
                for (Type declaring = type; method == null && declaring != typeof(MonoBehaviour); declaring = declaring.BaseType)
                {
                    method = declaring.GetMethod(methodName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                }
                methods[(type, methodName)] = method;
            }
            if (method != null)
            {
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }

        private static void Load()
        {
            string name = pendingScene;
            pendingScene = null;
            roots.RemoveAll(root => !kept.Contains(root));
            timers.RemoveAll(timer => !IsLive(timer.owner.gameObject));
            unstarted.Clear();

            SceneBuilder(name);
            foreach (MonoBehaviour behaviour in LiveComponents().OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                unstarted.Add(behaviour);
                Call(behaviour, "Awake");
            }
            Console.WriteLine("scene: " + name);
        }
    }

    /// <summary>
    /// What a coroutine yields to wait that many seconds of game time.
    /// </summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Asks for a scene by name; it loads at the end of the frame.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }
    }
}
