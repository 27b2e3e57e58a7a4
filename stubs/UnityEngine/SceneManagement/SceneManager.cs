// Stand-in for the Unity engine's SceneManager: scenes are loaded by name at the end of the frame from builders the host registers.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        internal static string activeName;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);

        internal static void RaiseLoaded(string name) => sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
        internal static void RaiseUnloaded(string name) => sceneUnloaded?.Invoke(new Scene { name = name });

        internal static void Reset()
        {
            activeName = null;
            sceneLoaded = null;
            sceneUnloaded = null;
        }
    }
}
