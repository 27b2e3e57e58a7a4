// Stand-in for the Unity engine's UI InputField: the text typed or set, shown by its text component.
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public Text textComponent;
        string m_Text = "";

        public string text
        {
            get => m_Text;
            set
            {
                m_Text = value ?? "";
                if (textComponent != null) textComponent.text = m_Text;
            }
        }
    }
}
