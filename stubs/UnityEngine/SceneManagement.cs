// Stand-in for the Unity engine: the build list and scene loading. A load asked for during a
// frame happens at its end: the old scene's objects are destroyed (DontDestroyOnLoad ones stay),
// the new scene's build runs, then Awake/OnEnable, then sceneLoaded.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> buildList = new List<(string, Action)>();
        static Scene activeScene;
        static int? pending;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => activeScene;

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        public static void LoadScene(string sceneName)
        {
            int index = buildList.FindIndex(s => s.name == sceneName);
            if (index < 0) Debug.LogError($"Scene '{sceneName}' is not in the build list");
            else LoadScene(index);
        }

        internal static void LoadPending()
        {
            if (pending is not int index) return;
            pending = null;
            foreach (var go in Engine.objects.ToArray())
                if (!go.dontDestroy && go.transform.parent == null) Engine.Kill(go);
            activeScene = new Scene { name = buildList[index].name, buildIndex = index };
            int first = Engine.objects.Count;
            Engine.loading = true;
            try { buildList[index].build(); }
            finally { Engine.loading = false; }
            Engine.WakeFrom(first);
            sceneLoaded?.Invoke(activeScene, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            buildList.Clear();
            pending = null;
            sceneLoaded = null;
            activeScene = new Scene();
        }
    }
}
