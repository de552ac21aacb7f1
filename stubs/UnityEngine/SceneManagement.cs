// Stand-in for the Unity engine: scene loading. What a scene holds comes from the host's builders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public class AsyncOperation : YieldInstruction { }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<(string name, LoadSceneMode mode)> queued = new List<(string, LoadSceneMode)>();
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        /// <summary>The host's side: what a scene of that name holds.</summary>
        public static void Register(string name, Action build) => builders[name] = build;

        /// <summary>
        /// Loads immediately, within this call, unlike Unity, which completes the load on the next
        /// frame.
        /// </summary>
        public static void LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!builders.TryGetValue(name, out Action build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
            if (mode == LoadSceneMode.Single)
                foreach (GameObject g in Engine.objects.Where(g => g.transform.parent == null && g.scene != "DontDestroyOnLoad").ToList())
                    Engine.DestroyNow(g);
            if (Engine.activeScene == null || mode == LoadSceneMode.Single) Engine.activeScene = name;
            string outer = Engine.buildingScene;
            Engine.buildingScene = name;
            Engine.loading++;
            try { build(); }
            finally { Engine.loading--; Engine.buildingScene = outer; }
            // Objects created while the scene loads wake once the whole scene is built.
            if (Engine.loading == 0) Engine.WakeAll();
            Debug.Log("[SceneManager] loaded " + name);
            sceneLoaded?.Invoke(new Scene { name = name }, mode);
        }

        /// <summary>
        /// Only queues the load, which runs when LoadQueued is called. The returned operation
        /// reports no progress or completion, unlike Unity's.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode = LoadSceneMode.Single)
        {
            queued.Add((name, mode));
            return new AsyncOperation();
        }

        [Obsolete("Use SceneManager.UnloadSceneAsync.")]
        public static bool UnloadScene(string name)
        {
            List<GameObject> roots = Engine.objects.Where(g => g.transform.parent == null && g.scene == name).ToList();
            foreach (GameObject g in roots) Engine.DestroyNow(g);
            Debug.Log("[SceneManager] unloaded " + name);
            sceneUnloaded?.Invoke(new Scene { name = name });
            return true;
        }

        internal static void LoadQueued()
        {
            foreach ((string name, LoadSceneMode mode) q in queued.ToList())
            {
                queued.Remove(q);
                LoadScene(q.name, q.mode);
            }
        }

        internal static void Clear()
        {
            queued.Clear();
            sceneLoaded = null;
            sceneUnloaded = null;
        }
    }
}
