/*
 * Runs the options scene. Start loads the saved music and effect levels into the SoundController
 * and the M and S sliders, then starts the music. Slider callbacks push new levels into the
 * controller and the music source. OnGtfo writes the levels back to SaveData. Escape or BackToMenu
 * returns to the previously stored scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SceneController : MonoBehaviour
{
    public float Delay;
   
    public AudioClip sound;

    private float lastTimePlayed;

    public Slider M, S;

    public AudioSource buttonVolume, musicVolume;

    private float lastTimePausePressed;

    public GameObject soundController;

    private static SceneController instance;
    public GameObject GdpPopup;
	float delayForBackButton = .7f;
    /// <summary>
    /// Unity builds components through this constructor, so the most recently created instance
    /// wins; Get returns null before any exists.
    /// </summary>
    public SceneController()
    {
        instance = this;
    }

    public static SceneController Get()
    {
        return instance;
    }

    void Start()
    {
		LoadPlayerData ();
		
		musicVolume.Play ();

    }


    void Update()
    {
		// lastTimePausePressed is not assigned here and stays 0, so Escape is ignored for the
		// first 0.7 s after the level loads.
		if (Input.GetKeyDown(KeyCode.Escape) && Time.timeSinceLevelLoad - lastTimePausePressed > delayForBackButton) 
		{
            BackToMenu();

        }
   
    }

    public void LoadPlayerData()
    {
		LoadSoundSettings ();
      
        
    }

  

    private void PlaySound()
    {
        if (sound == null)
            return;

        // Throttles previews: with Delay 0.2, a change at t=1.0 plays and one at t=1.1 does not.
        if (Time.time - lastTimePlayed > Delay)
        {
            // The effect level is applied before the one-shot so the preview plays at the new
            // level.
            soundController.GetComponent<SoundController>().AdjustSound(S.value);

           
            soundController.GetComponent<SoundController>().PlayOneShot(sound, false);
            soundController.GetComponent<SoundController>().AdjustMusic(M.value);
       
           
            // The controller's resulting music volume is copied into the scene's music source.
            musicVolume.volume = soundController.GetComponent<SoundController>().MusicVolume;
            
            lastTimePlayed = Time.time;
        }
    }
    public void OnValueChangeSound()
    {
        soundController.GetComponent<SoundController>().AdjustSound(S.value);
        PlaySound();

    }

    public void OnValueChangeMusic()
    {
     

        soundController.GetComponent<SoundController>().AdjustMusic(M.value);
       
        
        musicVolume.volume = soundController.GetComponent<SoundController>().MusicVolume;
    }

    public void OnGtfo()
    {
        // Saves the controller's current volumes.
        SaveData.SetMusicLevel(soundController.GetComponent<SoundController>().MusicVolume);

        
        SaveData.SetSoundLevel(soundController.GetComponent<SoundController>().SfxVolume);
    }

    public void BackToMenu()
    {
        // Enum.Parse throws if the stored scene name is not a SceneNames member.
        SceneManagerCodedByTheWorstProgrammerInTheWorld.ChangeScene((SceneNames) Enum.Parse(typeof (SceneNames), SceneManagerCodedByTheWorstProgrammerInTheWorld.ObtainLastScene()));
    }

    public void LoadSoundSettings()
    {
        soundController.GetComponent<SoundController>().AdjustMusic(SaveData.GetMusicLevel());
        soundController.GetComponent<SoundController>().AdjustSound(SaveData.GetSoundLevel());
     
       
        // Sliders are set after the controller so both show the saved levels.
        M.value = SaveData.GetMusicLevel();
        S.value = SaveData.GetSoundLevel();
      
    }

    public void GoToPrivacyPolicy()
    {
        Application.OpenURL("http://studio.example/privacy/privacy-policy.html");
    }

    public void PlayButtonSound()
    {
        // Button clicks play at the current effects volume.
        buttonVolume.PlayOneShot(buttonVolume.clip, soundController.GetComponent<SoundController>().SfxVolume);
    }

    public void btnRevokeConsent_click(){
        ActivityHandler.RevokeConsent ();
    }

    public void btnCloseGDPRPopup_click(){
        GdpPopup.SetActive (false);
    }

    public void btnOpenGDPRPopup_click(){
        GdpPopup.SetActive (true);
    }
}
