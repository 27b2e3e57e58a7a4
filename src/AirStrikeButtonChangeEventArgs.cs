/*
 * Event data carrying whether the air strike button became active.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AirStrikeButtonChangeEventArgs : EventArgs
{
    public bool activated = false;

    public AirStrikeButtonChangeEventArgs(bool changed)
    {
        activated = changed;
    }
}
