// Plain stand-in for the Unity engine (see UnityEngine.cs): scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public class Scene
{
    internal readonly List<GameObject> roots = new();
    public string name { get; internal set; }
    public GameObject[] GetRootGameObjects() => roots.ToArray();
}

public static class SceneManager
{
    static Scene active = new();
    // The host registers how each scene is built
    public static readonly Dictionary<string, Action> builders = new();

    public static Scene GetActiveScene() => active;

    public static void LoadScene(string sceneName)
    {
        active = new Scene { name = sceneName };
        builders[sceneName]();
    }
}
