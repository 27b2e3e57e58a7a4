/*
 * Mode chooser. Each button stores the mode in SessionData before loading SceneToLoad, so the next
 * scene can read it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ModeSelectionUIController : MonoBehaviour {

    public string SceneToLoad;

    private void Awake()
    {
        // When the remote config allows only one mode, the choice is made here in Awake and the
        // screen is skipped; Both falls to default and waits for a click.
        switch (RemoteConfig.Instance.GameType)
        {
            case RemoteConfig.RemoteGameType.Endless:
                btnEndless_click();
                break;
            case RemoteConfig.RemoteGameType.Story:
                btnStory_click();
                break;
            default:
                break;
        }
    }

    public void btnEndless_click()
    {        
        SessionData.Instance.gameType = SessionData.GameTypes.Endless;
        CustomSceneController.Instance.LoadScene(SceneToLoad);
    }

    public void btnStory_click()
    {        
        SessionData.Instance.gameType = SessionData.GameTypes.Story;
        CustomSceneController.Instance.LoadScene(SceneToLoad);
    }
}
