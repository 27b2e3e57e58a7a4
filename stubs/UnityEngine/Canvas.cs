// Stand-in for the Unity engine's Canvas and CanvasRenderer: no layout or drawing, so the colour set on a canvas renderer goes nowhere.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        /// <summary>Nothing is laid out here, so there is nothing to bring up to date.</summary>
        public static void ForceUpdateCanvases() { }
    }

    public class CanvasRenderer : Component
    {
        public void SetColor(Color color) { }
    }
}
