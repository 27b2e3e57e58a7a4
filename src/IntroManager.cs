/*
 * Plays the intro theme and then moves to ModeSelection, optionally through an entry interstitial.
 * The "applicationFirstRun" flag, which MainMenuUIController sets to 1, decides both the theme
 * volume and whether Escape may skip the intro.
 */
using UnityEngine;

public class IntroManager : MonoBehaviour
{

    public GameObject introGO;
    public AudioSource introTheme;

    public GameObject goPanelAds;

    int firstRun;

    // Use this for initialization
    void Start()
    {
        Application.targetFrameRate = 60;
        introGO.SetActive(true);
        firstRun = PlayerPrefs.GetInt("applicationFirstRun", 0);
        PlayTheme();
    }

    void PlayTheme()
    {
        if (firstRun != 1)
        {
            introTheme.volume = 1f;
            introTheme.Play();
        }
        else
        {
            introTheme.volume = SaveData.GetMusicLevel();
            introTheme.Play();
        }
    }

    private void Update()
    {
        // On a first run Back does not skip the intro; its end still moves on.
        if (Input.GetKeyDown(KeyCode.Escape) && firstRun == 1)
        {
            animationEnded();
        }
    }

    public void animationEnded()
    {
        LoadNextLevel();            
    }

    public void LoadNextLevel()
    {
        // When the remote flag is 1, the ads panel is shown and the interstitial is requested one
        // second later; ModeSelection then loads only from the ad's completion callback.
        if(RemoteConfig.Instance.AdAtBeginingOfTheGame_Remote == 1)
        {
            goPanelAds.SetActive(true);
            Invoke("ShowAd", 1);
        } else
        {
            Application.LoadLevel("ModeSelection");
        }
        
    }

    void ShowAd()
    {
        AdsImplementation.Instance.ShowInterstitialEnterGame(()=> {
            Application.LoadLevel("ModeSelection");
        });        
    }
}
