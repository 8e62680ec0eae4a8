// A plain stand-in for the Unity engine: only the members that the scripts and the example call. Nothing is
// drawn or heard; the example does the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute { }

public class GameObject
{
    public string tag;
    public Transform transform = new Transform();
    readonly List<Component> components = new List<Component>();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        Call(component, "Awake");
        Call(component, "OnEnable");
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Unity logs an error when no component has the method; this stub skips silently.
    /// </summary>
    public void SendMessage(string methodName, object value = null)
    {
        foreach (Behaviour b in components.OfType<Behaviour>().Where(b => b.enabled)) { Call(b, methodName, value); }
    }

    internal static void Call(Component c, string methodName, object value = null) =>
        c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(c, value == null ? null : new[] { value });
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    bool on = true;
    public bool enabled
    {
        get => on;
        set { if (on != value) { on = value; GameObject.Call(this, value ? "OnEnable" : "OnDisable"); } }
    }
}

public class MonoBehaviour : Behaviour
{
    internal static List<(IEnumerator routine, float at)> waiting = new List<(IEnumerator, float)>();

    public void StartCoroutine(IEnumerator routine) => Resume(routine);

    // The example calls it once a step. Time sums float steps, so a wait may end a rounding error early.
    public static void RunCoroutines()
    {
        foreach (var w in waiting.ToArray().Where(w => Time.time >= w.at - 1e-4f)) { waiting.Remove(w); Resume(w.routine); }
    }

    static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext()) { waiting.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0))); }
    }
}

public class WaitForSeconds
{
    public float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Transform
{
    public Vector3 position, eulerAngles;
    /// <summary>
    /// Unity keeps rotation as a quaternion and reports eulerAngles within 0 to 360; this stub only
    /// sums angles, so they can go negative or past 360.
    /// </summary>
    public void Rotate(Vector3 eulers) => eulerAngles += eulers;
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool freezeRotation;

    // Turns the force by the body's angle about z and adds it to velocity: a mass of 1, one fixed step.
    public void AddRelativeForce(Vector3 f)
    {
        float a = transform.eulerAngles.z * Mathf.PI / 180f;
        velocity += new Vector3(f.x * MathF.Cos(a) - f.y * MathF.Sin(a), f.x * MathF.Sin(a) + f.y * MathF.Cos(a), f.z);
    }
}

public class AudioSource : Component
{
    public bool isPlaying;
    public void PlayOneShot(AudioClip clip) => isPlaying = true;
    public void Stop() => isPlaying = false;
}

public class AudioClip { }

public class ParticleSystem
{
    public bool isPlaying;
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}

public class Collision { public GameObject gameObject; }

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a) => a * -1f;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public static class Mathf
{
    public const float PI = MathF.PI, Epsilon = float.Epsilon;
    public static float Sin(float f) => MathF.Sin(f);
}

/// <summary>
/// Unity sets both values itself and they are read-only there; here the example assigns them.
/// </summary>
public static class Time { public static float time, deltaTime; }

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public static class Application
{
    public static event Action quitting;
    public static void Quit() => quitting?.Invoke();
}
