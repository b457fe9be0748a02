// Stand-in for the Unity engine: it draws nothing and has no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 back => new Vector3(0, 0, -1);

    public static Vector3 operator *(Vector3 v, float f)
    {
        return new Vector3(v.x * f, v.y * f, v.z * f);
    }
}

public record struct Color(float r, float g, float b);

public class GameObject(string name)
{
    public static List<GameObject> scene = new List<GameObject>();
    public string name = name;
    public Transform transform = new Transform();
    public bool activeSelf = true;
    private List<object> components = new List<object>();

    /// <summary>
    /// Unlike Unity, the copy gets new default components and a fresh transform, not the original's
    /// values.
    /// </summary>
    public static GameObject Instantiate(GameObject original)
    {
        GameObject copy = new GameObject(original.name);
        foreach (object component in original.components)
        {
            copy.AddComponent(component.GetType());
        }
        scene.Add(copy);
        return copy;
    }

    public void SetActive(bool value)
    {
        activeSelf = value;
    }

    public object AddComponent(Type type)
    {
        object component = Activator.CreateInstance(type);
        components.Add(component);
        return component;
    }

    /// <summary>
    /// Only this object's own components are searched; Unity also searches its children.
    /// </summary>
    public T GetComponentInChildren<T>()
    {
        return components.OfType<T>().FirstOrDefault();
    }
}

public class Transform
{
    public Vector3 position;
    public Vector3 localScale = Vector3.one;
    public Vector3 eulerAngles;

    /// <summary>
    /// Unlike Unity, the angle is never wrapped into 0 to 360.
    /// </summary>
    public void Rotate(Vector3 axis, float angle)
    {
        eulerAngles = new Vector3(eulerAngles.x + axis.x * angle, eulerAngles.y + axis.y * angle, eulerAngles.z + axis.z * angle);
    }
}

public class SpriteRenderer
{
    public Color color;
}

public class AreaEffector2D
{
    public float forceMagnitude;
}

// At the origin, orthographic size 5, on an 800 by 600 screen.
public class Camera
{
    public static Camera main;

    public Vector3 ScreenToWorldPoint(Vector3 screen)
    {
        return new Vector3((screen.x - 400f) / 60f, (screen.y - 300f) / 60f, screen.z);
    }
}

public record WaitForSeconds(float seconds);

public class MonoBehaviour
{
    private Dictionary<IEnumerator, float> due = new Dictionary<IEnumerator, float>();
    private float time;
    private bool started;

    /// <summary>
    /// A yield other than WaitForSeconds fails the cast here; Unity also accepts null, waiting one
    /// frame.
    /// </summary>
    public void StartCoroutine(IEnumerator routine)
    {
        due.Remove(routine);
        if (routine.MoveNext())
        {
            due[routine] = time + ((WaitForSeconds)routine.Current).seconds;
        }
    }

    public void StopAllCoroutines()
    {
        due.Clear();
    }

    public void Frame(float deltaTime)
    {
        if (!started)
        {
            started = true;
            Call("Start");
        }
        Call("Update");
        foreach (IEnumerator routine in due.Keys.Where(routine => due[routine] <= time).ToList())
        {
            StartCoroutine(routine);
        }
        time += deltaTime;
    }

    private void Call(string method)
    {
        // Only non-public Start and Update are found; Unity calls public ones too.
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
    }
}

public static class Random
{
    public static int Range(int min, int max)
    {
        return System.Random.Shared.Next(min, max);
    }

    public static float Range(float min, float max)
    {
        return min + System.Random.Shared.NextSingle() * (max - min);
    }
}

public static class Input
{
    public static Vector3 mousePosition;
    public static bool leftButtonHeld;

    public static bool GetMouseButton(int button)
    {
        return button == 0 && leftButtonHeld;
    }
}

// A prefab file names its components, one a line.
public static class Resources
{
    private static string folder = AppContext.BaseDirectory + "src/Assets/Resources/";

    public static T Load<T>(string path) where T : GameObject
    {
        return (T)Read(folder + path);
    }

    public static T[] LoadAll<T>(string path) where T : GameObject
    {
        return Directory.GetFiles(folder + path).Select(file => (T)Read(file)).ToArray();
    }

    private static GameObject Read(string file)
    {
        GameObject prefab = new GameObject(Path.GetFileName(file));
        foreach (string line in File.ReadAllLines(file))
        {
            prefab.AddComponent(Type.GetType("UnityEngine." + line));
        }
        return prefab;
    }
}
