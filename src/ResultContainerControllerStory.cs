/*
 * Result panel for Story mode. SetValues picks the title and the Continue label from the win flag
 * (a loss shows "Try Again") and sets the star count.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultContainerControllerStory : ResultContainerController
{
    public StarsIndicatorController StarsIndicator;
    public Text txtTittle;
    public Text txtBtnContinue;
    internal void SetValues(bool win, int cantStars)
    {
        txtTittle.text = win ? "Level Cleared" : "Level Lose";
        txtBtnContinue.text = win ? "Continue" : "Try Again";
        StarsIndicator.SetCantStars(cantStars);
    }
}
