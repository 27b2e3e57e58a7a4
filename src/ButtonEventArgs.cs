/*
 * Event data telling handlers whether a button is pressed or released.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ButtonEventArgs : EventArgs {
    public bool pressed;

    public ButtonEventArgs(bool pressed)
    {
        this.pressed = pressed;
    }
}
