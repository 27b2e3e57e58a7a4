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

    static int StarsShown(int level) => Enumerable.Range(1, 3).Count(s => Find("Level" + level + "Star" + s).activeSelf);

    static float MapX => Find<ScrollRect>("StoryLevelSelector").content.anchoredPosition.x;

    [Fact]
    public void MapShowsSavedStarsAndMakesTheNextLevelCurrentWhenTheFurthestIsWon()
    {
        ToStoryMap(4);
        Assert.Equal(new[] { "LevelUnlocked", "LevelActual", "LevelLocked" }, new[] { LevelSprite(4), LevelSprite(5), LevelSprite(6) });
        Assert.Equal(3500, MapX);

        // As a won run ends: the level's stars saved, then the level unlocked; an earlier win unlocks nothing.
        SaveData.Instance.Data.lstStarstInLevels[4] = 2;
        SaveData.Instance.UnlockLevel(4);
        SaveData.Instance.UnlockLevel(2);
        Assert.Equal(5, PlayerPrefs.GetInt(SaveData.maxLevelInStoryReached));
        Assert.Equal(new[] { "logLevelEnded 4" }, JavaActivityHandler.Calls.Where(c => c.StartsWith("logLevelEnded")));

        Tap("ButtonMenu");
        Engine.Step();
        Assert.Equal(new[] { "LevelUnlocked", "LevelActual", "LevelLocked" }, new[] { LevelSprite(5), LevelSprite(6), LevelSprite(7) });
        Assert.Equal((2, 0), (StarsShown(5), StarsShown(6)));
        Assert.Equal(2500, MapX);
        Key(KeyCode.Alpha0);
        Assert.Equal(3500, MapX);
    }

    [Fact]
    public void ALockedLevelIgnoresTapsAnotherOpensThePopupAndStoresTheLevel()
    {
        ToStoryMap(6);
        Animator canvas = Find<Animator>("Canvas"), world = Find<Animator>("CanvasWorld");
        Tap("Level8");
        Assert.Empty(canvas.Triggers);

        Tap("Level7");
        Assert.Equal(new[] { "PlayStory" }, canvas.Triggers);
        Assert.Equal(new[] { "PlayStory" }, world.Triggers);
        SessionData session = SessionData.Instance;
        Assert.Equal((6, 1, 6f / 35), (session.ActualStoryLevel, session.ActualArea, session.ActualLevelTotalProgress));

        Tap("ButtonCloseStory");
        Assert.Equal("CloseStory", world.Triggers.Last());
        Tap("ButtonPlayStory");
        Engine.Step();
        Assert.True(Scene == "GameScene" || Engine.Log.Any(l => l.Contains("'GameScene'")));
        Assert.Equal(SessionData.GameTypes.Story, session.gameType);
    }
}
