/*
 * Singleton bridge to the platform's achievement and leaderboard screens and reporting. Start asks
 * Unity's Social API to authenticate the local user. The other calls go to the native activity
 * handler to show leaderboards or achievements, send scores and unlock achievements, and
 * Achievements relies on reportProgress to call back with the result.
 */
using System;
using UnityEngine;

public class SocialPlatform : MonoBehaviour {

    /// <summary>
    /// UpdateScore sends leaderboardIdGP with each score.
    /// </summary>
    public string leaderboardId;
    public string leaderboardIdGP;

    private static SocialPlatform instance = null;

    public static SocialPlatform Instance
    {
        get {
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        authenticate();
    }

    /// <summary>
    /// Show the Leaderboards.
    /// </summary>
    public void showMainLeaderboard()
    {
        Debug.Log("(Social Platform) showMainLeaderboard ");

        AndroidJavaObject activityHandler = GetActivityHandler();
        activityHandler.Call("showLeaderboards");
    }
    /// <summary>
    /// Makes the same native call as showMainLeaderboard.
    /// </summary>
    public void ShowLeaderboards()
    {
        Debug.Log("(Social Platform) ShowLeaderboards ");

        AndroidJavaObject activityHandler = GetActivityHandler();
        activityHandler.Call("showLeaderboards");
    }

    /// <summary>
    /// Shows the achievements.
    /// </summary>
    public void ShowAchievements()
    {
        Debug.Log("(Social Platform) ShowAchievements ");

        AndroidJavaObject activityHandler = GetActivityHandler();
        activityHandler.Call("showAchievements");
    }

    /// <summary>
    /// Always returns 0, since no score is read.
    /// </summary>
    public long GetLastScore()
    {
        return 0;
    }

    public void UpdateScore(long score)
    {
        Debug.Log("(Social Platform) UpdateScore " + score);

        AndroidJavaObject activityHandler = GetActivityHandler();
        activityHandler.Call("sendScoreToLeaderboard", leaderboardIdGP, score);
    }

    /// <summary>
    /// Only a value of 100 or more unlocks the achievement and invokes the callback with true.
    /// Lower values make no native call and never invoke the callback, so Achievements neither
    /// queues nor records them.
    /// </summary>
    public void reportProgress(string achievementID, double value, Action<bool> callback)
    {
		if (value >= 100.0d) {
			AndroidJavaObject activityHandler = GetActivityHandler ();
			activityHandler.Call ("unlockAchievement", achievementID);
			callback.Invoke(true);
		}
    }

    /// <summary>
    /// Skips the request when Social.localUser is already authenticated, so both Start and
    /// Achievements.Load can call it; the result is only logged.
    /// </summary>
    public void authenticate()
    {
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                onAuthentication(success);
            });
        }
    }

    /// <summary>
    /// Delegates called after the user is authenticated.
    /// </summary>
    /// <param name="success">If set to <c>true</c> success.</param>
    private void onAuthentication(bool success)
    {
        Debug.Log("(Social Platform) Authenticated :" + success);
    }

    /// <summary>
    /// Delegates called after the score is reported.
    /// </summary>
    /// <param name="success">If set to <c>true</c> success.</param>
    private void onReportScore(bool success)
    {
        Debug.Log("(Social Platform) Score reported :" + success);
    }

    private void onReportProgress(bool success)
    {
        if(Debug.isDebugBuild)
        Debug.Log("(Social Platform) Progress reported :" + success);
    }

    /// <summary>
    /// Reads the static activityHandler of the native player activity class again on every call.
    /// </summary>
    private static AndroidJavaObject GetActivityHandler()
    {
        AndroidJavaClass forName = new AndroidJavaClass ("com.bravelin.zombie.infection.UnityPlayerActivity");
        AndroidJavaObject activityHandler = forName.GetStatic<AndroidJavaObject> ("activityHandler");
        return activityHandler;
    }

}
