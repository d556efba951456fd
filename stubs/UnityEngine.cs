// Stand-in for the Unity engine: the members that the scripts call, and a frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public class GameObject
{
    readonly List<Component> _components = new();
    public Transform transform { get; }
    public GameObject() => transform = AddComponent<Transform>();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        _components.Add(component);
        Component.All.Add(component);
        if (component is MonoBehaviour behaviour) { behaviour.Send("Awake"); behaviour.Send("OnEnable"); }
        return component;
    }
    public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();
}

public class Component
{
    internal static readonly List<Component> All = new();
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    // Objects have no children here.
    public T GetComponentInChildren<T>() => GetComponent<T>();
}

public class MonoBehaviour : Component
{
    bool _started;
    internal void Send(string message) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

    // Runs one frame of Time.fixedDeltaTime: Start before a behaviour's first frame, then FixedUpdate, Update, LateUpdate.
    public static void RunFrame()
    {
        var behaviours = All.OfType<MonoBehaviour>().ToList();
        foreach (var b in behaviours.Where(b => !b._started)) { b._started = true; b.Send("Start"); }
        foreach (var message in new[] { "FixedUpdate", "Update", "LateUpdate" }) behaviours.ForEach(b => b.Send(message));
    }
}

public class Camera : Component
{
    /// <summary>
    /// Returns the first Camera ever added, with no tag check. Unity returns the first enabled
    /// camera tagged MainCamera.
    /// </summary>
    public static Camera main => All.OfType<Camera>().FirstOrDefault();
}

public class Transform : Component
{
    public Vector3 position { get; set; }
    public Quaternion rotation { get; set; } = new(N.Quaternion.Identity);
    // There are no parents here.
    public Quaternion localRotation { get => rotation; set => rotation = value; }
    public Vector3 right => rotation * new Vector3(1, 0, 0);
    public Vector3 forward => rotation * new Vector3(0, 0, 1);
}

public class Rigidbody : Component
{
    /// <summary>
    /// Only a flag here, because nothing in this stub simulates physics or applies gravity.
    /// </summary>
    public bool useGravity = true;
    /// <summary>
    /// Moves the transform at once, where Unity applies the move during the next physics step.
    /// </summary>
    public void MovePosition(Vector3 position) => transform.position = position;
    public void MoveRotation(Quaternion rotation) => transform.rotation = rotation;
}

public class Animator : Component
{
    readonly Dictionary<string, float> _floats = new();
    public float speed = 1;
    public void SetFloat(string name, float value) => _floats[name] = value;
    /// <summary>
    /// A name that was never set throws KeyNotFoundException here. Unity logs a warning and returns
    /// 0.
    /// </summary>
    public float GetFloat(string name) => _floats[name];
}

public static class Time
{
    public static float fixedDeltaTime => 0.02f;
    /// <summary>
    /// Fixed at 0.02 s here, whereas Unity measures the time the last frame took.
    /// </summary>
    public static float deltaTime => fixedDeltaTime;
}

public static class Mathf
{
    public static int FloorToInt(float f) => (int)MathF.Floor(f);
    public static float Lerp(float a, float b, float t) => a + (b - a) * t;
}

public record struct Vector2(float x, float y)
{
    public static Vector2 zero => default;
    public float magnitude => MathF.Sqrt(x * x + y * y);
    public Vector2 normalized => magnitude > 1e-5f ? new(x / magnitude, y / magnitude) : zero;
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => default;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => a * d;
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    const float Degree = MathF.PI / 180;
    internal N.Quaternion q;
    internal Quaternion(N.Quaternion q) => this.q = q;

    // Turns about z, then x, then y.
    public static Quaternion Euler(Vector3 euler) =>
        new(N.Quaternion.CreateFromYawPitchRoll(euler.y * Degree, euler.x * Degree, euler.z * Degree));
    public static Quaternion LookRotation(Vector3 forward) =>
        new(N.Quaternion.CreateFromRotationMatrix(N.Matrix4x4.CreateWorld(default, -V(forward), N.Vector3.UnitY)));
    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)));
    public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
    {
        float angle = MathF.Acos(MathF.Min(MathF.Abs(N.Quaternion.Dot(from.q, to.q)), 1)) * 2 / Degree;
        return angle == 0 ? to : Slerp(from, to, maxDegreesDelta / angle);
    }
    public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.q * b.q);
    public static Vector3 operator *(Quaternion rotation, Vector3 point)
    {
        var p = N.Vector3.Transform(V(point), rotation.q);
        return new(p.X, p.Y, p.Z);
    }
    static N.Vector3 V(Vector3 v) => new(v.x, v.y, v.z);
}

public class ScriptableObject { }
public class Texture2D { }
public class SerializeFieldAttribute : Attribute { }
