// Stand-in for the Unity engine's Resources: LoadAll over the assets the host registers by path (Engine.SetResources).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object[]> assets = new Dictionary<string, Object[]>();

        static Resources() => Engine.OnReset += assets.Clear;

        internal static void Set(string path, Object[] objects) => assets[path] = objects;

        /// <summary>The live assets of type T at the path and the folders under it.</summary>
        public static T[] LoadAll<T>(string path) where T : Object =>
            assets.Where(a => a.Key == path || a.Key.StartsWith(path + "/")).SelectMany(a => a.Value).OfType<T>().Where(o => o != null).ToArray();
    }
}
