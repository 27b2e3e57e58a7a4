/*
 * Singleton bridge from Unity to a native Android activity handler for banner, interstitial and
 * rewarded ads. Every call fetches the handler again through GetActivityHandler and invokes a
 * named Java method with an ad unit constant from AdsPlacements. Start activates the SDKs, creates
 * the banner, preloads the enter-game interstitial and the main-menu rewarded ad, and then
 * initialises RemoteConfig. Show methods wrap C# actions in AdsCallback so the native side can
 * report back.
 */
using System;
using System.Collections;
using UnityEngine;

public class AdsImplementation : MonoBehaviour {

    /// <summary>
    /// Ad unit ids passed to the native methods; a placement uses the same constant for loading and
    /// for showing.
    /// </summary>
    public class AdsPlacements {
        public const string Banner = "YOUR_BANNER_AD_UNIT_ID";
        public const string InterLevelEnd = "YOUR_INTER_LEVEL_END_AD_UNIT_ID";
        public const string InterExit = "YOUR_INTER_EXIT_AD_UNIT_ID";
        public const string InterEnterGame = "YOUR_INTER_ENTER_GAME_AD_UNIT_ID";

        public const string RewGameplay = "YOUR_REW_GAMEPLAY_AD_UNIT_ID";
        public const string RewMainMenu = "YOUR_REW_MAIN_MENU_AD_UNIT_ID";
        public const string RewShop = "YOUR_REW_SHOP_AD_UNIT_ID";
        public const string RewDailyGift = "YOUR_REW_DAILY_GIFT_AD_UNIT_ID";
        public const string RewRoulette = "YOUR_REW_ROULETTE_AD_UNIT_ID";
    }

public static AdsImplementation Instance;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start () {
        AndroidJavaObject activityHandler = GetActivityHandler();
        activityHandler.Call("activateSDKs");

        CreateBanner();
        LoadInterstitialEnterGame();
        LoadRewarded(AdsPlacements.RewMainMenu);

        RemoteConfig.Instance.Init();
	}

	/// <summary>
	/// Forwards the finished level number to the native side; SaveData.UnlockLevel calls this in
	/// Story mode.
	/// </summary>
	public void LogLevelEnded(int level)
	{
		AndroidJavaObject activityHandler = GetActivityHandler();
		activityHandler.Call("logLevelEnded", level);
	}

    
    //Banner
    void CreateBanner()
    {
        AndroidJavaObject activityHandler = GetActivityHandler();
        // The banner is created once from Start; ShowBanner passes the same id, and HideBanner
        // passes none.
        activityHandler.Call("createBanner", AdsPlacements.Banner, false);
    }

    public void ShowBanner()
    {
        AndroidJavaObject activityHandler = GetActivityHandler();
        activityHandler.Call("showBanner", AdsPlacements.Banner);
    }

    public void HideBanner()
    {
        AndroidJavaObject activityHandler = GetActivityHandler();
        activityHandler.Call("hideBanner");
    }

    //LOADING
    public void LoadInterstitialLevelEnd()
    {
        AndroidJavaObject activityHandler = GetActivityHandler();
        activityHandler.Call("loadInsterstitial", AdsPlacements.InterLevelEnd);
    }

    public void LoadInterstitialEnterGame()
    {
        AndroidJavaObject activityHandler = GetActivityHandler();
        activityHandler.Call("loadInsterstitial", AdsPlacements.InterEnterGame);
    }

    public void LoadInterstitialOnExit()
    {
        AndroidJavaObject activityHandler = GetActivityHandler();
        activityHandler.Call("loadInsterstitial", AdsPlacements.InterExit);
    }

    //SHOWING
    public void ShowInterstitialOnExit(Action callback)
    {
        // The caller's action is stored as the continue-with-flow callback, so it runs when the
        // native side calls OnContinueWithFlow; a fresh load has to be requested through the Load
        // methods.
        AndroidJavaObject activityHandler = GetActivityHandler();
        activityHandler.Call("showInsterstitial", AdsPlacements.InterExit, new AdsCallback(callback, null, null));
    }

    public void ShowInterstitialLevelEnd(Action callback)
    {
        AndroidJavaObject activityHandler = GetActivityHandler();
        activityHandler.Call("showInsterstitial", AdsPlacements.InterLevelEnd, new AdsCallback(callback, null, null));
    }

    public void ShowInterstitialEnterGame(Action callback)
    {
        AndroidJavaObject activityHandler = GetActivityHandler();
        activityHandler.Call("showInsterstitial", AdsPlacements.InterEnterGame, new AdsCallback(callback, null, null));
    }

    //REWARDED
    public void LoadRewarded(string placementId)
    {
        AndroidJavaObject activityHandler = GetActivityHandler();
        activityHandler.Call("loadRewardedVideoAd", placementId);
    }

    /// <summary>
    /// The continue-with-flow slot reloads the same placement so the next rewarded ad is prepared,
    /// and the earned and declined slots run the caller's actions through CorutineCallback.
    /// </summary>
    public void ShowRewarded(string placementId, Action callback, Action callBackCanceled)
    {

        // Wraps the caller's action so that it runs one frame later through CorutineCallback.
        Action callbackCorutine = () =>
        {
            StartCoroutine(CorutineCallback(callback));
        };

        Action callBackCanceledCorutine = () =>
        {
            StartCoroutine(CorutineCallback(callBackCanceled));
        };

        AdsCallback adsCallback = new AdsCallback(() =>
        {
            LoadRewarded(placementId);
        } , callbackCorutine, callBackCanceledCorutine);

        AndroidJavaObject activityHandler = GetActivityHandler();
        activityHandler.Call("showRewardedVideoAd", placementId, adsCallback);
    }

    /// <summary>
    /// Waits one frame and then runs the action, so both actions passed to ShowRewarded must be
    /// non-null.
    /// </summary>
    private IEnumerator CorutineCallback(Action action)
    {
        yield return null;

        action();
    }

    /// <summary>
    /// Reads the static activityHandler field of the native player activity class, creating a new
    /// AndroidJavaClass on every call.
    /// </summary>
    private static AndroidJavaObject GetActivityHandler()
    {
        AndroidJavaClass forName = new AndroidJavaClass("com.bravelin.zombie.infection.UnityPlayerActivity");
        AndroidJavaObject activityHandler = forName.GetStatic<AndroidJavaObject>("activityHandler");
        return activityHandler;
    }
}
