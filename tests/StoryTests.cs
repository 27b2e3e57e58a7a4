/*
 * Plays story mode from its map. ToStoryMap sets the furthest level reached in PlayerPrefs and
 * makes Story the only remote mode, so ModeSelection passes straight to MainMenu. Helpers read the
 * map's level sprites, star objects and scroll position, and the results panel's texts and stars.
 * The tests win, lose and replay levels and check that stars come from coins and health. They also
 * check that only the current level unlocks the next one and logs its end, and that locked levels
 * ignore taps.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Android;
using UnityEngine.UI;
using Xunit;

public class StoryTests : GameTest
{
    /// <summary>Story only in the remote configuration: mode selection goes straight on to the main menu's map.</summary>
    void ToStoryMap(int maxLevelReached)
    {
        PlayerPrefs.SetInt(SaveData.maxLevelInStoryReached, maxLevelReached);
        JavaActivityHandler.RemoteOverrides["GameModesAvaliable"] = "1";
        StartAt("ModeSelection");
        Engine.Step();
        Assert.Equal("MainMenu", Scene);
    }

    static string LevelSprite(int level) => Find<Image>("Level" + level).sprite.name;

    /// <summary>
    /// Counts which of a level's three star objects are active, giving 0 to 3.
    /// </summary>
    static int StarsShown(int level) => Enumerable.Range(1, 3).Count(s => Find("Level" + level + "Star" + s).activeSelf);

    static float MapX => Find<ScrollRect>("StoryLevelSelector").content.anchoredPosition.x;

    /// <summary>From the map: the level's popup, then Play.</summary>
    void PlayLevel(int level)
    {
        Tap("Level" + level);
        Tap("ButtonPlayStory");
        Wait(0.5f);
        Assert.Equal("GameScene", Scene);
    }

    /// <summary>The run goes on until its results show; with killAll every enemy dies as it comes (as a hit that takes all its health).</summary>
    static void UntilResults(bool killAll)
    {
        // The loop stops once ResultTitle has text, or after 1000 rounds of a quarter second. Only
        // enemies not yet dead are killed, and they are copied with ToArray before any Kill call.
        for (int i = 0; i < 1000 && Find<Text>("ResultTitle").text == ""; i++)
        {
            if (killAll)
            {
                foreach (EnemyAI e in Engine.SceneObjects().Select(go => go.GetComponent<EnemyAI>()).Where(e => e != null && e.isActiveAndEnabled && !e.dead).ToArray()) e.Kill();
            }
            Wait(0.25f);
        }
    }

    static string[] Result => new[] { Find<Text>("ResultTitle").text, Find<Text>("ContinueLabel").text };

    static int ResultStars => Enumerable.Range(1, 3).Count(s => Find("Star" + s).activeSelf);

    [Fact]
    public void WinningTheCurrentLevelSavesItsStarsAndMakesTheNextCurrentOnTheMap()
    {
        ToStoryMap(0);
        PlayLevel(1);
        UntilResults(true);
        Wait(2);
        // A win with full health and no brains picked up: two stars.
        Assert.Equal(new[] { "Level Cleared", "Continue" }, Result);
        Assert.Equal(2, ResultStars);
        Assert.Equal(2, SaveData.Instance.Data.lstStarstInLevels[0]);
        // Winning level 1 from a reached level of 0 raises the pref to 1 and logs logLevelEnded
        // with index 0, the same 0-based index the star list uses.
        Assert.Equal(1, PlayerPrefs.GetInt(SaveData.maxLevelInStoryReached));
        Assert.Contains("logLevelEnded 0", JavaActivityHandler.Calls);
        Assert.False(Find("SharePanel").activeSelf);

        Tap("ButtonContinue");
        Engine.Step();
        Assert.Equal("MainMenu", Scene);
        // Back on the map, level 1 is unlocked, level 2 becomes the current one and level 3 stays
        // locked.
        Assert.Equal(new[] { "LevelUnlocked", "LevelActual", "LevelLocked" }, new[] { LevelSprite(1), LevelSprite(2), LevelSprite(3) });
        Assert.Equal(2, StarsShown(1));
    }

    [Fact]
    public void ALostLevelSavesNothingAndIsPlayedAgain()
    {
        ToStoryMap(1);
        // Three stars are set on level 2 beforehand, so the test shows that a loss leaves stored
        // stars alone.
        SaveData.Instance.Data.lstStarstInLevels[1] = 3;
        PlayLevel(2);
        // The player is left to die, with health checked every half second up to 200 times. The
        // continue offer is then refused so the results show.
        for (int i = 0; i < 200 && Find<PlayerBehaviour>("Player").health > 0; i++) Wait(0.5f);
        Tap("ButtonContinueCancel");
        UntilResults(false);
        Assert.Equal(new[] { "Level Lose", "Try Again" }, Result);
        Assert.Equal(0, ResultStars);
        Assert.Equal(3, SaveData.Instance.Data.lstStarstInLevels[1]);
        Assert.Equal(1, PlayerPrefs.GetInt(SaveData.maxLevelInStoryReached));

        // After a loss the same button restarts the level: GameScene loads again with
        // ActualStoryLevel still 1, the 0-based index of level 2, and an empty result title.
        Tap("ButtonContinue");
        Engine.Step();
        Assert.Equal("GameScene", Scene);
        Assert.Equal(1, SessionData.Instance.ActualStoryLevel);
        Assert.Equal("", Find<Text>("ResultTitle").text);
    }

    /// <summary>
    /// A win starts at one star. It gains a second when coins reach 90 percent of kills, and a
    /// third when health reaches 90 of 100. For example, 18 of 20 coins with health 90 gives three,
    /// 17 coins gives two, health 89 gives two, and 0 coins with health 10 gives one. Three stars
    /// are stored first, so a lower result overwrites them.
    /// </summary>
    [Theory]
    [InlineData(20, 18, 90, 3)]
    [InlineData(20, 17, 100, 2)]
    [InlineData(20, 20, 89, 2)]
    [InlineData(20, 0, 10, 1)]
    public void AWinGetsAStarForCoinsAtNinetyPercentOfKillsAndOneForHealthAtNinetyPercent(int kills, int coins, float health, int stars)
    {
        ToStoryMap(0);
        PlayLevel(1);
        SaveData.Instance.Data.lstStarstInLevels[0] = 3;
        UIController.Get().ShowGameOverPanel(SessionData.GameTypes.Story, true, kills, coins, health, 100);
        Assert.Equal(stars, SaveData.Instance.Data.lstStarstInLevels[0]);
        Assert.Equal(stars, ResultStars);
    }

    [Fact]
    public void WinningAnEarlierLevelUnlocksNothingAndTheMapStaysOnTheFurthest()
    {
        ToStoryMap(5);
        Assert.Equal(new[] { "LevelUnlocked", "LevelActual", "LevelLocked" }, new[] { LevelSprite(5), LevelSprite(6), LevelSprite(7) });
        // With 5 levels reached, the map content sits at x 2500. Replaying level 2 keeps both the
        // pref and this position, and pressing 0 moves the content to 3500.
        Assert.Equal(2500, MapX);
        PlayLevel(2);
        UntilResults(true);
        Tap("ButtonContinue");
        Engine.Step();
        Assert.Equal(5, PlayerPrefs.GetInt(SaveData.maxLevelInStoryReached));
        // Only a win of the furthest level logs logLevelEnded, so a replay of level 2 logs
        // nothing.
        Assert.DoesNotContain(JavaActivityHandler.Calls, c => c.StartsWith("logLevelEnded"));
        Assert.Equal(new[] { "LevelUnlocked", "LevelActual" }, new[] { LevelSprite(2), LevelSprite(6) });
        Assert.Equal(2, StarsShown(2));
        Assert.Equal(2500, MapX);
        Key(KeyCode.Alpha0);
        Assert.Equal(3500, MapX);
    }

    [Fact]
    public void ALockedLevelIgnoresTapsAnotherOpensThePopupAndStoresTheLevelAndCloseClosesIt()
    {
        ToStoryMap(6);
        Animator canvas = Find<Animator>("Canvas"), world = Find<Animator>("CanvasWorld");
        // With 6 reached, level 7 is current and level 8 is locked, so the tap on 8 fires no
        // Canvas trigger.
        Tap("Level8");
        Assert.Empty(canvas.Triggers);

        Tap("Level7");
        Assert.Equal(new[] { "PlayStory" }, canvas.Triggers);
        Assert.Equal(new[] { "PlayStory" }, world.Triggers);
        SessionData session = SessionData.Instance;
        // The tap stores level 7 as the 0-based 6 in area 1, with total progress 6 divided by 35.
        Assert.Equal((6, 1, 6f / 35), (session.ActualStoryLevel, session.ActualArea, session.ActualLevelTotalProgress));

        Tap("ButtonCloseStory");
        Assert.Equal(new[] { "PlayStory", "CloseStory" }, world.Triggers);
    }

    [Fact]
    public void ASwipeMovesTheMapCameraWhichCoastsAfterTheFingerLifts()
    {
        StartAt("MainMenu");
        Transform cam = Camera.main.transform;
        float start = cam.position.z;
        // One finger moved from y 400 to 300 over two steps pushes the camera forward along z.
        // After the touches are cleared, the camera keeps moving for a while.
        Engine.SetTouches(new Vector2(600, 400));
        Engine.Step();
        Engine.SetTouches(new Vector2(600, 300));
        Engine.Step();
        float dragged = cam.position.z;
        Assert.True(dragged > start);
        Engine.SetTouches();
        Wait(0.2f);
        Assert.True(cam.position.z > dragged);
    }
}
