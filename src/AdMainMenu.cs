/*
 * Main menu ad hooks. Start preloads the exit interstitial and the main-menu rewarded unit. The
 * try-character button shows that same unit: its success callback switches to GameScene and its
 * cancel callback does nothing. Nothing happens while AdsImplementation.Instance is null.
 */
using UnityEngine;

public class AdMainMenu : MonoBehaviour
{
    private void Start()
    {
        if(AdsImplementation.Instance != null)
        {
            AdsImplementation.Instance.LoadInterstitialOnExit();
            AdsImplementation.Instance.LoadRewarded("YOUR_MAIN_MENU_REWARDED_AD_UNIT_ID");
        }
    }

    // TRY CHARACTER WITH VIDEO
    public void btnTryCharacter_clicked()
    {
        if (AdsImplementation.Instance != null)
        {
            AdsImplementation.Instance.ShowRewarded("YOUR_MAIN_MENU_REWARDED_AD_UNIT_ID",
                () => {

                    //laod next scene
                    SceneManagerCodedByTheWorstProgrammerInTheWorld.ChangeScene(SceneNames.GameScene);
                },
                () => {
                    //do nothing in this case
                });
        }
    }   
}
