// Stand-in for UnityEngine.SceneManagement: scenes built from blank placeholders (see Placeholders),
// loaded and unloaded at the next frame as Unity's async calls are.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Never read in this stub: ProcessQueue completes every queued load whatever this holds,
        /// whereas Unity keeps a load from activating while it is false.
        /// </summary>
        public bool allowSceneActivation = true;
        /// <summary>
        /// A handler added after Complete has run is never called here, while Unity calls it at
        /// once when the operation is already done.
        /// </summary>
        public event Action<AsyncOperation> completed;
        internal void Complete() { isDone = true; completed?.Invoke(this); }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    internal class SceneData
    {
        internal string name;
        internal bool loaded;
        internal readonly List<GameObject> roots = new List<GameObject>();
    }

    public struct Scene
    {
        internal readonly SceneData data;
        internal Scene(SceneData data) { this.data = data; }
        public string name { get { return data?.name; } }
        public bool isLoaded { get { return data != null && data.loaded; } }
        public GameObject[] GetRootGameObjects() { return data == null ? new GameObject[0] : data.roots.Where(g => !g.destroyed).ToArray(); }
    }

    public static class SceneManager
    {
        static readonly List<SceneData> scenes = new List<SceneData>();
        static readonly List<(string name, bool load, LoadSceneMode mode, AsyncOperation op)> queue =
            new List<(string, bool, LoadSceneMode, AsyncOperation)>();
        static SceneData dontDestroy;

        /// <summary>The active scene: the first one loaded that is still loaded.</summary>
        internal static SceneData Active { get { return scenes.FirstOrDefault(s => s.loaded); } }
        internal static SceneData DontDestroy
        {
            get { return dontDestroy ?? (dontDestroy = new SceneData { name = "DontDestroyOnLoad", loaded = true }); }
        }
        internal static bool Pending { get { return queue.Count > 0; } }
        internal static IEnumerable<SceneData> LoadedScenes()
        {
            var list = scenes.Where(s => s.loaded).ToList();
            if (dontDestroy != null) list.Add(dontDestroy);
            return list;
        }

        public static Scene GetSceneByName(string name) { return new Scene(scenes.FirstOrDefault(s => s.loaded && s.name == name)); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            queue.Add((sceneName, true, mode, op));
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            queue.Add((sceneName, false, LoadSceneMode.Additive, op));
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(Scene scene) { return UnloadSceneAsync(scene.name); }

        /// <summary>
        /// There is no check that go is a root object, which Unity requires before moving an object
        /// between scenes.
        /// </summary>
        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            go.sceneData?.roots.Remove(go);
            go.sceneData = scene.data;
            scene.data.roots.Add(go);
        }

        internal static void ProcessQueue()
        {
            var now = queue.ToList();
            queue.Clear();
            foreach (var (name, load, mode, op) in now)
            {
                if (load)
                {
                    if (mode == LoadSceneMode.Single) foreach (var s in scenes.Where(s => s.loaded).ToList()) Unload(s);
                    var data = new SceneData { name = name, loaded = true };
                    scenes.Add(data);
                    SceneBuilder.Build(data);
                }
                else
                {
                    var s = scenes.FirstOrDefault(x => x.loaded && x.name == name);
                    if (s == null) Debug.LogError("Scene to unload is invalid: " + name);
                    else Unload(s);
                }
                op.Complete();
            }
        }

        static void Unload(SceneData s)
        {
            foreach (var root in s.roots.ToList()) Engine.DestroyNow(root);
            s.loaded = false;
            scenes.Remove(s);
            Engine.Log("[Scene] unloaded " + s.name);
        }

        internal static void Reset()
        {
            // As when the player closes: every object gets OnDisable and OnDestroy.
            foreach (var s in LoadedScenes().ToList()) foreach (var root in s.roots.ToList()) Engine.DestroyNow(root);
            scenes.Clear();
            queue.Clear();
            dontDestroy = null;
        }
    }
}
