/*
 * Shows a pressed or an unpressed object for a button by toggling which one is active, and goes
 * back to unpressed when the application is paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonPressed : MonoBehaviour {

    SpriteState spriteState;
    public GameObject Unpressed;
    public GameObject Pressed;

    public void ButtonPress()
    {
        Pressed.SetActive(true);
        Unpressed.SetActive(false);
    }

    public void ButtonUnPressed()
    {
        Pressed.SetActive(false);
        Unpressed.SetActive(true);
    }

    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            ButtonUnPressed();
        }
    }
}
