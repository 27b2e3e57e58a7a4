/*
 * Defines PickupButtonChangeEventArgs, which carries whether the pick button is shown, and a
 * component with empty methods.
 */
using UnityEngine;
using System;

public class PickupButtonChangeEventArgs : EventArgs
{
    public bool activated;

    public PickupButtonChangeEventArgs(bool activated)
    {
        this.activated = activated;
    }
}

public class PickupItemEventArgs : MonoBehaviour
{    
	void Start () {
		
	}
	
	void Update () {
		
	}
}
