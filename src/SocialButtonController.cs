/*
 * UI button handlers that open the achievements and leaderboard screens through
 * SocialPlatform.Instance.
 */
using UnityEngine;

/// <summary>
/// Social button controller.
/// Used to implement the social buttons on a scene.
/// </summary>
public class SocialButtonController : MonoBehaviour {

    public void showAchievementsButtonPressed()
    {
        SocialPlatform.Instance.ShowAchievements();
    }

    public void showLeaderboardsButtonPressed()
    {
        SocialPlatform.Instance.showMainLeaderboard();
    }

}
