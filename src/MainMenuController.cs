/*
 * Sets up the main menu. Start applies the saved sound volume, skin and experience. The theme
 * plays at whatever volume MainMenuUIController passes in. Data is saved whenever the object is
 * disabled, such as when the scene is left.
 */
using Spine.Unity;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class MainMenuController : MonoBehaviour
{
    public ExperienceBarController ExperienceBar;
    public MainMenuUIController MenuUiEvents;
    public AudioSource mainTheme;
    public AudioSource buttonsSound;
    float musicVolume;
    public SkeletonAnimation skeleton;

    private static MainMenuController instance;
    public MainMenuController()
    {
        // Set in the constructor rather than in Awake, so Get returns the object whose constructor
        // ran last.
        instance = this;
    }
    public static MainMenuController Get()
    {
        return instance;
    }
    private void Start()
    {
        musicVolume = SaveData.GetMusicLevel();
        buttonsSound.volume = SaveData.GetSoundLevel();
        
        SkinManager.Instance.SetSkeleton(skeleton);
        SkinManager.Instance.ChangeSkin(SaveData.Instance.Data.skin);
     
        ExperienceBar.SetExperienceAndCalculate(SaveData.Instance.Data.experience);        
    }


    private void OnDisable()
    {
        SaveData.Instance.Save();
    }

    public void playMusicAtTheMainMenu(float volume)
    {
        mainTheme.volume = volume;
        mainTheme.Play();
    }
}
