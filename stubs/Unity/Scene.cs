// Stand-in for the Unity engine: UnityEngine.SceneManagement. A scene is a name plus the objects the player's
// SceneBuilder makes for it; additive loads are built on the next Engine.Frame, unloading destroys the objects.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    internal sealed class SceneData
    {
        public string name;
        public bool loaded;
        public LoadSceneMode mode;
    }

    public struct Scene
    {
        internal readonly SceneData data;
        internal Scene(SceneData data) { this.data = data; }

        public string name => data?.name;
        public bool isLoaded => data != null && data.loaded;
        public bool IsValid() => data != null;
        public int buildIndex => -1;
        public static bool operator ==(Scene a, Scene b) => a.data == b.data;
        public static bool operator !=(Scene a, Scene b) => a.data != b.data;
        public override bool Equals(object o) => o is Scene s && s.data == data;
        public override int GetHashCode() => data == null ? 0 : data.GetHashCode();
    }

    public static class SceneManager
    {
        // Scenes in load order, including ones queued for the next frame (isLoaded false until built).
        static readonly List<SceneData> scenes = new List<SceneData>();
        static SceneData building;

        /// <summary>Stand-in extra: the player's scene builder, called with the scene name when a scene is loaded.
        /// Every GameObject created during the call belongs to that scene. Kept by Engine.Reset.</summary>
        public static Action<string> SceneBuilder;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCount => scenes.Count;
        public static Scene GetSceneAt(int index) => new Scene(scenes[index]);
        public static Scene GetSceneByName(string name) => new Scene(scenes.FirstOrDefault(s => s.name == name));
        public static Scene GetActiveScene() => new Scene(scenes.FirstOrDefault(s => s.loaded));

        /// <summary>Scene new objects go to: the one being built, else the active (first loaded) scene.</summary>
        internal static SceneData TargetScene => building ?? scenes.FirstOrDefault(s => s.loaded);

        /// <summary>Queues the load for the next Engine.Frame; Single first unloads every other scene.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (mode == LoadSceneMode.Single)
                foreach (var s in scenes.ToArray()) Unload(s);
            scenes.Add(new SceneData { name = sceneName, mode = mode });
        }

        public static bool UnloadScene(string sceneName)
        {
            var s = scenes.FirstOrDefault(x => x.name == sceneName && x.loaded);
            if (s == null) return false;
            Unload(s);
            return true;
        }

        /// <summary>Unloads at once (a load still queued is dropped); the returned operation is done.</summary>
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var s = scenes.FirstOrDefault(x => x.name == sceneName);
            if (s == null) { Debug.LogError($"Scene to unload is invalid: {sceneName}"); return null; }
            Unload(s);
            return new AsyncOperation();
        }

        static void Unload(SceneData s)
        {
            scenes.Remove(s);
            foreach (var go in Engine.AllObjects().Where(g => g.sceneData == s && g.transform.parent == null).ToArray())
                Engine.DestroyNow(go);
            s.loaded = false;
        }

        /// <summary>Builds the scenes queued by LoadScene (called by Engine.Frame).</summary>
        internal static void BuildPending()
        {
            foreach (var s in scenes.Where(x => !x.loaded).ToArray())
            {
                if (!scenes.Contains(s)) continue;   // unloaded by an earlier scene's Awake
                Engine.BeginDefer();
                var outer = building;
                building = s;
                try { SceneBuilder?.Invoke(s.name); }
                finally
                {
                    building = outer;
                    s.loaded = true;
                    Engine.EndDefer();
                }
                sceneLoaded?.Invoke(new Scene(s), s.mode);
            }
        }

        internal static void ResetState()
        {
            scenes.Clear();
            building = null;
        }
    }
}
