// Stand-in for the Unity engine's UI InputField: the text typed or set.
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public string text = "";
    }
}
