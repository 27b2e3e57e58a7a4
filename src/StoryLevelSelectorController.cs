/*
 * Story map. It numbers every level across all areas, marks progress from the saved maximum level,
 * scrolls to the area holding the current level and forwards level clicks to onLevelSelected.
 * Areas and their Levels are gathered in Awake, so Start sees them already filled.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StoryLevelSelectorController : MonoBehaviour
{    
    int _maxLevelReached;
    int _maxLevel;

    public Action<int, int, float> onLevelSelected;

    public ScrollRect Scroll;
    public Image imgBackground;
    public Image imgBackgroundTemp;
    public StoryAreaController[] Areas { get; private set; }
    public int AreaWithActualLevel { get; private set; }
    public Animator Animator;


    private void Awake()
    {
        _maxLevelReached = PlayerPrefs.GetInt(SaveData.maxLevelInStoryReached, 0);
        Areas = GetComponentsInChildren<StoryAreaController>();
    }

    private void Start()
    {
        // Total level count across all areas; progress is actualLevel / _maxLevel, so level 15 of
        // 30 gives 0.5.
        _maxLevel = Areas.Sum(a => a.Levels.Length);

        int actualLevel = 0;
        int actualArea = 0;

        foreach (var area in Areas)
        {            
            foreach (var item in area.Levels)
            {
                // A level with no stored star count shows 0 stars.
                int cantStars = actualLevel < SaveData.Instance.Data.lstStarstInLevels.Count ? SaveData.Instance.Data.lstStarstInLevels[actualLevel] : 0;
                bool isLastUnlocked = item.SetLevel(actualLevel, actualArea, _maxLevelReached, LevelIndicator_Click, cantStars, (float)actualLevel / _maxLevel);

                if(isLastUnlocked)
                {
                    // Stays 0 if no level reports itself as the current one.
                    AreaWithActualLevel = actualArea;
                }

                actualLevel++;
            }

            actualArea++;
        }

        LookAtArea(AreaWithActualLevel);
    }

    void Update()
    {
        // Number keys 0 to 6 jump to that area; a key beyond the area count throws in LookAtArea.
        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            LookAtArea(0);
        }
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            LookAtArea(1);
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            LookAtArea(2);
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            LookAtArea(3);
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            LookAtArea(4);
        }
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            LookAtArea(5);
        }
        if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            LookAtArea(6);
        }
    }

    void LevelIndicator_Click(int levelSelected, int area, float totalProgress)
    {
        Debug.Log("OnClick level: " + levelSelected);
        if(onLevelSelected != null)
        {
            onLevelSelected.Invoke(levelSelected, area, totalProgress);
        }
    }


    public void onScrollValueChanged(Vector2 newPos)
    {
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        // Swaps the background to the entered area's sprite; a collider without a
        // StoryAreaController throws.
        imgBackground.sprite = other.gameObject.GetComponent<StoryAreaController>().sprLevelBackground;
        if (imgBackground.sprite != null)
        {
        }
        
        
    }

    private void LookAtArea(int areaToLook)
    {
        // Forces a layout pass so the content width and the area positions are current before they
        // are read.
        Canvas.ForceUpdateCanvases();

        float contentWidth = Scroll.content.rect.width;
        float actualAreaX = Areas[areaToLook].gameObject.GetComponent<RectTransform>().anchoredPosition.x;

        float areaPositionClamp = Mathf.Clamp01(actualAreaX / contentWidth);        
  
        // Maps the area's relative x to a content offset running from +w/2 down to -w/2. For
        // example, with width 2000 and x 500, the ratio is 0.25 and Lerp(-1000, 1000, 0.75) gives
        // 500.
        float posClamped = Mathf.Lerp((contentWidth / 2f) * -1, (contentWidth / 2f), 1f - areaPositionClamp);
        
        Scroll.content.anchoredPosition = new Vector2(posClamped, Scroll.content.anchoredPosition.y);
    }
}
