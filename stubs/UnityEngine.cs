// A plain stand-in of the Unity engine, not Unity: only what the game's scripts call, and the frame
// (Engine.Frame) that the start drives in the engine's place. See README.md for what it leaves out.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal virtual bool Gone => false;

    // A destroyed object compares equal to null
    public static bool operator ==(Object a, Object b) => a is null || a.Gone ? b is null || b.Gone : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object o) => base.Equals(o);
    public override int GetHashCode() => base.GetHashCode();

    // The object (a component's object) and its children leave the scene
    public static void Destroy(Object obj)
    {
        // Destroying a component here removes its whole object, at once; Unity removes only that
        // component, and not until after the current frame's update loop.
        GameObject g = obj as GameObject ?? ((Component)obj).gameObject;
        g.destroyed = true;
        Engine.objects.Remove(g);
        foreach (Transform child in g.transform.children)
        {
            Destroy(child.gameObject);
        }
    }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = Copy(original);
        copy.transform.position = position;
        return copy;
    }

    static GameObject Copy(GameObject original)
    {
        // The copy starts active even when the original is inactive, and component fields are
        // copied shallowly; Unity keeps the original's active state and remaps references inside
        // the copied hierarchy to the copies.
        GameObject g = new GameObject { tag = original.tag };
        g.transform.position = original.transform.position;
        foreach (Component c in original.components)
        {
            g.Add((Component)c.MemberwiseClone());
        }
        foreach (Transform child in original.transform.children)
        {
            Copy(child.gameObject).transform.SetParent(g.transform);
        }
        return g;
    }

    // The components of every active object
    public static T[] FindObjectsOfType<T>() => Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;
    internal bool destroyed;
    internal List<Component> components = new();

    public GameObject()
    {
        transform = new Transform { gameObject = this };
        Engine.objects.Add(this);
    }

    internal override bool Gone => destroyed;
    public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : Component, new() => Add(new T());
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T GetComponentInChildren<T>() => Tree().OfType<T>().FirstOrDefault();
    IEnumerable<Component> Tree() => components.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

    internal T Add<T>(T c) where T : Component
    {
        c.gameObject = this;
        components.Add(c);
        return c;
    }

    public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

    public void SendMessage(string methodName, SendMessageOptions options)
    {
        if (!Send(methodName) && options == SendMessageOptions.RequireReceiver)
        {
            Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    // Calls the method on each component that has it, private ones too
    internal bool Send(string methodName, params object[] args) => components.ToArray().Count(c => !destroyed && Engine.Call(c, methodName, args)) > 0;
}

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    internal override bool Gone => gameObject.destroyed;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

    public T GetComponentInParent<T>()
    {
        T found = GetComponent<T>();
        return found != null || transform.parent is null ? found : transform.parent.GetComponentInParent<T>();
    }
}

public class MonoBehaviour : Component
{
    internal bool started;
}

public class Transform : Component
{
    Vector3 pos;
    internal List<Transform> children = new();
    public Transform parent { get; private set; }

    // World position; the children move with it
    public Vector3 position
    {
        get => pos;
        set
        {
            foreach (Transform child in children)
            {
                child.position += value - pos;
            }
            pos = value;
        }
    }

    public void SetParent(Transform p)
    {
        // The old parent keeps this transform in its children and a null parent throws; Unity
        // detaches it from the old parent and accepts null.
        parent = p;
        p.children.Add(this);
    }
}

public class Camera : Component
{
    public float orthographicSize = 5f;
    public int pixelWidth = 800, pixelHeight = 600;

    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

    // Orthographic: screen pixels to world units around the camera
    public Vector3 ScreenToWorldPoint(Vector3 p)
    {
        float unit = 2f * orthographicSize / pixelHeight;
        Vector3 c = transform.position;
        return new Vector3(c.x + (p.x - pixelWidth / 2f) * unit, c.y + (p.y - pixelHeight / 2f) * unit, c.z + p.z);
    }
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
}

public class CircleCollider2D : Component
{
    public float radius = 0.5f;
}

public class Collision2D
{
    public GameObject gameObject { get; }
    internal Collision2D(GameObject other) => gameObject = other;
}

public class Animator : Component
{
    Dictionary<string, int> integers = new();
    public void SetInteger(string name, int value) => integers[name] = value;
    public int GetInteger(string name) => integers.GetValueOrDefault(name);
}

public record struct Vector2(float x, float y);

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 right => new(1, 0, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    public static Quaternion identity;
}

public record struct Color(float r, float g, float b, float a)
{
    public static Color red => new(1, 0, 0, 1);
    public static Color blue => new(0, 0, 1, 1);
    public static Color white => new(1, 1, 1, 1);
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Random
{
    static System.Random random = new System.Random();
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.WriteLine("Error: " + message);
}

// The editor's renderer: each line is printed
public static class Gizmos
{
    public static Color color = Color.white;
    public static void DrawLine(Vector3 from, Vector3 to) => Console.WriteLine($"gizmo {color} {from} -> {to}");
}

// Set by the start, which feeds the mouse and keys
public static class Input
{
    public static Vector3 mousePosition;
    public static bool leftButtonDown, escapeHeld;
    public static bool GetMouseButtonDown(int button) => button == 0 && leftButtonDown;
    public static bool GetKey(string name) => name == "escape" && escapeHeld;
}

public static class Application
{
    public static bool quitRequested;
    public static void Quit() => quitRequested = true;
}

// The engine's frame, which the start calls
public static class Engine
{
    public static List<GameObject> objects = new();
    public static int frame;
    public static float gravity = -9.81f, deltaTime = 1f / 60f;
    static HashSet<(CircleCollider2D, CircleCollider2D)> contacts = new();

    public static void Frame()
    {
        frame++;
        foreach (MonoBehaviour m in Object.FindObjectsOfType<MonoBehaviour>().Where(m => !m.started))
        {
            m.started = true;
            Call(m, "Start");
        }
        Broadcast("Update");
        foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
        {
            body.velocity.y += gravity * deltaTime;
            body.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0) * deltaTime;
        }
        CircleCollider2D[] circles = Object.FindObjectsOfType<CircleCollider2D>();
        foreach ((CircleCollider2D a, CircleCollider2D b) in contacts.ToArray())
        {
            if (!circles.Contains(a) || !circles.Contains(b) || !Touch(a, b))
            {
                contacts.Remove((a, b));
                Contact("OnCollisionExit2D", a, b);
            }
        }
        for (int i = 0; i < circles.Length; i++)
        {
            for (int j = i + 1; j < circles.Length; j++)
            {
                // Any two touching circles get the messages and nothing is pushed apart; in Unity
                // a collision needs a Rigidbody2D on one side and the bodies respond to it.
                if (Touch(circles[i], circles[j]) && contacts.Add((circles[i], circles[j])))
                {
                    Contact("OnCollisionEnter2D", circles[i], circles[j]);
                }
            }
        }
    }

    // Calls the method on every active component that has it
    public static void Broadcast(string methodName)
    {
        foreach (MonoBehaviour m in Object.FindObjectsOfType<MonoBehaviour>())
        {
            if (!m.Gone)
            {
                Call(m, methodName);
            }
        }
    }

    internal static bool Call(object target, string methodName, params object[] args)
    {
        MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        // A message method must take exactly the arguments passed, or Invoke throws; Unity also
        // calls collision messages declared without their parameter.
        method?.Invoke(target, args);
        return method != null;
    }

    static bool Touch(CircleCollider2D a, CircleCollider2D b)
    {
        Vector3 d = a.transform.position - b.transform.position;
        float r = a.radius + b.radius;
        return !a.Gone && !b.Gone && d.x * d.x + d.y * d.y < r * r;
    }

    static void Contact(string methodName, CircleCollider2D a, CircleCollider2D b)
    {
        a.gameObject.Send(methodName, new Collision2D(b.gameObject));
        b.gameObject.Send(methodName, new Collision2D(a.gameObject));
    }
}
