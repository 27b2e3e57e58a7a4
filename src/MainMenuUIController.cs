/*
 * Main menu UI. It quits through the exit interstitial and routes to the shop, the game or mode
 * selection; for the shop it picks the tab through shopOption. It toggles Play, Try-with-video and
 * Buy for the featured character. Start records the first-run flag and starts the music through
 * MainMenuController.Get(), so that object must already exist. Start also subscribes to the level
 * selector: each pick is copied into SessionData and opens the story popup.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuUIController : MonoBehaviour
{
    public GameObject FingerSelection;
    public GameObject confirmExitPanel;
    public GameObject selectPanel;

    public GameObject btnBuyCharacter;
    public GameObject btnPlay;
    public GameObject btnTryWithVideo;
    public GameObject btnBack;
    public Text txtDiamondsToBuyCharacter;

    public GameObject[] CharactersWorkArroundForStats;

    /// <summary>
    /// Minimum number of seconds between two accepted Escape presses, measured with
    /// Time.timeSinceLevelLoad.
    /// </summary>
    float delayForBackButton = 0.3f;
    float lastTimePausePressed;

    /// <summary>
    /// True only in the session that set "applicationFirstRun"; while it is true, Update ignores
    /// Escape.
    /// </summary>
    bool firstRun;

    public void ApplicationQuit()
    {
        // The quit waits for the interstitial callback; with no ads instance, the app quits at
        // once.
        ActivityHandler.ShowInstertitialOnExit(() =>
        {
            Application.Quit();
        });
    }

    public Animator animatorCanvas, animatorCanvasWorld;

    public void StartGame()
    {
        SceneManagerCodedByTheWorstProgrammerInTheWorld.ChangeScene(SceneNames.GameScene);
    }

    public void TestingScene()
    {
        Application.LoadLevel("TestingScene");
    }

    public void ShopWeapons()
    {
        GoToWeapons();
        // The Shop index is registered with GoNextScene before the Loading scene is opened.
        SceneManagerCodedByTheWorstProgrammerInTheWorld.GoNextScene((int)SceneNames.Shop);
        Application.LoadLevel(SceneNames.Loading.ToString());
    }

    public void ShopCharacter()
    {
        GoToCharacters();
        SceneManagerCodedByTheWorstProgrammerInTheWorld.GoNextScene((int)SceneNames.Shop);
        Application.LoadLevel(SceneNames.Loading.ToString());
    }
	
	public void Menu()
    {        
        Application.LoadLevel("MainMenu");
    }
    private void GoToWeapons()
    {
        SaveData.Instance.Data.shopOption = 0;
    }
    private void GoToCharacters()
    {
        SaveData.Instance.Data.shopOption = 1;
    }

    void Start()
    {
        Time.timeScale = 1;
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

        // A missing key reads as 0. On the first launch, music and sound are set to 1 and the flag
        // is stored; later launches use the saved music level.
        if (PlayerPrefs.GetInt("applicationFirstRun") != 1)
        {                                    
            SaveData.SetMusicLevel(1f);
            SaveData.SetSoundLevel(1f);

            PlayerPrefs.SetInt("applicationFirstRun", 1);
            firstRun = true;
            MainMenuController.Get().playMusicAtTheMainMenu(1f);
        }
        else
        {
            PlayerPrefs.SetInt("applicationFirstRun", 1);
            MainMenuController.Get().playMusicAtTheMainMenu(SaveData.GetMusicLevel());
        }

        UpdateUICharacterSelected(CharacterController.Instance.IsSelectedCharacterUnlocked());

        if (SessionData.Instance.gameType == SessionData.GameTypes.Endless)
        {
            animatorCanvas.SetTrigger("PlayEndless");
            animatorCanvasWorld.SetTrigger("PlayEndless");            
        } else {            
        }

        // Back is shown only when both modes are available, which matches the Escape check in
        // Update.
        btnBack.SetActive(RemoteConfig.Instance.GameType == RemoteConfig.RemoteGameType.Both);

        LevelController.onLevelSelected += onLevelSelected;
    }

    void onLevelSelected(int levelSelected, int area, float totalProgress)
    {        
        animatorCanvasWorld.SetTrigger("PlayStory");
        animatorCanvas.SetTrigger("PlayStory");
        SessionData.Instance.ActualStoryLevel = levelSelected;
        SessionData.Instance.ActualArea = area;
        SessionData.Instance.ActualLevelTotalProgress = totalProgress;
    }

    public void ClosePopupPlayInStoryMode()
    {
        animatorCanvasWorld.SetTrigger("CloseStory");
        animatorCanvas.SetTrigger("CloseStory");
    }

    public StoryLevelSelectorController LevelController;
    void Update()
    {

        // Debounce: a press less than 0.3 s after the last accepted one is ignored, for example a
        // press at 1.2 s after one at 1.0 s.
        if (Input.GetKeyDown(KeyCode.Escape) && ((Time.timeSinceLevelLoad - lastTimePausePressed) > delayForBackButton) && !firstRun)
        {
            lastTimePausePressed = Time.timeSinceLevelLoad;

            //menu selection scene, the back button is visible only when the GameType.Both is Selected
            if (RemoteConfig.Instance.GameType == RemoteConfig.RemoteGameType.Both)
            {
                CustomSceneController.Instance.LoadScene("ModeSelection");
            }
        }
    }

    public void ChanginCharacter(bool right)
    {
        bool unlock = SkinManager.Instance.ChangeFeaturedPlayer(right);
        UpdateUICharacterSelected(unlock);
    }

    private void UpdateUICharacterSelected(bool unlocked)
    {
        // An unlocked character shows only Play. A locked one shows Try-with-video and Buy, and
        // loads the price of the current skin.
        if (unlocked)
        {
            btnPlay.SetActive(true);
            btnTryWithVideo.SetActive(false);
            btnBuyCharacter.SetActive(false);
        }
        else
        {
            btnPlay.SetActive(false);
            btnTryWithVideo.SetActive(true);
            btnBuyCharacter.SetActive(true);

            // Indexed by the saved skin, so the array must follow the skin order and cover every
            // skin index.
            currentCharacterStats = CharactersWorkArroundForStats[SaveData.Instance.Data.skin].GetComponent<CharacterStats>();

            txtDiamondsToBuyCharacter.text = currentCharacterStats.diamondsToUnlock.ToString();
        }
    }

    CharacterStats currentCharacterStats;

    public void btnBuyCharacter_click()
    {
        // currentCharacterStats is set only in the locked branch, which is the only time Buy is
        // visible. For example, 120 diamonds against a price of 100 leaves 20 and unlocks the
        // skin; with too few diamonds, the IAP shop opens instead.
        if (SaveData.Instance.Data.diamonds >= currentCharacterStats.diamondsToUnlock)
        {
            SaveData.Instance.Data.diamonds -= currentCharacterStats.diamondsToUnlock;
            SaveData.Instance.Data.unlockedCharacters[SaveData.Instance.Data.skin] = true;

            UpdateUICharacterSelected(CharacterController.Instance.IsSelectedCharacterUnlocked());
        } else
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("ShopIAP");
        }
    }

    public void btnBack_clicked()
    {
        CustomSceneController.Instance.LoadScene("ModeSelection");
    }

}
