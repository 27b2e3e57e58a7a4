// Stand-in for the Unity engine's Debug: log lines go to standard output and to Engine.Log.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>The host runs the game as a development build, so the scripts' debug logging shows.</summary>
        public static bool isDebugBuild => true;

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
