// The stand-in's scene manager: see UnityEngine.cs
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public enum LoadSceneMode { Single, Additive }

public static class SceneManager
{
    // The scenes that the start builds in code, by name, and the names loaded now
    public static Dictionary<string, Action> scenes = new();
    public static List<string> loaded = new();

    public static void LoadScene(string sceneName, LoadSceneMode mode)
    {
        if (!scenes.ContainsKey(sceneName))
        {
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded");
            return;
        }
        // Loads at once; Unity loads next frame.
        if (mode == LoadSceneMode.Single)
        {
            foreach (GameObject g in Engine.objects.ToArray())
            {
                Object.Destroy(g);
            }
            loaded.Clear();
        }
        loaded.Add(sceneName);
        scenes[sceneName]();
    }
}
