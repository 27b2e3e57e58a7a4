// Stand-in for the phone's Java share and permission helpers: a folder to write in, write permission held, shares recorded.
using System.Collections.Generic;

namespace UnityEngine.Android
{
    public class Utils
    {
        public static string GetFolderToWrite(UnityPlayerActivity activity) => Application.persistentDataPath;

        public static bool HasWriteExternalPermission(UnityPlayerActivity activity) => true;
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
        // Write permission is always held here, so there is nothing to ask for.
        public PermissionRequester(UnityPlayerActivity activity) { }
    }
}
