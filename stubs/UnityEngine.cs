// Stand-in for the Unity engine and its Input System keyboard: only the members the scripts call,
// and Engine, a fixed-step player that does the host's part (see README).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    public enum FindObjectsSortMode { None }

    public class Object
    {
        public string name;
        public static T FindFirstObjectByType<T>() => FindObjectsByType<T>(FindObjectsSortMode.None).FirstOrDefault();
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
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string value) => tag == value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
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
        // Unity calls these by name, private or not
        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation;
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
        public Bounds bounds => new Bounds(transform.position, size);
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        static bool Near(float a, float b, float span) => Math.Abs(a - b) <= span / 2;
        public bool Contains(Vector3 p) => Near(p.x, center.x, size.x) && Near(p.y, center.y, size.y) && Near(p.z, center.z, size.z);
        public bool Intersects(Bounds b) =>
            Near(b.center.x, center.x, b.size.x + size.x) && Near(b.center.y, center.y, b.size.y + size.y) && Near(b.center.z, center.z, b.size.z + size.z);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => default;
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;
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
        // Unity turns about z, then x, then y
        internal Vector3 Rotate(Vector3 v)
        {
            float c = euler.z * MathF.PI / 180, a = euler.x * MathF.PI / 180, b = euler.y * MathF.PI / 180;
            v = new Vector3(v.x * MathF.Cos(c) - v.y * MathF.Sin(c), v.x * MathF.Sin(c) + v.y * MathF.Cos(c), v.z);
            v = new Vector3(v.x, v.y * MathF.Cos(a) - v.z * MathF.Sin(a), v.y * MathF.Sin(a) + v.z * MathF.Cos(a));
            return new Vector3(v.x * MathF.Cos(b) + v.z * MathF.Sin(b), v.y, v.z * MathF.Cos(b) - v.x * MathF.Sin(b));
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class Engine
    {
        public const float FixedDeltaTime = 0.02f;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static List<T> All<T>() => Objects.SelectMany(o => o.components).OfType<T>().ToList();

        public static void Step()
        {
            foreach (MonoBehaviour behaviour in All<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (Unity.MLAgents.Agent agent in All<Unity.MLAgents.Agent>()) agent.Decide();
            foreach (MonoBehaviour behaviour in All<MonoBehaviour>()) behaviour.Call("FixedUpdate");
            foreach (Rigidbody body in All<Rigidbody>())
            {
                BoxCollider box = body.GetComponent<BoxCollider>();
                Bounds before = box.bounds;
                body.transform.position += body.linearVelocity * FixedDeltaTime;
                foreach (BoxCollider trigger in All<BoxCollider>().Where(t => t.isTrigger))
                {
                    bool was = trigger.bounds.Intersects(before), now = trigger.bounds.Intersects(box.bounds);
                    string message = now ? (was ? "OnTriggerStay" : "OnTriggerEnter") : was ? "OnTriggerExit" : null;
                    if (message != null) trigger.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Call(message, box));
                }
            }
        }
    }
}

namespace UnityEngine.InputSystem
{
    public class KeyControl
    {
        public bool isPressed { get; set; }
    }

    public class Keyboard
    {
        public static Keyboard current { get; } = new Keyboard();
        public readonly KeyControl aKey = new KeyControl(), dKey = new KeyControl(), wKey = new KeyControl(), sKey = new KeyControl();
    }
}
