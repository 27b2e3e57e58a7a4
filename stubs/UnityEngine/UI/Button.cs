// Stand-in for the Unity engine's UI Button: onClick listeners, called by the host's tap when interactable.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    /// <summary>The sprites a selectable shows in its states; the scripts only declare one.</summary>
    public struct SpriteState
    {
    }

    public class UIBehaviour : MonoBehaviour
    {
    }
}
