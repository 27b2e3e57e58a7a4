// Stand-in for the Unity engine's UI Text: holds the string the scripts set; the host's show prints it.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        Material m_Material;

        /// <summary>The material it is drawn with; a plain one, made on first use.</summary>
        public Material material => m_Material ??= new Material();
    }
}
