// Stand-in for Unity's scene manager (the host engine is not rebuilt): a load asked for in a frame
// happens at its end; the host builds the scene's objects when sceneLoaded fires.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        // The build settings: a scene gets the next index when it is first named.
        internal static readonly List<string> names = new List<string>();
        static Scene active;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;
        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadScene(sceneName);

        internal static void Open(string name, bool reset)
        {
            if (!names.Contains(name)) names.Add(name);
            active = new Scene { name = name, buildIndex = names.IndexOf(name) };
            if (reset) sceneLoaded = null;
            else sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
