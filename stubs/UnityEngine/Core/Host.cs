// A stand-in for the Unity engine: the host's side. The example and the tests build scenes in
// code, register them, load them and run frames with it.
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public static bool QuitRequested { get; internal set; }

        // every object gone, scenes unregistered, time, input, screen and the rest back to their start
        public static void Reset()
        {
            World.Clear();
            SceneManager.Reset();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Cursor.Reset();
            RenderSettings.Reset();
            Resources.Reset();
            Physics.ResetWorld();
            EventSystems.EventSystem.current = null;
            QuitRequested = false;
        }

        // build index = order of registration
        public static void RegisterScene(string name, Action build) => SceneManager.scenes.Add((name, build));

        // at once: objects not kept by DontDestroyOnLoad are destroyed, then the builder runs
        public static void LoadScene(string name) => SceneManager.Load(SceneManager.scenes.FindIndex(s => s.name == name));
        public static void LoadScene(int buildIndex) => SceneManager.Load(buildIndex);

        // one frame: pending Starts, fixed steps (FixedUpdate, physics), agents, Update, coroutines,
        // LateUpdate, OnGUI for key presses, destroys, a scene activation, then the input's previous state
        public static void Step(float dt = 1f / 60f)
        {
            Time.BeginFrame(dt);
            World.Each(null);
            while (Time.fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                Time.fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                World.Each("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                Time.inFixedStep = false;
            }
            AI.NavMeshAgent.StepAll(Time.deltaTime);
            World.Each("Update");
            World.RunCoroutines();
            World.Each("LateUpdate");
            Input.GUIEvents();
            World.DestroyDue();
            SceneManager.ActivatePending();
            Input.EndFrame();
        }

        // stops early once Application.Quit was called
        public static void Run(int frames, float dt = 1f / 60f)
        {
            for (int i = 0; i < frames && !QuitRequested; i++) Step(dt);
        }

        // a prefab asset: never awoken, updated, found or unloaded; objects parented under it become
        // part of it (add their components after parenting)
        public static GameObject CreatePrefab(string name)
        {
            var g = new GameObject(name);
            World.MakeAsset(g);
            return g;
        }
    }
}
