// Stand-in for the part of Unity's API that the game calls; Engine.Advance is the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using static System.FormattableString;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }
    /// <summary>
    /// Only null tests false here; in Unity, an object that Destroy has removed also tests false.
    /// </summary>
    public static implicit operator bool(Object o) => o is not null;

    /// <summary>
    /// The copy keeps the original's name, where Unity's Instantiate adds "(Clone)".
    /// </summary>
    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        // Built inactive, so nothing in the copy wakes before it is whole.
        var copy = new GameObject(original.name) { active = false };
        copy.components.Clear();
        foreach (var c in original.components) copy.components.Add(c.Clone(copy));
        foreach (Transform child in original.transform) Instantiate(child.gameObject, copy.transform);
        copy.active = original.active;
        copy.transform.SetParent(parent);
        return copy;
    }

    /// <summary>
    /// Only switches the object off and unhooks it from its parent; Unity removes the object and
    /// its components at the end of the frame.
    /// </summary>
    public static void Destroy(GameObject obj)
    {
        obj.active = false;
        obj.transform.SetParent(null);
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool active = true;
    public GameObject(string name) { this.name = name; components.Add(new Transform { gameObject = this }); }
    public Transform transform => (Transform)components[0];
    public bool activeSelf => active;
    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    /// <summary>
    /// Runs Awake on first activation but never calls OnEnable or OnDisable, which Unity calls on
    /// each switch.
    /// </summary>
    public void SetActive(bool value) { active = value; Wake(); }
    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        Wake();
        return c;
    }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();

    internal void Wake()
    {
        if (!activeInHierarchy) return;
        foreach (var b in GetComponents<MonoBehaviour>()) b.Wake();
        foreach (Transform child in transform) child.gameObject.Wake();
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    internal virtual Component Clone(GameObject owner)
    {
        var c = (Component)MemberwiseClone();
        c.gameObject = owner;
        return c;
    }
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour
{
    bool awake, started;
    List<(IEnumerator routine, float wait)> routines = new();
    public MonoBehaviour() => Engine.behaviours.Add(this);

    internal override Component Clone(GameObject owner)
    {
        var c = (MonoBehaviour)base.Clone(owner);
        c.awake = c.started = false;
        c.routines = new();
        Engine.behaviours.Add(c);
        return c;
    }

    // Unity finds these by name, private or not.
    void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
    internal void Wake() { if (!awake) { awake = true; Call("Awake"); } }
    internal bool Live => enabled && gameObject.activeInHierarchy;
    internal void Begin() { if (!started && Live) { started = true; Call("Start"); } }

    internal void Tick()
    {
        if (!Live) return;
        Call("Update");
        foreach (var r in routines.ToArray())
        {
            routines.Remove(r);
            if (r.wait - Time.deltaTime > 1e-4f) routines.Add((r.routine, r.wait - Time.deltaTime));
            else StartCoroutine(r.routine);
        }
    }

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext()) routines.Add((routine, (routine.Current as WaitForSeconds)?.seconds ?? 0));
    }

    public static void print(object message) => Debug.Log(message);
}

public class WaitForSeconds(float seconds) { internal readonly float seconds = seconds; }

/// Not Unity's: the host's frame loop.
public static class Engine
{
    internal static readonly List<MonoBehaviour> behaviours = new();

    public static void Advance(float seconds)
    {
        for (int frame = Math.Max(1, (int)Math.Round(seconds * 60)); frame > 0; frame--)
        {
            var live = behaviours.Where(b => b.Live).ToArray();
            foreach (var b in live) b.Begin();
            foreach (var b in live) b.Tick();
        }
    }
}

/// <summary>
/// Every frame lasts exactly 1/60 s here; in Unity, deltaTime is the measured length of the last
/// frame.
/// </summary>
public static class Time { public static float deltaTime => 1 / 60f; }

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public class Transform : Component, IEnumerable
{
    List<Transform> children = new();
    /// <summary>
    /// These are plain fields with no link to the parent, so moving a parent does not move its
    /// children, unlike Unity's world position and rotation.
    /// </summary>
    public Vector3 position, localScale = Vector3.one;
    public Quaternion rotation = Quaternion.Euler(0, 0, 0);
    public Transform parent { get; private set; }

    public void SetParent(Transform newParent)
    {
        parent?.children.Remove(this);
        parent = newParent;
        newParent?.children.Add(this);
        gameObject.Wake();
    }

    public Transform Find(string path)
    {
        Transform t = this;
        foreach (var part in path.Split('/')) t = t?.children.Find(c => c.name == part);
        return t;
    }

    public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

    public void Rotate(Vector3 eulers, Space relativeTo)
    {
        var turn = Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
    }

    internal override Component Clone(GameObject owner)
    {
        var t = (Transform)base.Clone(owner);
        t.parent = null;
        t.children = new();
        return t;
    }
}

public enum Space { World, Self }

public class HideInInspector : Attribute { }

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;
    public static Vector3 zero => new(0, 0, 0);
    public static Vector3 one => new(1, 1, 1);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => a * d;
    public override string ToString() => Invariant($"({x:F2}, {y:F2}, {z:F2})");
}

public struct Quaternion(float x, float y, float z, float w)
{
    public float x = x, y = y, z = z, w = w;

    // Unity's order: about z, then x, then y.
    public static Quaternion Euler(float x, float y, float z) => Turn(0, 1, 0, y) * Turn(1, 0, 0, x) * Turn(0, 0, 1, z);

    static Quaternion Turn(float ax, float ay, float az, float degrees)
    {
        float s = MathF.Sin(degrees * MathF.PI / 360);
        return new(ax * s, ay * s, az * s, MathF.Cos(degrees * MathF.PI / 360));
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) => new(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public override string ToString() => Invariant($"({x:F2}, {y:F2}, {z:F2}, {w:F2})");
}

public struct Color(float r, float g, float b, float a = 1)
{
    public float r = r, g = g, b = b, a = a;
    public static Color gray => new(0.5f, 0.5f, 0.5f);
    public override string ToString() => Invariant($"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})");
}

public struct Bounds { public Vector3 center, extents; }

public class Mesh : Object
{
    Vector3[] points;
    public int[] triangles;
    /// <summary>
    /// Null until it is set, where Unity's getter gives an empty array.
    /// </summary>
    public Color[] colors;
    public Bounds bounds { get; private set; }

    public Vector3[] vertices
    {
        get => (Vector3[])points.Clone();
        set
        {
            points = value;
            var min = new Vector3(value.Min(v => v.x), value.Min(v => v.y), value.Min(v => v.z));
            // An empty vertex array throws here, because Min has nothing to take; Unity accepts an
            // empty array.
            var max = new Vector3(value.Max(v => v.x), value.Max(v => v.y), value.Max(v => v.z));
            bounds = new Bounds { center = (min + max) * 0.5f, extents = (max - min) * 0.5f };
        }
    }
}

public class MeshFilter : Component { public Mesh mesh; }
public class Material : Object { }
public class Sprite : Object { }
public class AudioClip : Object { }
public class TextAsset : Object { public string text; }
public class AudioSource : Behaviour { public void PlayOneShot(AudioClip clip) => Debug.Log("[sound] " + clip.name); }
public class CanvasGroup : Behaviour { public float alpha = 1; public bool blocksRaycasts = true; }

public class ParticleSystem : Component { public bool isPlaying; public void Play() => isPlaying = true; public void Stop() => isPlaying = false; }

public static class Resources
{
    /// From the Resources folder beside the program: the file at path, with any extension.
    public static T Load<T>(string path) where T : Object, new()
    {
        var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
        var file = Directory.GetFiles(Path.GetDirectoryName(full), Path.GetFileName(full) + ".*").FirstOrDefault();
        var asset = file == null ? null : new T { name = Path.GetFileName(full) };
        if (asset is TextAsset text) text.text = File.ReadAllText(file);
        return asset;
    }
}

/// Unity keeps these on the device; here they live in PlayerPrefs.txt in the working folder.
public static class PlayerPrefs
{
    const string Path = "PlayerPrefs.txt";
    static readonly Dictionary<string, string> prefs = File.Exists(Path)
        ? File.ReadAllLines(Path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new();
    public static bool HasKey(string key) => prefs.ContainsKey(key);
    public static string GetString(string key) => prefs.GetValueOrDefault(key, "");
    public static void SetString(string key, string value) => prefs[key] = value;
    public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
    public static void SetInt(string key, int value) => prefs[key] = value.ToString();
    public static void DeleteAll() => prefs.Clear();
    /// <summary>
    /// Unity also writes prefs on a normal quit; here nothing reaches the file without Save.
    /// </summary>
    public static void Save() => File.WriteAllLines(Path, prefs.Select(p => p.Key + "\t" + p.Value));
}
