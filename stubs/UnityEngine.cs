// A stand-in for the Unity engine: only the members that the game's scripts call, and what the
// start in example/ needs to play the host. No rendering, no sound device, no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// Base of everything the engine keeps.
/// </summary>
public class Object
{
    /// <summary>
    /// Name of the object.
    /// </summary>
    public string name;

    /// <summary>
    /// Keeps the object through scene loads.
    /// </summary>
    public static void DontDestroyOnLoad(Object target)
    {
        ((GameObject)target).kept = true;
    }

    /// <summary>
    /// First component of type T on an active live object, or null.
    /// </summary>
    public static T FindObjectOfType<T>() where T : Object
    {
        return Engine.Active<T>().FirstOrDefault();
    }
}

/// <summary>
/// Data asset.
/// </summary>
public class ScriptableObject : Object
{
}

/// <summary>
/// Editor menu entry for an asset; no effect here.
/// </summary>
public class CreateAssetMenuAttribute : Attribute
{
    /// <summary>
    /// Default file name and menu path.
    /// </summary>
    public string fileName, menuName;
    /// <summary>
    /// Menu order.
    /// </summary>
    public int order;
}

/// <summary>
/// Component types that AddComponent adds first.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponentAttribute : Attribute
{
    /// <summary>
    /// The required type.
    /// </summary>
    public Type requiredType;

    /// <summary>
    /// Requires one type.
    /// </summary>
    public RequireComponentAttribute(Type requiredComponent)
    {
        requiredType = requiredComponent;
    }
}

/// <summary>
/// Image placeholder: a name only.
/// </summary>
public class Sprite : Object
{
}

/// <summary>
/// Sound placeholder: a name only.
/// </summary>
public class AudioClip : Object
{
}

/// <summary>
/// Three floats.
/// </summary>
public struct Vector3
{
    /// <summary>
    /// Components.
    /// </summary>
    public float x, y, z;

    /// <summary>
    /// Makes a vector.
    /// </summary>
    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    /// <summary>
    /// Adds each component.
    /// </summary>
    public static Vector3 operator +(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    /// <summary>
    /// As (x, y, z).
    /// </summary>
    public override string ToString()
    {
        return FormattableString.Invariant($"({x}, {y}, {z})");
    }
}

/// <summary>
/// An object in a scene, holding components.
/// </summary>
public class GameObject : Object
{
    /// <summary>
    /// Components in the order they were added.
    /// </summary>
    internal readonly List<Component> components = new List<Component>();
    /// <summary>
    /// Kept by DontDestroyOnLoad.
    /// </summary>
    internal bool kept;

    /// <summary>
    /// Whether the object is active.
    /// </summary>
    public bool activeSelf { get; private set; } = true;

    /// <summary>
    /// Its transform.
    /// </summary>
    public Transform transform { get; }

    /// <summary>
    /// Makes a live, active object with a transform.
    /// </summary>
    public GameObject(string name)
    {
        this.name = name;
        Engine.live.Add(this);
        transform = AddComponent<Transform>();
    }

    /// <summary>
    /// Activates or deactivates the object.
    /// </summary>
    public void SetActive(bool value)
    {
        activeSelf = value;
    }

    /// <summary>
    /// Adds a component, and first those that it requires and lacks.
    /// </summary>
    public T AddComponent<T>() where T : Component
    {
        return (T)AddComponent(typeof(T));
    }

    /// <summary>
    /// Adds a component of the given type.
    /// </summary>
    Component AddComponent(Type type)
    {
        foreach (RequireComponentAttribute need in type.GetCustomAttributes<RequireComponentAttribute>())
        {
            if (!components.Any(need.requiredType.IsInstanceOfType))
            {
                AddComponent(need.requiredType);
            }
        }
        Component component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    /// <summary>
    /// First component of type T, or null.
    /// </summary>
    public T GetComponent<T>()
    {
        return components.OfType<T>().FirstOrDefault();
    }

    /// <summary>
    /// Calls the named method, private too, on each behaviour, enabled or not.
    /// </summary>
    public void SendMessage(string methodName)
    {
        foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
        {
            behaviour.Call(methodName);
        }
    }

    /// <summary>
    /// Active live object of that name, or null.
    /// </summary>
    public static GameObject Find(string name)
    {
        return Engine.live.FirstOrDefault(o => o.activeSelf && o.name == name);
    }
}

/// <summary>
/// Part of a GameObject.
/// </summary>
public class Component : Object
{
    /// <summary>
    /// The object holding it.
    /// </summary>
    public GameObject gameObject { get; internal set; }
}

/// <summary>
/// Position, rotation and scale; only the scale here.
/// </summary>
public class Transform : Component
{
    /// <summary>
    /// Scale of the object.
    /// </summary>
    public Vector3 localScale = new Vector3(1, 1, 1);
}

/// <summary>
/// A component that can be switched off.
/// </summary>
public class Behaviour : Component
{
    /// <summary>
    /// Whether it gets Start and Update.
    /// </summary>
    public bool enabled = true;
}

/// <summary>
/// Base of the game's scripts.
/// </summary>
public class MonoBehaviour : Behaviour
{
    /// <summary>
    /// Start has been called.
    /// </summary>
    internal bool started;

    /// <summary>
    /// Calls the named method, private too, if the script has one.
    /// </summary>
    internal object Call(string methodName)
    {
        MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
        return method?.Invoke(this, null);
    }

    /// <summary>
    /// Runs the named method, private too, as a coroutine, at once up to its first yield.
    /// </summary>
    public void StartCoroutine(string methodName)
    {
        Engine.Step(gameObject, (IEnumerator)Call(methodName));
    }
}

/// <summary>
/// Yield it in a coroutine to wait that much game time.
/// </summary>
public class WaitForSeconds
{
    /// <summary>
    /// Seconds to wait.
    /// </summary>
    internal readonly float seconds;

    /// <summary>
    /// Waits the given seconds.
    /// </summary>
    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

/// <summary>
/// Plays a clip; with no sound device it records what plays.
/// </summary>
public class AudioSource : Behaviour
{
    /// <summary>
    /// Every clip played, in order, for the host to show.
    /// </summary>
    public static readonly List<AudioClip> played = new List<AudioClip>();

    /// <summary>
    /// Clip to play.
    /// </summary>
    public AudioClip clip;
    /// <summary>
    /// Volume from 0 to 1.
    /// </summary>
    public float volume = 1;

    /// <summary>
    /// Whether the source plays.
    /// </summary>
    public bool isPlaying { get; private set; }

    /// <summary>
    /// Plays the clip.
    /// </summary>
    public void Play()
    {
        isPlaying = true;
        played.Add(clip);
    }

    /// <summary>
    /// Stops playing.
    /// </summary>
    public void Stop()
    {
        isPlaying = false;
    }
}

/// <summary>
/// Keys the game reads.
/// </summary>
public enum KeyCode
{
    /// <summary>
    /// The Escape key.
    /// </summary>
    Escape
}

/// <summary>
/// Keyboard state.
/// </summary>
public static class Input
{
    /// <summary>
    /// Keys that went down in this frame.
    /// </summary>
    internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

    /// <summary>
    /// True only in the frame in which the key went down.
    /// </summary>
    public static bool GetKeyDown(KeyCode key)
    {
        return down.Contains(key);
    }

    /// <summary>
    /// Host: the key goes down for the next frame.
    /// </summary>
    public static void Press(KeyCode key)
    {
        down.Add(key);
    }
}

/// <summary>
/// The running program.
/// </summary>
public static class Application
{
    /// <summary>
    /// Quit has been asked for.
    /// </summary>
    public static bool hasQuit { get; internal set; }

    /// <summary>
    /// Records that the program is to end.
    /// </summary>
    public static void Quit()
    {
        hasQuit = true;
    }
}

/// <summary>
/// Console log.
/// </summary>
public static class Debug
{
    /// <summary>
    /// Writes a line.
    /// </summary>
    public static void Log(object message)
    {
        Console.WriteLine(message);
    }
}

/// <summary>
/// Host: the live objects, the game clock and the frame loop.
/// </summary>
public static class Engine
{
    /// <summary>
    /// Objects not destroyed.
    /// </summary>
    internal static readonly List<GameObject> live = new List<GameObject>();
    /// <summary>
    /// Coroutines waiting, with their object and the game time at which they go on.
    /// </summary>
    static readonly List<(GameObject owner, IEnumerator steps, double resumeAt)> routines = new List<(GameObject, IEnumerator, double)>();
    /// <summary>
    /// Game time in seconds.
    /// </summary>
    static double time;

    /// <summary>
    /// Destroys everything and starts again, as a new run of the program.
    /// </summary>
    public static void Reset()
    {
        live.Clear();
        routines.Clear();
        time = 0;
        Input.down.Clear();
        Application.hasQuit = false;
        AudioSource.played.Clear();
        SceneManagement.SceneManager.Reset();
    }

    /// <summary>
    /// Runs one frame: Start, Update, coroutines, then a scene load. True if a Start is still due.
    /// </summary>
    public static bool Frame(float deltaTime)
    {
        time += deltaTime;
        List<MonoBehaviour> all = live.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        foreach (MonoBehaviour behaviour in all)
        {
            // Checked at each call, since a Start may switch another script off.
            if (behaviour.enabled && behaviour.gameObject.activeSelf && !behaviour.started)
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
        }
        foreach (MonoBehaviour behaviour in all)
        {
            if (behaviour.enabled && behaviour.gameObject.activeSelf && behaviour.started)
            {
                behaviour.Call("Update");
            }
        }
        foreach (var routine in routines.Where(r => r.resumeAt <= time).ToList())
        {
            routines.Remove(routine);
            if (live.Contains(routine.owner))
            {
                Step(routine.owner, routine.steps);
            }
        }
        Input.down.Clear();
        SceneManagement.SceneManager.LoadPending();
        // A new scene, or an object shown in this frame, waits for its Start.
        return Active<MonoBehaviour>().Any(b => b.enabled && !b.started);
    }

    /// <summary>
    /// Components of type T on active live objects, in order.
    /// </summary>
    internal static IEnumerable<T> Active<T>()
    {
        return live.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>();
    }

    /// <summary>
    /// Runs a coroutine up to its next yield, and keeps it if it waits.
    /// </summary>
    internal static void Step(GameObject owner, IEnumerator steps)
    {
        if (steps.MoveNext())
        {
            routines.Add((owner, steps, time + ((steps.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    /// <summary>
    /// Destroys every object not kept, calling OnDestroy.
    /// </summary>
    internal static void Unload()
    {
        foreach (GameObject gone in live.Where(o => !o.kept).ToList())
        {
            live.Remove(gone);
            gone.SendMessage("OnDestroy");
        }
    }
}
