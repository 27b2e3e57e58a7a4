// Stand-in for the Unity engine's PlayerPrefs: kept in memory, written to a file under persistentDataPath by Save.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();

        /// <summary>One line a key: its type (i, f or s), a tab, the key, a tab, the value.</summary>
        public static void Save()
        {
            // Save returns without writing while persistentDataPath is null, so values set then
            // stay only in memory; Unity's Save has no such case.
            if (Application.persistentDataPath == null) return;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, values.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t"
                + (p.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : p.Value.ToString().Replace("\n", "\\n"))));
        }

        internal static void Reload()
        {
            values.Clear();
            if (Application.persistentDataPath == null || !File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                if (parts[0] == "i") values[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                else if (parts[0] == "f") values[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
                else values[parts[1]] = parts[2].Replace("\\n", "\n");
            }
        }
    }
}
