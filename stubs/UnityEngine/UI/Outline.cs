// Stand-in for the Unity engine's UI Outline effect: its colour.
namespace UnityEngine.UI
{
    public class Outline : UIBehaviour
    {
        public Color effectColor = new Color(0, 0, 0, 0.5f);
    }
}
