// Stand-in for UnityEngine.SceneManagement and UnityEngine.Application: scenes switch at the end of the frame.
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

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
        internal static Scene active;

        // The host builds a loaded scene's objects here.
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);

        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadSceneAsync(sceneName, mode);

        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            if (sceneBuildIndex >= 0 && sceneBuildIndex < EngineHost.BuildScenes.Count)
                LoadSceneAsync(EngineHost.BuildScenes[sceneBuildIndex], mode);
            else
                Debug.LogError("Cannot load scene: invalid build index " + sceneBuildIndex);
        }

        // Done at the end of the current frame.
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            EngineHost.loads.Add((sceneName, mode, op));
            return op;
        }

        internal static Scene Make(string name) => new Scene(name, EngineHost.BuildScenes.IndexOf(name));

        internal static void Raise(Scene scene, LoadSceneMode mode) => sceneLoaded?.Invoke(scene, mode);

        internal static void Reset(string name)
        {
            sceneLoaded = null;
            active = Make(name);
        }
    }
}

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public static class Application
    {
        // A desktop player: not an editor, not Android.
        public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;

        /// <summary>
        /// Unity picks this folder from the platform and from the project's company and product
        /// names; this stub reads the GAME_DATA_DIR environment variable and otherwise falls back
        /// to a game-data folder in the system temp directory.
        /// </summary>
        public static string persistentDataPath { get; internal set; } = Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-data");

        /// <summary>
        /// Unity opens the URL in the system browser; this stub only adds it to
        /// EngineHost.OpenedUrls.
        /// </summary>
        public static void OpenURL(string url) => EngineHost.OpenedUrls.Add(url);

        public static AsyncOperation LoadLevelAsync(string name) => SceneManager.LoadSceneAsync(name);

        public static void LoadLevelAdditive(string name) => SceneManager.LoadScene(name, LoadSceneMode.Additive);
    }
}
