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
        public override bool Equals(object o) => o is Scene s && s.m_name == m_name;
        public override int GetHashCode() => m_name == null ? 0 : m_name.GetHashCode();
    }

    /// <summary>Loads take effect at the end of the frame (or right after the scene being built).</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene(Engine.activeScene);
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.RequestLoad(sceneName, mode);
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        internal static void RaiseLoaded(string name, bool additive) => sceneLoaded?.Invoke(new Scene(name), additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
    }
}
