// Stand-in for the Unity engine's Application: a desktop player; the host sets the data folder, URLs opened and quitting are recorded.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        public static string persistentDataPath { get; private set; }
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate { get; set; } = -1;
        public static string loadedLevelName => SceneManagement.SceneManager.activeName;

        /// <summary>What the host reads back: the URLs opened and whether the game asked to quit.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitRequested { get; private set; }

        public static void LoadLevel(string name) => Engine.RequestScene(name);

        public static void OpenURL(string url)
        {
            OpenedUrls.Add(url);
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            QuitRequested = true;
            Debug.Log("Application.Quit");
        }

        internal static void Reset(string path)
        {
            persistentDataPath = path;
            OpenedUrls.Clear();
            QuitRequested = false;
            targetFrameRate = -1;
        }
    }
}
