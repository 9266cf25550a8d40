// Stand-in for the Unity engine: the scenes in the build settings are builders that the host lists.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    static readonly Dictionary<string, Action> buildSettings = new();

    public static void AddToBuildSettings(string sceneName, Action build) => buildSettings[sceneName] = build;

    public static void LoadScene(string sceneName)
    {
        if (buildSettings.TryGetValue(sceneName, out var build))
        {
            Engine.Load(build);
        }
        else
        {
            Debug.LogError("Scene '" + sceneName + "' is not in the build settings");
        }
    }
}
