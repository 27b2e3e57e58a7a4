// Stand-in for the Unity engine's Debug: log lines go to standard output and to Engine.Log.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild => false;

        public static void Log(object message) => Write(message?.ToString() ?? "Null");
        public static void LogError(object message) => Write("Error: " + message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

        static void Write(string line)
        {
            Engine.Log.Add(line);
            Console.WriteLine(line);
        }
    }
}
