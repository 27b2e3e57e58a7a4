/*
 * Level-end screen ad handling: Start hides the banner and preloads an interstitial and a rewarded
 * ad. A permission answer string is turned into the matching Dorvodor callback, and a button
 * doubles the run's brains after a rewarded ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class InterstitialGameLoad : MonoBehaviour
{
    public Text txtBrainsPickedUp;
	// Use this for initialization
	void Start () {

        ActivityHandler.HideBanner();
        if (AdsImplementation.Instance != null)
        {
            AdsImplementation.Instance.LoadInterstitialLevelEnd();
            AdsImplementation.Instance.LoadRewarded("YOUR_REWARDED_AD_UNIT_ID");
        }
	}
	
	public void ShowBanner()
    {
        if (AdsImplementation.Instance != null)
        {
            AdsImplementation.Instance.ShowBanner();
        }
    }

    public void HideBanner()
    {
        if (AdsImplementation.Instance != null)
        {
            AdsImplementation.Instance.HideBanner();
        }
    }

    public void PermissionResult(string val)
    {
        // bool.Parse accepts only true or false in any letter case and throws on other text; each
        // callback is raised only if registered.
        bool value =  bool.Parse(val);
        if (value)
        {
            if (Dorvodor.onPermissionGranted != null)
                Dorvodor.onPermissionGranted();
        }
        else
        {
            if (Dorvodor.onPermissionRejected != null)
                Dorvodor.onPermissionRejected();
        }
    }

    public void btnDoubleBrains_click()
    {
        // On reward, twice BrainsPickedUp goes to AddMoreBrainsAndSavePlayerData and the label
        // shows three times it: 10 brains pass 20 and show 30. The second callback does nothing.
        ActivityHandler.ShowReward("YOUR_REWARDED_AD_UNIT_ID"
         ,() => {
             GameController.Get().AddMoreBrainsAndSavePlayerData(GameController.Get().BrainsPickedUp * 2);
             txtBrainsPickedUp.text = ((GameController.Get().BrainsPickedUp * 3)).ToString();                
         }
         , () => {
             
         });
    }
}
