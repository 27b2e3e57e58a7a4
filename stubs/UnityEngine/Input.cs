// Stand-in for the Unity engine's Input: keys the host presses (Escape is the phone's Back key) and touches.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static Touch[] s_Touches = new Touch[0];

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static Touch[] touches => (Touch[])s_Touches.Clone();
        public static int touchCount => s_Touches.Length;

        internal static void SetTouches(Vector2[] positions) => s_Touches = Array.ConvertAll(positions, p => new Touch { position = p });

        internal static void Press(KeyCode key) => pressed.Add(key);

        internal static void BeginFrame()
        {
            up.Clear();
            up.UnionWith(down);
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void Reset()
        {
            pressed.Clear();
            down.Clear();
            up.Clear();
            s_Touches = new Touch[0];
        }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>
    /// Members number from 0 in the order written; Unity's KeyCode uses other numbers, Escape being
    /// 27, so stored or cast values don't carry over.
    /// </summary>
    public enum KeyCode
    {
        Escape,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6,
        A, C, D, H, I, K, N, R, S, W, X, Z,
        UpArrow, LeftArrow, RightArrow
    }
}
