// Stand-in for the phone's Java share and permission helpers: a folder to write in, write permission held (a setting refuses it), shares recorded.
using System.Collections.Generic;

namespace UnityEngine.Android
{
    public class Utils
    {
        /// <summary>Setting, for tests: write permission is not held, and the player refuses it when asked.</summary>
        public static bool RefuseWritePermission;

        static Utils() => Engine.OnReset += () => RefuseWritePermission = false;

        public static string GetFolderToWrite(UnityPlayerActivity activity) => Application.persistentDataPath;

        public static bool HasWriteExternalPermission(UnityPlayerActivity activity) => !RefuseWritePermission;
    }

    public class SimpleShare
    {
        /// <summary>The paths of the images shared, in order.</summary>
        public static readonly List<string> Shares = new List<string>();

        static SimpleShare() => Engine.OnReset += Shares.Clear;

        public static void SimpleShareDataImageNative(string path, string title, string text, UnityPlayerActivity activity) => Shares.Add(path);
    }

    public class PermissionRequester
    {
        /// <summary>Asked only when the permission is not held (the setting): the player refuses, and the Java side tells the game.</summary>
        public PermissionRequester(UnityPlayerActivity activity) => Engine.SendMessage("InterstitialGameLoad", "PermissionResult", "false");
    }
}
