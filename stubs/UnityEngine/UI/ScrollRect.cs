// Stand-in for the Unity engine's UI ScrollRect: its content, whether it scrolls sideways, and the scroll position the scripts set.
namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public bool horizontal = true;
        public float horizontalNormalizedPosition;
    }
}
