/*
 * Covers first and later starts: consent, the services scene, the intro and the mode choice, after
 * which the save file exists and later starts load it. The remote GameModesAvaliable value decides
 * whether the mode is set at once or chosen on ModeSelection. ForcePriorABTestUsersToEndlessMode
 * sends players without the priorToABTesting pref to Endless. An old binary save with eight weapon
 * levels is padded when it is loaded.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.Android;
using Xunit;

public class StartTests : GameTest
{
    /// <summary>Consent, services, the intro's end, and the mode selection, as a player's first start goes.</summary>
    void FirstStart()
    {
        Start();
        Tap("ButtonAccept");
        // The scene change and the intro's end are sent directly as messages rather than waited
        // for.
        Send("FirstLoadingServicesChangeScene", "GoToIntro");
        Assert.Equal("Intro", Scene);
        Send("IntroManager", "LoadNextLevel");
        Engine.Step();
    }

    [Fact]
    public void FirstStartCreatesTheSaveAndReachesTheMainMenuInEndless()
    {
        FirstStart();
        Wait(0.5f);
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(SessionData.GameTypes.Endless, SessionData.Instance.gameType);
        Assert.True(File.Exists(Path.Combine(DataPath, SaveData.PlayerSaveFilePath)));
        Assert.True(SaveData.Instance.Data.unlockedCharacters[0]);
        SaveData.Instance.Data.diamonds = 7;
        SaveData.Instance.Save();

        // After Restart the save on disk is read again, so the 7 diamonds can only come from Save,
        // and priorToABTesting stays 0 for this player.
        Restart();
        Start();
        Engine.Step();
        Assert.Equal("FirstLoadingServices", Scene);
        Assert.Equal(7, SaveData.Instance.Data.diamonds);
        Assert.Equal(0, PlayerPrefs.GetInt(SaveData.priorToABTesting));
    }

    [Fact]
    public void OnAFirstStartBackWaitsAndTheIntrosEndMovesOn()
    {
        Start();
        Tap("ButtonAccept");
        Send("FirstLoadingServicesChangeScene", "GoToIntro");
        // Escape during the intro must not leave it; only animationEnded moves on to MainMenu.
        Key(KeyCode.Escape);
        Wait(0.5f);
        Assert.Equal("Intro", Scene);
        Send("IntroManager", "animationEnded");
        Wait(0.5f);
        Assert.Equal("MainMenu", Scene);
    }

    [Theory]
    [InlineData("1", "Story")]
    [InlineData("2", null)]
    public void RemoteGameTypeChoosesTheMode(string remote, string chosen)
    {
        JavaActivityHandler.RemoteOverrides["GameModesAvaliable"] = remote;
        FirstStart();
        // With "1" the mode becomes Story without asking. With "2" ModeSelection is shown and the
        // test picks Story itself.
        if (chosen == null)
        {
            Wait(0.5f);
            Assert.Equal("ModeSelection", Scene);
            Tap("ButtonStory");
            chosen = "Story";
        }
        Engine.Step();
        Assert.Equal(chosen, SessionData.Instance.gameType.ToString());
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void PlayersFromBeforeTheTestAreForcedToEndless()
    {
        StartServices();
        // Deleting all prefs after a first start leaves a save without priorToABTesting. The
        // second start then sets that pref to 1, and Endless is chosen over the remote Story-only
        // value.
        PlayerPrefs.DeleteAll();
        Restart();
        JavaActivityHandler.RemoteOverrides["GameModesAvaliable"] = "1";
        JavaActivityHandler.RemoteOverrides["ForcePriorABTestUsersToEndlessMode"] = "1";
        StartServices();
        Assert.Equal(1, PlayerPrefs.GetInt(SaveData.priorToABTesting));
        Assert.Equal(RemoteConfig.RemoteGameType.Endless, RemoteConfig.Instance.GameType);
    }

    [Fact]
    public void AnOldSaveWithEightWeaponLevelsIsMendedToTwelve()
    {
        // lstStarstInLevels is null and levelWeapons has eight entries. Loading must extend the
        // weapons to twelve with zeros and build a 100-entry star list.
        var old = new PlayerData { levelWeapons = new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, lstStarstInLevels = null };
        using (FileStream file = File.Create(Path.Combine(DataPath, SaveData.PlayerSaveFilePath)))
        {
            new BinaryFormatter().Serialize(file, old);
        }
        StartServices();
        PlayerData data = SaveData.Instance.Data;
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 0, 0, 0, 0 }, data.levelWeapons);
        Assert.Equal(100, data.lstStarstInLevels.Count);
    }
}
