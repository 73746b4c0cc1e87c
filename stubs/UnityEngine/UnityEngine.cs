// Stand-in for the Unity engine, so the game's scripts build and run without it: the scene's
// objects, the player loop and the statics that the scripts call. No rendering, physics or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }

    public static void Destroy(GameObject obj) => PlayerLoop.objects.Remove(obj);

    // A new scene object holding copies of the original's components and their field values.
    public static GameObject Instantiate(GameObject original)
    {
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
        foreach (var component in original.components.Skip(1))
        {
            var clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        return copy;
    }

    public static T FindObjectOfType<T>() where T : Component =>
        PlayerLoop.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public Transform transform => (Transform)components[0];

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        PlayerLoop.objects.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

    // Calls the method of that name, public or private, on each script of this object.
    public void SendMessage(string methodName, object value = null)
    {
        foreach (var script in components.OfType<MonoBehaviour>())
        {
            script.Call(methodName, value);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    readonly List<Transform> children = new();
    public Transform parent { get; private set; }
    public Vector3 eulerAngles;

    public Transform GetChild(int index) => children[index];

    public void SetParent(Transform newParent)
    {
        parent?.children.Remove(this);
        parent = newParent;
        newParent?.children.Add(this);
    }
}

public class MonoBehaviour : Component
{
    internal bool started;

    public void Invoke(string methodName, float time) => PlayerLoop.invokes.Add((this, methodName, PlayerLoop.time + time));

    // Runs the routine to its first yield, then one step a frame.
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            PlayerLoop.coroutines.Add(routine);
        }
    }

    internal void Call(string methodName, object value)
    {
        var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
    }
}

// The stand-in's own part, which the start drives: the scene's objects, the loader that builds a
// scene, what the engine printed, and Frame, one pass of the player loop.
public static class PlayerLoop
{
    public const float fixedDeltaTime = 0.02f;
    public static readonly List<GameObject> objects = new();
    public static readonly List<string> printed = new();
    public static Action<int> loader;
    internal static readonly List<(MonoBehaviour script, string method, double due)> invokes = new();
    internal static readonly List<IEnumerator> coroutines = new();
    internal static double time;
    static double fixedTime;

    internal static void Print(object message) => printed.Add(message.ToString());

    // Runs one frame of that many seconds: Start on new scripts, FixedUpdate once per
    // fixedDeltaTime of scaled time, Update, the Invokes that are due, a step of each coroutine.
    public static void Frame(float seconds)
    {
        var scripts = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        foreach (var script in scripts.Where(s => !s.started))
        {
            script.started = true;
            script.Call("Start", null);
        }
        double scaled = seconds * Time.timeScale;
        Time.deltaTime = fixedDeltaTime;
        for (fixedTime += scaled; fixedTime >= fixedDeltaTime - 1e-6; fixedTime -= fixedDeltaTime)
        {
            scripts.ForEach(s => s.Call("FixedUpdate", null));
        }
        Time.deltaTime = (float)scaled;
        scripts.ForEach(s => s.Call("Update", null));
        time += scaled;
        foreach (var due in invokes.Where(i => i.due <= time + 1e-6).ToList())
        {
            invokes.Remove(due);
            due.script.Call(due.method, null);
        }
        foreach (var routine in coroutines.ToList())
        {
            if (!routine.MoveNext())
            {
                coroutines.Remove(routine);
            }
        }
        Input.released = KeyCode.None;
    }
}

public enum RuntimePlatform { Android }

public static class Application
{
    public static int loadedLevel;
    public static readonly RuntimePlatform platform = RuntimePlatform.Android;
    public const string bundleIdentifier = "com.example.knifegame";

    // Clears the scene with its pending Invokes and coroutines, then builds scene index.
    public static void LoadLevel(int index)
    {
        PlayerLoop.objects.Clear();
        PlayerLoop.invokes.Clear();
        PlayerLoop.coroutines.Clear();
        loadedLevel = index;
        PlayerLoop.loader(index);
    }

    public static void OpenURL(string url) => PlayerLoop.Print("OpenURL " + url);

    public static void Quit() => PlayerLoop.Print("Quit");
}

public static class PlayerPrefs
{
    static readonly Dictionary<string, int> ints = new();

    public static int GetInt(string key, int defaultValue = 0) => ints.GetValueOrDefault(key, defaultValue);

    public static void SetInt(string key, int value) => ints[key] = value;

    public static void DeleteAll() => ints.Clear();
}

public static class Time
{
    public static float timeScale = 1f;
    public static float deltaTime;
}

public static class Mathf
{
    public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
}

public enum KeyCode { None, Escape }

public static class Input
{
    // The key let go of this frame; the start sets it and the player loop clears it.
    public static KeyCode released;

    public static bool GetKeyUp(KeyCode key) => key == released;
}

public static class Debug
{
    public static void Log(object message) => PlayerLoop.Print(message);
}

public static class AudioListener
{
    public static bool pause;
}

public class WaitForEndOfFrame
{
}
