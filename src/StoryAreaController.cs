/*
 * One story area. It collects its child level buttons in Awake and holds the background sprite
 * shown for the area.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryAreaController : MonoBehaviour {

    public StoryLevelController[] Levels { get; private set; }
    public Sprite sprLevelBackground;

    private void Awake()
    {
        Levels = GetComponentsInChildren<StoryLevelController>();
    }
}
