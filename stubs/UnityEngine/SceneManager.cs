// Stand-in for UnityEngine.SceneManagement: scenes hold nothing but what the host's builder creates (Engine.SceneContents).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene : IEquatable<Scene>
    {
        internal int handle;
        public string name => SceneManager.Info(handle)?.name;
        public bool Equals(Scene o) => handle == o.handle;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        internal class SceneInfo { public string name; }
        class Load { public string name; public LoadSceneMode mode; public AsyncOperation op; public bool sync; }

        static Dictionary<int, SceneInfo> scenes = new Dictionary<int, SceneInfo>();
        static List<int> loadedOrder = new List<int>();
        static List<Load> queue = new List<Load>();
        static int nextHandle = 1;
        static int activeHandle;
        static int buildingHandle;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static SceneInfo Info(int h) => scenes.TryGetValue(h, out var i) ? i : null;

        internal static void ResetScenes()
        {
            scenes = new Dictionary<int, SceneInfo>();
            loadedOrder = new List<int>();
            queue = new List<Load>();
            activeHandle = 0;
            buildingHandle = 0;
            sceneLoaded = null;
        }

        internal static int HandleForNewObject() => buildingHandle != 0 ? buildingHandle : activeHandle;


        public static int sceneCount => loadedOrder.Count;
        public static Scene GetActiveScene() => new Scene { handle = activeHandle };

        static string NameOf(int buildIndex)
        {
            if (buildIndex < 0 || buildIndex >= Engine.BuildScenes.Count)
                throw new ArgumentException("Scene with build index " + buildIndex + " couldn't be loaded because it has not been added to the build settings.");
            return Engine.BuildScenes[buildIndex];
        }

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex) => LoadScene(NameOf(sceneBuildIndex), LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            // As in Unity, the scene loads at the start of the next frame.
            queue.Insert(0, new Load { name = sceneName, mode = mode, op = new AsyncOperation(), sync = true });
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var l = new Load { name = sceneName, mode = mode, op = new AsyncOperation() };
            queue.Add(l);
            return l.op;
        }

        static void Unload(int handle)
        {
            Engine.DestroySceneObjects(g => !g.dontDestroyOnLoad && g.sceneHandle == handle);
            loadedOrder.Remove(handle);
            scenes.Remove(handle);
            if (activeHandle == handle && loadedOrder.Count > 0) activeHandle = loadedOrder[0];
        }

        internal static void ProcessPendingLoads()
        {
            foreach (var l in queue.Where(q => q.sync).ToList())
            {
                queue.Remove(l);
                Activate(l);
            }
        }

        // Async loads advance in order: 0.9 after a few frames, then the scene activates once allowed.
        internal static void ProgressAsyncLoads()
        {
            if (queue.Count == 0) return;
            var l = queue[0];
            l.op.framesLoading++;
            // Progress here climbs 0.3 per frame whatever the scene holds, whereas Unity's
            // progress follows the real loading work.
            l.op.progress = Math.Min(0.9f, l.op.framesLoading * 0.3f);
            if (l.op.progress >= 0.9f && l.op.allowSceneActivation)
            {
                queue.RemoveAt(0);
                Activate(l);
            }
        }

        static void Activate(Load l)
        {
            if (l.mode == LoadSceneMode.Single)
                foreach (var h in loadedOrder.ToList()) Unload(h);
            int handle = nextHandle++;
            scenes[handle] = new SceneInfo { name = l.name };
            loadedOrder.Add(handle);
            if (l.mode == LoadSceneMode.Single || activeHandle == 0) activeHandle = handle;
            var scene = new Scene { handle = handle };
            int outer = buildingHandle;
            buildingHandle = handle;
            try
            {
                // A name with no entry still becomes a loaded, empty scene here, unlike Unity,
                // which logs an error and loads nothing for a scene not in the build settings.
                if (Engine.SceneContents.TryGetValue(l.name, out var build)) Engine.BuildDeferred(build);
            }
            finally { buildingHandle = outer; }
            if (l.mode == LoadSceneMode.Single) Time.LevelLoaded();
            l.op.Complete();
            sceneLoaded?.Invoke(scene, l.mode);
        }
    }
}
