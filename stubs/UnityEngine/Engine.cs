// Stand-in for the Unity engine: the frame loop, scenes, time, input and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: the objects of the current scene and the frame loop that
    /// plays them.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame)> coroutines = new();
        static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();
        static readonly HashSet<(Rigidbody, Rigidbody)> contacts = new HashSet<(Rigidbody, Rigidbody)>();
        static Action pendingScene;
        static bool inFrame;
        internal static int frame;

        /// <summary>
        /// Plays the given seconds in frames of Time.deltaTime.
        /// </summary>
        public static void Play(float seconds)
        {
            for (int intFrame = 0; intFrame < Math.Round(seconds / Time.deltaTime); intFrame++)
            {
                Frame();
            }
        }

        static void Frame()
        {
            inFrame = true;
            foreach (var behaviour in Live<Behaviour>().Where(started.Add))
            {
                Send(behaviour, "Start");
            }
            Broadcast("FixedUpdate");
            Simulate();
            foreach (var agent in Live<NavMeshAgent>())
            {
                agent.Walk(Time.deltaTime);
            }
            Broadcast("Update");
            foreach (var due in coroutines.Where(routine => routine.frame <= frame).ToList())
            {
                if (coroutines.Remove(due))
                {
                    Resume(due.owner, due.routine);
                }
            }
            frame++;
            inFrame = false;
            if (pendingScene != null)
            {
                Load(pendingScene);
            }
        }

        /// <summary>
        /// Replaces every object of the current scene by what build makes, at once when called from
        /// the host and before the next frame when called from a script.
        /// </summary>
        internal static void Load(Action build)
        {
            pendingScene = inFrame ? build : null;
            if (!inFrame)
            {
                objects.Clear();
                coroutines.Clear();
                started.Clear();
                contacts.Clear();
                build();
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                int intFrames = routine.Current is WaitForSeconds wait ? (int)Math.Ceiling(wait.seconds / Time.deltaTime - 1e-3) : 1;
                coroutines.Add((owner, routine, frame + Math.Max(1, intFrames)));
            }
        }

        static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<T>())
            .Where(component => !(component is Behaviour behaviour) || behaviour.enabled)
            .ToList();

        static void Broadcast(string message)
        {
            foreach (var behaviour in Live<Behaviour>().Where(started.Contains))
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, message);
                }
            }
        }

        // Messages are found by name, private ones too.
        static void Send(Behaviour behaviour, string message, params object[] args)
        {
            var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>
        /// Forces to velocity, drag, velocity to position; then bodies that come closer than 1 unit
        /// both get OnCollisionEnter, once per contact.
        /// </summary>
        static void Simulate()
        {
            var bodies = Live<Rigidbody>();
            foreach (var body in bodies)
            {
                body.Step(Time.deltaTime);
            }
            for (int i = 0; i < bodies.Count; i++)
            {
                for (int j = i + 1; j < bodies.Count; j++)
                {
                    var pair = (bodies[i], bodies[j]);
                    if ((bodies[i].transform.position - bodies[j].transform.position).sqrMagnitude >= 1)
                    {
                        contacts.Remove(pair);
                    }
                    else if (contacts.Add(pair))
                    {
                        Collide(bodies[i].gameObject, bodies[j].gameObject);
                        Collide(bodies[j].gameObject, bodies[i].gameObject);
                    }
                }
            }
        }

        static void Collide(GameObject body, GameObject other)
        {
            foreach (var behaviour in body.components.OfType<Behaviour>().ToList())
            {
                if (behaviour.enabled && body.activeInHierarchy)
                {
                    Send(behaviour, "OnCollisionEnter", new Collision(other));
                }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float fixedTime => Engine.frame * deltaTime;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static int Range(int minInclusive, int maxExclusive) =>
            maxExclusive > minInclusive ? generator.Next(minInclusive, maxExclusive) : minInclusive;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message, Object context) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    /// <summary>
    /// Stands in for the gamepads: the host holds axes at values and sets the pad slots, where an
    /// empty name is an unplugged slot.
    /// </summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static string[] joystickNames = new string[0];

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void SetJoystickNames(params string[] names) => joystickNames = names;
        public static void ResetInputAxes() => axes.Clear();

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static string[] GetJoystickNames() => (string[])joystickNames.Clone();
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum Space
    {
        World,
        Self
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> buildSettings = new Dictionary<string, Action>();

        /// <summary>
        /// Lists a scene in the build settings, with the code that builds it.
        /// </summary>
        public static void AddToBuildSettings(string sceneName, Action build) => buildSettings[sceneName] = build;

        public static void LoadScene(string sceneName)
        {
            if (buildSettings.TryGetValue(sceneName, out var build))
            {
                Engine.Load(build);
            }
            else
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not in the build settings");
            }
        }
    }
}
