/*
 * Static front for AdsImplementation.Instance and for the stored consent flag. Every ad call first
 * checks that the instance exists. When it doesn't, the two interstitial helpers run their
 * callback directly, so the caller's follow-up step still happens. Consent is an int stored under
 * "Gdpr_Accepted": it is 1 after AcceptConcent, and 0 after RevokeConsent or when it was never
 * set.
 */
using System;
using UnityEngine;

public class ActivityHandler
{


    /// <summary>
    /// Returns true unconditionally, so GdprController's consent check depends only on the stored
    /// flag.
    /// </summary>
    public static bool isInEU()
    {
        return true;
    }

    public static void ShowBanner()
    {
        if(AdsImplementation.Instance != null)
        {
            AdsImplementation.Instance.ShowBanner();
        }        
    }

    public static void HideBanner()
    {
        if (AdsImplementation.Instance != null)
        {
            AdsImplementation.Instance.HideBanner();
        }
    }

    public static void ShowInstertitialOnExit(Action callback)
    {
        if (AdsImplementation.Instance != null)
        {
            AdsImplementation.Instance.ShowInterstitialOnExit(callback);
        }
        else
        {
            callback.Invoke();
        }
    }

    public static void ShowInstertitialLevelEnd(Action callback)
    {
        if(AdsImplementation.Instance != null)
        {
            AdsImplementation.Instance.ShowInterstitialLevelEnd(callback);
        } else
        {
            callback.Invoke();
        }
    }


    public static void LoadReward(string placementId, Action callback)
    {
        if (AdsImplementation.Instance != null)
        {
            AdsImplementation.Instance.LoadRewarded(placementId);            
        }
    }

    public static void ShowReward(string placementId, Action callback, Action cancelCallback)
    {
        if (AdsImplementation.Instance != null)
        {
            AdsImplementation.Instance.ShowRewarded(placementId, callback, cancelCallback);
        }
    }


    public static void AcceptConcent()
    {
        //set the value in game preferences
        PlayerPrefs.SetInt("Gdpr_Accepted", 1);
        PlayerPrefs.Save();
    }

    public static bool IsConsentAccepted()
    {
        // A missing key reads as 0, so a fresh install counts as not accepted.
        return PlayerPrefs.GetInt("Gdpr_Accepted", 0) == 1 ? true : false;
    }

    public static void RevokeConsent()
    {        
        PlayerPrefs.SetInt("Gdpr_Accepted", 0);
        PlayerPrefs.Save();
        // The flag is saved before quitting, so the next launch starts with consent unset and
        // GdprController shows its popup again.
        Application.Quit();
    }
}
