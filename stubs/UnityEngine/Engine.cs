// Stand-in for the Unity engine: the frame loop, time, input and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine;

// The host's side: the objects of the scene and the frame loop.
public static class Engine
{
    internal static readonly List<GameObject> objects = new();
    internal static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame)> coroutines = new();
    static readonly HashSet<Behaviour> started = new();
    static readonly HashSet<(Rigidbody, Rigidbody)> contacts = new();
    internal static int frame;

    public static void Play(float seconds)
    {
        for (int intFrame = 0; intFrame < Math.Round(seconds / Time.deltaTime); intFrame++)
        {
            Broadcast("Start");
            // FixedUpdate runs exactly once per frame here, unlike Unity, where it runs zero or
            // more times per frame to keep a fixed timestep.
            Broadcast("FixedUpdate");
            Simulate();
            Live<NavMeshAgent>().ForEach(agent => agent.Walk());
            Broadcast("Update");
            foreach (var due in coroutines.Where(routine => routine.frame <= frame).ToList())
            {
                if (coroutines.Remove(due))
                {
                    Resume(due.owner, due.routine);
                }
            }
            frame++;
        }
    }

    // Replaces the scene at once: only the host's buttons load scenes here, between frames.
    internal static void Load(Action build)
    {
        objects.Clear();
        coroutines.Clear();
        build();
    }

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            var frames = routine.Current is WaitForSeconds wait ? Math.Ceiling(wait.seconds / Time.deltaTime - 1e-3) : 1;
            coroutines.Add((owner, routine, frame + Math.Max(1, (int)frames)));
        }
    }

    static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>())
        .Where(component => (component as Behaviour)?.enabled ?? true).ToList();

    // Start goes once to each behaviour, before its other messages. Messages are found by name,
    // private ones too, and skip what was turned off meanwhile.
    static void Broadcast(string message, GameObject only = null, params object[] arguments)
    {
        var behaviours = Live<Behaviour>().Where(b => (only ?? b.gameObject) == b.gameObject);
        foreach (var behaviour in behaviours.Where(message == "Start" ? started.Add : started.Contains).ToList())
        {
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }
    }

    // Bodies closer than 1 unit touch; each contact sends OnCollisionEnter to both once.
    static void Simulate()
    {
        var bodies = Live<Rigidbody>();
        bodies.ForEach(body => body.Step());
        foreach (var a in bodies)
        {
            foreach (var b in bodies.SkipWhile(body => body != a).Skip(1))
            {
                if ((a.transform.position - b.transform.position).sqrMagnitude >= 1)
                {
                    contacts.Remove((a, b));
                }
                else if (contacts.Add((a, b)))
                {
                    Broadcast("OnCollisionEnter", a.gameObject, new Collision(b.gameObject));
                    Broadcast("OnCollisionEnter", b.gameObject, new Collision(a.gameObject));
                }
            }
        }
    }
}

public static class Time
{
    /// <summary>
    /// Fixed at 0.02 here, unlike Unity, where deltaTime is the measured length of the last frame.
    /// </summary>
    public static float deltaTime => 0.02f;
    public static float fixedTime => Engine.frame * deltaTime;
}

public static class Random
{
    static System.Random generator = new();

    public static void InitState(int seed) => generator = new System.Random(seed);
    public static int Range(int min, int max) => max > min ? generator.Next(min, max) : min;
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
    /// <summary>
    /// Context is ignored here; Unity uses it to highlight that object in the Console.
    /// </summary>
    public static void LogWarning(object message, Object context) => Log("Warning: " + message);
    public static void LogError(object message) => Log("Error: " + message);
}

// Stands in for the gamepads: the host holds axes and sets the pad slots ("" is unplugged).
public static class Input
{
    static readonly Dictionary<string, float> axes = new();
    static string[] joystickNames = { };

    public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    public static void SetJoystickNames(params string[] names) => joystickNames = names;
    public static void ResetInputAxes() => axes.Clear();
    /// <summary>
    /// An axis never set gives 0 here, unlike Unity, which throws an ArgumentException for an axis
    /// not set up in the Input Manager.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static string[] GetJoystickNames() => (string[])joystickNames.Clone();
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public enum Space { World, Self }

public class SerializeField : Attribute
{
}
