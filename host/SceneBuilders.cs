// Builds each scene when the engine stand-in's SceneManager loads it, as the engine reads its scene
// files: a scene named X is built by the method Build_X of this partial class (one file a group of
// scenes under Scenes/). A scene without a builder loads empty.
using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
    public static partial class SceneBuilders
    {
        public static void Build(string sceneName)
        {
            MethodInfo m = typeof(SceneBuilders).GetMethod("Build_" + sceneName, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            if (m == null)
            {
                Debug.Log("Scene " + sceneName + " has nothing to build.");
                return;
            }
            m.Invoke(null, null);
        }
    }
}
