/*
 * One level button on the story map. SetLevel gives it a global index, an area and a progress
 * value, and a click while unlocked passes these back through onClickEvent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StoryLevelController : MonoBehaviour {

    public int Level { get; private set; }
    public int Area { get; private set; }
    
    public Sprite sprLocked;
    public Sprite sprActual;
    public Sprite sprUnlocked;

    public Image imgBackgound;
    public Text txtLevelIndicator;
    public StarsIndicatorController starsController;

    float _totalProgress;

    bool _blocked;

    public Action<int, int, float> onClickEvent;
    public bool SetLevel(int actualLevel, int area, int maxLevelUnlocked, Action<int, int, float> onClickEvent, int cantStars, float totalProgress)
    {
        bool result = false;
        // Appends rather than replaces, so each call adds another handler and a click invokes all
        // of them.
        this.onClickEvent += onClickEvent;
        Level = actualLevel;
        Area = area;
        _totalProgress = totalProgress;
        txtLevelIndicator.text = (Level + 1).ToString();

        // For example, with maxLevelUnlocked 3, levels 0 to 2 get the unlocked sprite, level 3
        // gets the current sprite and returns true, and levels 4 and up are locked.
        _blocked = actualLevel > maxLevelUnlocked;
        if (_blocked)
        {
            imgBackgound.sprite = sprLocked;
        } else if(actualLevel == maxLevelUnlocked)
        {
            imgBackgound.sprite = sprActual;
            result = true;
        } else if (actualLevel < maxLevelUnlocked) {
            imgBackgound.sprite = sprUnlocked;
        } 
  
        starsController.SetCantStars(cantStars);

        return result;
    }

    public void onClick()
    {
        if (!_blocked)
        {
            onClickEvent.Invoke(Level, Area, _totalProgress);
        }
    }
}
