// Stand-in for the Unity engine's UI Text: holds the string the scripts set; the host's show prints it.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text = "";
    }

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }
}
