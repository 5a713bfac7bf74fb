// Plain stand-in for the Unity engine: it draws nothing. Only the members that src/ and the example
// call: scene objects, components, transforms, the player loop and the host's input (scene loading
// is in SceneManager.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using N = System.Numerics;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;
    public virtual string name { get; set; }
    public static implicit operator bool(Object o) => o != null && !o.destroyed;

    public static GameObject Instantiate(GameObject original)
    {
        var clone = new GameObject(original.name + "(Clone)");
        // Only the name and the world position are copied. Unity's Instantiate also clones the
        // components and children.
        clone.transform.localPosition = original.transform.position;
        return clone;
    }

    public static void Destroy(GameObject go)
    {
        // Destruction is immediate in this stub. Unity defers Destroy to the end of the frame.
        go.transform.parent = null;
        SceneManager.GetActiveScene().roots.Remove(go);
        go.destroyed = true;
    }
}

public class GameObject : Object
{
    readonly List<Component> components = new();
    public readonly Transform transform;
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        SceneManager.GetActiveScene().roots.Add(this);
    }

    /// <summary>
    /// Changing active state calls no OnEnable or OnDisable here, unlike Unity.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : Component, new()
    {
        // No Awake or OnEnable is called on the new component here, whereas Unity calls Awake when
        // a script is added.
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }
    public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();

    public static GameObject Find(string name) => SceneManager.GetActiveScene().roots
        .SelectMany(g => g.transform.Tree()).Select(t => t.gameObject)
        .FirstOrDefault(g => g.activeInHierarchy && g.name == name);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T[] GetComponentsInChildren<T>(bool includeInactive) => transform.Tree()
        .Where(t => includeInactive || t.gameObject.activeInHierarchy)
        .SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
}

public class Behaviour : Component { public bool enabled { get; set; } = true; }
public class Renderer : Behaviour { }
public class Collider : Behaviour { }
public class Canvas : Behaviour { }

public class MonoBehaviour : Behaviour { internal bool started; }

public class Transform : Component
{
    readonly List<Transform> children = new();
    Transform parentTransform;
    public Vector3 localPosition { get; set; }
    Quaternion local = Quaternion.identity;

    // A rotation that is set is normalized
    public Quaternion localRotation
    {
        get => local;
        set => local = N.Quaternion.Normalize(value);
    }
    public Vector3 position
    {
        // There is no scale in this stub, so world position uses only the parents' positions and
        // rotations. Unity also applies the parents' scale.
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }
    public Quaternion rotation
    {
        get => parent == null ? local : parent.rotation * local;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    // Changing the parent keeps the world position and rotation
    public Transform parent
    {
        get => parentTransform;
        set
        {
            var (p, r) = (position, rotation);
            parentTransform?.children.Remove(this);
            var roots = SceneManager.GetActiveScene().roots;
            roots.Remove(gameObject);
            parentTransform = value;
            if (value == null) roots.Add(gameObject); else value.children.Add(this);
            position = p;
            rotation = r;
        }
    }

    public Vector3 forward => rotation * new Vector3(0, 0, 1);
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    public void LookAt(Transform target) => LookAt(target.position);
    public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

    internal IEnumerable<Transform> Tree() => children.SelectMany(c => c.Tree()).Prepend(this);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static implicit operator N.Vector3(Vector3 v) => new(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => N.Vector3.Add(a, b);
    public static Vector3 operator -(Vector3 a, Vector3 b) => N.Vector3.Subtract(a, b);
    public override string ToString() => $"({F(x)}, {F(y)}, {F(z)})";
    static string F(float f) => (MathF.Round(f, 2) + 0f).ToString(CultureInfo.InvariantCulture);
}

public struct Quaternion
{
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);
    public static Quaternion identity => N.Quaternion.Identity;
    public static implicit operator N.Quaternion(Quaternion q) => new(q.x, q.y, q.z, q.w);
    public static implicit operator Quaternion(N.Quaternion q) => new(q.X, q.Y, q.Z, q.W);
    public static Quaternion operator *(Quaternion a, Quaternion b) => N.Quaternion.Multiply(a, b);
    public static Vector3 operator *(Quaternion q, Vector3 v) => N.Vector3.Transform(v, q);
    public static Quaternion Inverse(Quaternion q) => N.Quaternion.Inverse(q);
    // Forward (+z) along the given direction, with up kept up
    public static Quaternion LookRotation(Vector3 forward) =>
        N.Quaternion.CreateFromRotationMatrix(N.Matrix4x4.CreateWorld(N.Vector3.Zero, -(N.Vector3)forward, N.Vector3.UnitY));
}

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
// The host sets it
public static class Input { public static Vector3 mousePosition; }
// There is no browser: the address is written out
public static class Application { public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url); }
public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

// The player loop as Unity runs it, one frame a call
public static class PlayerLoop
{
    /// <summary>
    /// Only Start and Update are called here. Unity also calls Awake, OnEnable, LateUpdate and the
    /// other event methods.
    /// </summary>
    public static void RunFrame()
    {
        var scripts = SceneManager.GetActiveScene().roots.SelectMany(g => g.transform.Tree())
            .SelectMany(t => t.gameObject.GetComponents<MonoBehaviour>()).ToList();
        foreach (var s in scripts.Where(s => !s.started && Runs(s)))
        {
            s.started = true;
            Call(s, "Start");
        }
        foreach (var s in scripts.Where(s => s.started && Runs(s)))
            Call(s, "Update");
    }

    static bool Runs(MonoBehaviour s) => s.enabled && s.gameObject.activeInHierarchy;

    static void Call(MonoBehaviour s, string method)
    {
        try { s.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(s, null); }
        catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
    }
}
