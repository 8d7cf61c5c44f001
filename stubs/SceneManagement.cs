// A stand-in for the Unity engine's scene loading: scenes are built by code that the host registers.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

/// <summary>
/// A loaded scene.
/// </summary>
public struct Scene
{
    /// <summary>
    /// Name of the scene.
    /// </summary>
    public string name { get; internal set; }
}

/// <summary>
/// Loads scenes by name from the builders the host registered.
/// </summary>
public static class SceneManager
{
    /// <summary>
    /// Builder of each scene in the build, by name.
    /// </summary>
    static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
    /// <summary>
    /// Scene to load at the end of the frame.
    /// </summary>
    static string pending;
    /// <summary>
    /// The loaded scene.
    /// </summary>
    static Scene active;

    /// <summary>
    /// Host: puts a scene into the build, with the code that lays it out.
    /// </summary>
    public static void AddScene(string name, Action build)
    {
        builders[name] = build;
    }

    /// <summary>
    /// The loaded scene.
    /// </summary>
    public static Scene GetActiveScene()
    {
        return active;
    }

    /// <summary>
    /// Loads the named scene at the end of the frame.
    /// </summary>
    public static void LoadScene(string sceneName)
    {
        if (!builders.ContainsKey(sceneName))
        {
            throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded: it is not in the build.");
        }
        pending = sceneName;
    }

    /// <summary>
    /// Destroys what is not kept and builds the pending scene, if there is one.
    /// </summary>
    internal static void LoadPending()
    {
        if (pending == null)
        {
            return;
        }
        Engine.Unload();
        active.name = pending;
        pending = null;
        builders[active.name]();
    }

    /// <summary>
    /// Forgets every scene.
    /// </summary>
    internal static void Reset()
    {
        builders.Clear();
        pending = null;
        active = default;
    }
}
