/*
 * Shows or hides the pick button by setting its image alpha to 1 or 0 from
 * PickupButtonChangeEventArgs, and keeps IsEnabled in step with it. The constructor stores the
 * instance returned by the static Get.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GameScripts.Utilities;

public class PickButton : MonoBehaviour
{
    public GameObject button;
    public Image rend;
    private Button but;
    
    public bool IsEnabled { get; set; }

    GameScripts.Utilities.Action currentAction;
    public static PickButton instance;

    public PickButton()
    {
        instance = this;
    }

    public static PickButton Get()
    {
        return instance;
    }

    void Start()
    {
        rend = GetComponent<Image>();    
        IsEnabled = false;
    }

    
    public void UpdateButton(object source, PickupButtonChangeEventArgs args)
    {
        Color tempCol = rend.color;
        tempCol.a = args.activated ? 1 : 0;
        rend.color = tempCol;
        IsEnabled = args.activated;
    }
}
