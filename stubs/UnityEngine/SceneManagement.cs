// Stand-in for UnityEngine.SceneManagement: scenes built from the host's scene table (EngineHost.SceneTable).
using System;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        readonly string m_name;
        internal Scene(string name) { m_name = name; }
        public string name => m_name;
        public bool IsValid() => m_name != null;
        public bool isLoaded => m_name != null && (Engine.loadedScenes.Contains(m_name) || m_name == "DontDestroyOnLoad");
        public int buildIndex => -1;
        public string path => m_name == null ? null : "Assets/Scenes/" + m_name + ".unity";
        public static bool operator ==(Scene a, Scene b) => a.m_name == b.m_name;
        public static bool operator !=(Scene a, Scene b) => a.m_name != b.m_name;
        public override bool Equals(object o) => o is Scene s && s.m_name == m_name;
        public override int GetHashCode() => m_name == null ? 0 : m_name.GetHashCode();
    }

    /// <summary>Loads take effect at the end of the frame (or right after the scene being built).</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene(Engine.activeScene);
        public static Scene GetSceneByName(string name) => Engine.loadedScenes.Contains(name) ? new Scene(name) : default;
        public static int sceneCount => Engine.loadedScenes.Count;
        public static Scene GetSceneAt(int index) => new Scene(Engine.loadedScenes[index]);
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.RequestLoad(sceneName, mode);
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            Engine.RequestLoad(sceneName, mode);
            void Done(Scene s, LoadSceneMode m) { if (s.name == sceneName) { sceneLoaded -= Done; op.Complete(); } }
            sceneLoaded += Done;
            return op;
        }
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            Engine.UnloadScene(sceneName);
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        internal static void RaiseLoaded(string name, bool additive) => sceneLoaded?.Invoke(new Scene(name), additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
    }
}
