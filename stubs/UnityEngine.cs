// Stand-in for the Unity engine: the members the scripts call, and Engine, the fixed-step player.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute { }
public enum FindObjectsSortMode { None }

public class Object
{
    public string name;
    /// <summary>
    /// Also finds components of inactive objects, which Unity skips by default.
    /// </summary>
    public static T FindFirstObjectByType<T>() => Engine.All<T>().FirstOrDefault();
    public static T[] FindObjectsByType<T>(FindObjectsSortMode mode) => Engine.All<T>().ToArray();
}

public class ScriptableObject : Object { }
public class Texture2D : Object { }

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    public readonly Transform transform;
    public string tag;
    public bool activeSelf = true;
    public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); Engine.Objects.Add(this); }
    /// <summary>
    /// Only flips the flag; unlike Unity, Engine still steps the components of an inactive object.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public bool CompareTag(string value) => tag == value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component, new() { T component = new T { gameObject = this }; components.Add(component); return component; }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    internal bool started;
    internal void Call(string method, params object[] args) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class Transform : Component
{
    public Vector3 localPosition;
    public Quaternion localRotation;
    /// <summary>
    /// There is no parenting here: position is localPosition, whereas Unity adds the parent
    /// transforms.
    /// </summary>
    public Vector3 position { get => localPosition; set => localPosition = value; }
    public Vector3 forward => localRotation.Rotate(new Vector3(0, 0, 1));
    public Vector3 right => localRotation.Rotate(new Vector3(1, 0, 0));
}

public class Rigidbody : Component
{
    public Vector3 linearVelocity, angularVelocity;
}

public class Collider : Component
{
    public bool isTrigger;
}

public class BoxCollider : Collider
{
    public Vector3 size = new Vector3(1, 1, 1);
    public Bounds bounds => new Bounds { center = transform.position, size = size };
}

public struct Bounds
{
    public Vector3 center, size;
    public bool Contains(Vector3 point) => Intersects(new Bounds { center = point });
    public bool Intersects(Bounds b)
    {
        Vector3 d = b.center + center * -1, s = b.size + size;
        return Math.Abs(d.x) * 2 <= s.x && Math.Abs(d.y) * 2 <= s.y && Math.Abs(d.z) * 2 <= s.z;
    }
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => default;
    public Vector3 normalized => this * (1 / Math.Max(MathF.Sqrt(x * x + y * y + z * z), 1e-5f));
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Vector2
{
    public float x, y;
    public static Vector2 zero => default;
}

public struct Quaternion
{
    Vector3 euler;
    public static Quaternion Euler(Vector3 euler) => new Quaternion { euler = euler };
    static (float, float) Turn(float a, float b, float degrees)
    {
        float r = degrees * MathF.PI / 180;
        return (a * MathF.Cos(r) - b * MathF.Sin(r), a * MathF.Sin(r) + b * MathF.Cos(r));
    }
    // Unity turns about z, then x, then y
    internal Vector3 Rotate(Vector3 v)
    {
        (v.x, v.y) = Turn(v.x, v.y, euler.z);
        (v.y, v.z) = Turn(v.y, v.z, euler.x);
        (v.z, v.x) = Turn(v.z, v.x, euler.y);
        return v;
    }
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Debug
{
    public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
}

public static class Engine
{
    public static readonly List<GameObject> Objects = new List<GameObject>();
    internal static List<T> All<T>() => Objects.SelectMany(o => o.components).OfType<T>().ToList();

    public static void Step()
    {
        foreach (MonoBehaviour behaviour in All<MonoBehaviour>().Where(b => !b.started))
        {
            behaviour.started = true;
            behaviour.Call("Start");
        }
        All<Unity.MLAgents.Agent>().ForEach(agent => agent.Decide());
        All<MonoBehaviour>().ForEach(behaviour => behaviour.Call("FixedUpdate"));
        // Unlike Unity, a body gets no gravity or solid contacts: it moves by its velocity for one
        // 0.02 s step, and only the triggers it crosses get messages, not the body's own object.
        foreach (Rigidbody body in All<Rigidbody>())
        {
            BoxCollider box = body.GetComponent<BoxCollider>();
            Bounds before = box.bounds;
            body.transform.position += body.linearVelocity * 0.02f;
            foreach (BoxCollider trigger in All<BoxCollider>().Where(t => t.isTrigger))
            {
                bool was = trigger.bounds.Intersects(before), now = trigger.bounds.Intersects(box.bounds);
                string message = now ? (was ? "OnTriggerStay" : "OnTriggerEnter") : was ? "OnTriggerExit" : null;
                if (message != null) trigger.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Call(message, box));
            }
        }
    }
}
