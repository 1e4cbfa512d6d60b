// Stand-in for UnityEngine.SceneManagement (Unity engine): scene loads by name or build index
// take effect at the end of the frame; sceneLoaded lets the host build the new scene's objects.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly List<string> buildOrder = new List<string>();
        private static Scene active;
        private static string pending;
        private static AsyncOperation pendingAsync;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Stand-in hook: the scenes of the build, in build-index order.</summary>
        public static void SetBuildOrder(params string[] scenes)
        {
            buildOrder.Clear();
            buildOrder.AddRange(scenes);
        }

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName)
        {
            if (buildOrder.Count > 0 && !buildOrder.Contains(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pending = sceneName;
        }

        /// <summary>
        /// An index outside the build order throws from the list indexer here, where Unity logs an
        /// error instead.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { LoadScene(buildOrder[sceneBuildIndex]); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            pendingAsync = new AsyncOperation { sceneName = sceneName };
            return pendingAsync;
        }

        internal static void ApplyPendingLoad()
        {
            if (pendingAsync != null)
            {
                if (pendingAsync.allowSceneActivation && pendingAsync.progress >= 0.9f)
                {
                    pending = pendingAsync.sceneName;
                    pendingAsync.done = true;
                    pendingAsync = null;
                }
                else
                {
                    pendingAsync.progress = 0.9f;
                }
            }
            if (pending == null) return;
            string name = pending;
            pending = null;
            Host.UnloadScene();
            // With no build order set, any name loads here and its buildIndex is then -1, unlike
            // Unity, which loads only scenes in the build settings.
            active = new Scene { name = name, buildIndex = buildOrder.IndexOf(name) };
            Time.LevelLoaded();
            Debug.Log("Scene loaded: " + name);
            if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            pending = null;
            pendingAsync = null;
            active = new Scene();
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal bool done;
        public bool allowSceneActivation = true;
        public float progress { get; internal set; }
        public bool isDone { get { return done; } }
    }
}
