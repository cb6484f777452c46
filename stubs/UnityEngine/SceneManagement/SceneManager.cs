// A stand-in for the Unity engine: scenes are builders that the host registers by name (the build
// index is the order of registration). A load happens at the end of a frame once its activation
// is allowed: every object not kept by DontDestroyOnLoad is destroyed, then the builder runs.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal int buildIndex;
        public bool allowSceneActivation = true;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        internal override bool keepWaiting => !isDone;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly List<(string name, System.Action build)> scenes = new List<(string, System.Action)>();
        static readonly Queue<AsyncOperation> pending = new Queue<AsyncOperation>();
        static Scene active = new Scene { name = "", buildIndex = -1 };

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);
        public static void LoadScene(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(scenes.FindIndex(s => s.name == sceneName), sceneName);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, "#" + sceneBuildIndex);

        static AsyncOperation LoadSceneAsync(int index, string asked)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Scene '" + asked + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var op = new AsyncOperation { buildIndex = index };
            pending.Enqueue(op);
            return op;
        }

        // end of frame: the first pending load goes ahead once allowed; those behind it wait
        internal static void ActivatePending()
        {
            if (pending.Count == 0) return;
            AsyncOperation op = pending.Peek();
            op.progress = 0.9f;
            if (!op.allowSceneActivation) return;
            pending.Dequeue();
            Load(op.buildIndex);
            op.progress = 1f;
            op.isDone = true;
        }

        internal static void Load(int index)
        {
            foreach (GameObject g in World.objects.ToArray())
                if (g.transform.parent == null && !g.keep) World.DestroyNow(g);
            active = new Scene { name = scenes[index].name, buildIndex = index };
            scenes[index].build();
        }

        internal static void Reset()
        {
            scenes.Clear();
            pending.Clear();
            active = new Scene { name = "", buildIndex = -1 };
        }
    }
}
