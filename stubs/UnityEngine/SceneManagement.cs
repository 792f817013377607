// Stand-in for Unity's engine API (UnityEngine.SceneManagement), written for the CysaTo scripts.
// A scene is a name and a build step from the host's build list (EngineHost.LoadBuild).
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        internal static (string name, Action build)[] builds = { };
        private static int? pending;
        private static Scene activeScene;

        public static Scene GetActiveScene() => activeScene;

        /// <summary>Loads at the end of the frame; an unknown name logs an error and loads nothing.</summary>
        public static void LoadScene(string sceneName) => Request(Array.FindIndex(builds, b => b.name == sceneName), sceneName);

        public static void LoadScene(int sceneBuildIndex) => Request(sceneBuildIndex, sceneBuildIndex);

        private static void Request(int index, object scene)
        {
            if (index < 0 || index >= builds.Length)
                Debug.LogError($"Scene '{scene}' couldn't be loaded: it is not in the build list");
            else
                pending = index;
        }

        internal static void LoadPending()
        {
            if (pending is int index)
                LoadNow(index);
        }

        /// <summary>Destroys every object of the scene, then builds the new one.</summary>
        internal static void LoadNow(int index)
        {
            pending = null;
            foreach (GameObject gameObject in EngineHost.objects.ToList())
                EngineHost.DestroyNow(gameObject);
            activeScene = new Scene(builds[index].name, index);
            builds[index].build?.Invoke();
        }
    }
}
