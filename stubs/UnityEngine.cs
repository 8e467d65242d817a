// A stand-in for the Unity engine: the members that the scripts call, and Engine, its frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Complex = System.Numerics.Complex;

namespace UnityEngine;

public class Object
{
    public string name;
    /// <summary>
    /// This is only a null check. Unity also reports a destroyed object as false.
    /// </summary>
    public static implicit operator bool(Object o) => o is not null;
}

public class GameObject : Object
{
    public string tag;
    public int layer;
    public bool activeSelf = true;
    public Transform transform = new();
    public List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        Engine.objects.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    public T GetComponentInChildren<T>() where T : Component => GetComponent<T>() ?? Engine.objects
        .Where(o => o.transform.parent == transform).Select(o => o.GetComponentInChildren<T>()).FirstOrDefault(c => c);

    /// <summary>
    /// Here an unknown tag gives an empty array where Unity throws. Only the object's own active
    /// flag is checked, not its parents'.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
}

public class Transform
{
    public Transform parent;
    public Vector3 localPosition;
    public Quaternion rotation;
    public Vector3 localScale = new(1, 1, 1);

    public Vector3 position
    {
        // Only the parent's position is added. Unlike in Unity, the parent's rotation and scale do
        // not move or scale a child.
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);

    internal void Call(string message) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
}

public class BoxCollider2D : Component
{
    public bool enabled = true;
}

public class Animator : Component
{
    public Dictionary<string, bool> parameters = new();
    /// <summary>
    /// The trigger stays true until it is set otherwise. Unity resets a trigger once a transition
    /// uses it.
    /// </summary>
    public void SetTrigger(string name) => parameters[name] = true;
    public void SetBool(string name, bool value) => parameters[name] = value;
}

public enum SpriteMaskInteraction { None }

public class SpriteRenderer : Component
{
    public int sortingOrder;
    public SpriteMaskInteraction maskInteraction;
}

public class AudioClip : Object
{
}

public static class AudioSource
{
    // There is no sound device: the clip's name is printed.
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("sound: " + clip.name);
}

public class Camera
{
    public static Camera main = new();

    /// <summary>
    /// Screen and world coordinates are the same here, unlike in Unity, so typed coordinates are
    /// world units.
    /// </summary>
    public Vector3 WorldToScreenPoint(Vector3 p) => p;
    public Vector3 ScreenToWorldPoint(Vector3 p) => p;
}

public enum KeyCode { Q, R }

public static class Input
{
    public static Vector3 mousePosition;
    public static bool mouseButton;
    public static HashSet<KeyCode> keysUp = new();
    public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
}

public struct LayerMask
{
    public int value;
    public static implicit operator int(LayerMask mask) => mask.value;
}

public static class Physics2D
{
    // Unit boxes, scaled; the last made first.
    public static BoxCollider2D OverlapCircle(Vector2 p, float radius, int layerMask) => (
        from o in Enumerable.Reverse(Engine.objects)
        let box = o.GetComponent<BoxCollider2D>()
        where o.activeSelf && (layerMask >> o.layer & 1) == 1 && box is { enabled: true }
        let c = o.transform.position
        let dx = Math.Max(Math.Abs(p.x - c.x) - o.transform.localScale.x / 2, 0)
        let dy = Math.Max(Math.Abs(p.y - c.y) - o.transform.localScale.y / 2, 0)
        where dx * dx + dy * dy <= radius * radius
        select box).FirstOrDefault();
}

public struct Vector2(float x, float y)
{
    public float x = x, y = y;
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y);
}

public struct Vector3(float x, float y, float z = 0)
{
    public float x = x, y = y, z = z;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);

    // In the plane.
    public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
    {
        Complex from = new(a.x, a.y), to = new(b.x, b.y);
        var c = Complex.FromPolarCoordinates(from.Magnitude + (to.Magnitude - from.Magnitude) * t, from.Phase + (to / from).Phase * t);
        return new((float)c.Real, (float)c.Imaginary);
    }
}

// A turn about z, as in 2D.
public struct Quaternion
{
    public float angle;
    public Vector3 eulerAngles => new(0, 0, (angle % 360 + 360) % 360);
    public static Quaternion Euler(float x, float y, float z) => new() { angle = z };

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) =>
        new() { angle = a.angle + (((b.angle - a.angle) % 360 + 540) % 360 - 180) * t };
}

// Editor drawing: the stand-in draws nothing.
public struct Color
{
    public static Color red;
}

public static class Gizmos
{
    public static Color color;
    public static void DrawWireSphere(Vector3 center, float radius) { }
}

public class SerializeField : Attribute
{
}

public class WaitForSeconds(float seconds)
{
    public float seconds = seconds;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Random
{
    public static int Range(int minInclusive, int maxExclusive) => System.Random.Shared.Next(minInclusive, maxExclusive);
}

// The engine's own part: the scene, and a frame of its loop.
public static class Engine
{
    public static List<GameObject> objects = new();
    public static Action<int> build;
    public static int scene;
    public static int? load;
    static float time;
    static bool held;
    static HashSet<MonoBehaviour> started = new();
    static List<MonoBehaviour> pressed = new();
    static List<(IEnumerator routine, float at)> routines = new();

    public static void Frame(float seconds)
    {
        time += seconds;
        // Unlike in Unity, a script on a child of a hidden object still runs, since only each
        // object's own flag is checked.
        var scripts = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        foreach (var script in scripts.Where(started.Add))
        {
            script.Call("Start");
        }
        if (Input.mouseButton != held)
        {
            if (held = Input.mouseButton)
            {
                var hit = Physics2D.OverlapCircle(Camera.main.ScreenToWorldPoint(Input.mousePosition), 0, ~0);
                pressed = hit ? hit.gameObject.components.OfType<MonoBehaviour>().ToList() : new();
            }
            pressed.ForEach(s => s.Call(held ? "OnMouseDown" : "OnMouseUp"));
        }
        scripts.ForEach(s => s.Call("Update"));
        foreach (var due in routines.Where(r => r.at <= time).ToList())
        {
            routines.Remove(due);
            Resume(due.routine);
        }
        Input.keysUp.Clear();
        if (load is int index)
        {
            (load, scene) = (null, index);
            objects.Clear();
            routines.Clear();
            started.Clear();
            pressed.Clear();
            build(index);
        }
    }

    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            routines.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }
}
