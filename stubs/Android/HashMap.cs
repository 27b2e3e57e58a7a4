// Stand-in for Java's java.util.HashMap, as the scripts fill it: string keys and values.
using System.Collections.Generic;

namespace UnityEngine.Android
{
    public class HashMap
    {
        internal readonly Dictionary<string, string> map = new Dictionary<string, string>();

        public string put(string key, string value)
        {
            map.TryGetValue(key, out string previous);
            map[key] = value;
            return previous;
        }
    }
}
