// Stand-in for the Unity engine's Canvas and CanvasRenderer: no layout or drawing; a canvas renderer keeps the colour set on it.
using System;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        /// <summary>Nothing is laid out here, so there is nothing to bring up to date.</summary>
        public static void ForceUpdateCanvases() { }
    }

    public class CanvasRenderer : Component
    {
        [NonSerialized] Color m_Color = Color.white;

        public void SetColor(Color color) => m_Color = color;
        public Color GetColor() => m_Color;
    }
}
