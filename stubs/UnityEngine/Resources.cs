// Stand-in for the Unity engine's Resources: the host ships no Resources folder, so LoadAll finds nothing.
namespace UnityEngine
{
    public static class Resources
    {
        public static T[] LoadAll<T>(string path) where T : Object => new T[0];
    }
}
