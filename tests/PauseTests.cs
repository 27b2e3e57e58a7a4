/*
 * Covers a run in GameScene: death and the continue offer, the back key, the pause sliders, the
 * double-brains collect and the special attack bought with a video. Kill deals 10000 damage
 * through TakeDamage, far past any health used here, so a death is forced without waiting for
 * enemies. JavaActivityHandler.DeclineRewarded decides whether a rewarded video is refused.
 * ShownAds lists the ad units shown, in order, so each test checks both the outcome and which ads
 * ran.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Android;
using UnityEngine.UI;
using Xunit;

public class PauseTests : GameTest
{
    static PlayerBehaviour Player => GameController.Get().Player;

    /// <summary>
    /// The first AudioSource under SoundController is taken as the music, and the ones after it are
    /// the effect sources checked for mute below.
    /// </summary>
    static AudioSource Music => Find("SoundController").GetComponentsInChildren<AudioSource>()[0];

    static void Kill() => Player.TakeDamage(Vector2.zero, 10000, WeaponTypes.ZombieAttack);

    [Fact]
    public void TheFirstDeathOffersTheContinueAndTheVideoRevivesThePlayerWhileASecondDeathEndsTheRun()
    {
        StartAt("MainMenu");
        Tap("ButtonPlay");
        Wait(0.5f);
        for (int i = 0; i < 300 && Player.health > 0; i++) Wait(1); // the enemies kill the player
        Assert.Contains("ContinueCountDown: 10\n[ButtonContinueVideo]\n[ButtonContinueCancel]", Show());
        Assert.Equal(0, Time.timeScale);
        Assert.False(GameController.Get().GameUI.activeSelf);
        Tap("ButtonContinueVideo");
        Engine.Step();
        Assert.Equal(new[] { "YOUR_REWARDED_AD_UNIT_ID" }, JavaActivityHandler.ShownAds);
        Assert.Equal((Player.MaxHealth, 1f, false), (Player.health, Time.timeScale, Player.dead));
        Assert.True(GameController.Get().GameUI.activeSelf);
        Assert.True(SuperAttacksController.Get().rain.GetComponent<RainScript>().IsActive);
        Wait(2.5f);
        Kill();
        Assert.Equal(Player.MaxHealth, Player.health); // untouchable for three seconds
        // Another 0.6 s puts the second kill 3.1 s after the revival, past the shield, and with
        // the continue already used no popup comes back.
        Wait(0.6f);
        Kill();
        Assert.True(Player.dead);
        Assert.False(Find("ContinuePopup").activeSelf);
        Wait(3.2f);
        Assert.Contains("[ButtonCollectX2]", Show());
    }

    [Theory]
    [InlineData(false)] // cancelled
    [InlineData(true)] // the video declined
    public void WithoutTheVideoTheRunEnds(bool video)
    {
        StartAt("GameScene");
        Kill();
        JavaActivityHandler.DeclineRewarded = video;
        Tap(video ? "ButtonContinueVideo" : "ButtonContinueCancel");
        Engine.Step();
        // Cancelled or declined, the player stays dead at normal time scale, and the game-over
        // panel shows 3.2 s later.
        Assert.Equal((true, 1f), (Player.dead, Time.timeScale));
        Wait(3.2f);
        Assert.True(UIController.Get().GameOverPanel.IsVisible);
    }

    [Fact]
    public void BackPausesAndResumesAtTheTimeScaleItHadAndLeavingTheAppReleasesTheButtons()
    {
        StartAt("GameScene");
        Wait(5);
        Assert.True(Music.isPlaying);
        // Half speed is set before pausing, so resuming must restore the time scale it had and not
        // a fixed 1.
        Time.timeScale = 0.5f;
        Key(KeyCode.Escape);
        Assert.Equal((0f, true, false), (Time.timeScale, UIController.Get().PausePanel.IsVisible, Music.isPlaying));
        Key(KeyCode.Escape);
        Assert.Equal((0.5f, false, true), (Time.timeScale, UIController.Get().PausePanel.IsVisible, Music.isPlaying));

        // The left button is held through both its press message and the UI event before the app
        // is paused. The pause must therefore stop the player's movement and reset the button to
        // its unpressed look.
        Send("ButtonLeft", "ButtonPress");
        Send("UIButtonEvents", "LeftButtonPressed");
        Wait(0.5f);
        Engine.ApplicationPause(true);
        float x = Player.transform.position.x;
        Wait(0.5f);
        Assert.Equal(x, Player.transform.position.x);
        ButtonPressed left = Find<ButtonPressed>("ButtonLeft");
        Assert.Equal((false, true), (left.Pressed.activeSelf, left.Unpressed.activeSelf));
    }

    [Fact]
    public void ThePauseMenuSlidersSetTheGameVolumesSnappingUnderATenthToZero()
    {
        StartAt("GameScene");
        Wait(5);
        Key(KeyCode.Escape);
        Engine.Step();
        SoundController sounds = GameController.Get().SoundController;
        Slider music = Find<Slider>("MusicSlider"), sound = Find<Slider>("SoundSlider");
        Assert.Equal((sounds.MusicVolume, sounds.SfxVolume), (music.value, sound.value));
        // 0.05 is under a tenth, so the slider snaps to zero, the music volume becomes zero and
        // the music stops; 0.09 on the sound slider snaps the same way and mutes every effect
        // source.
        music.value = 0.05f;
        Assert.Equal((0f, 0f, false), (music.value, sounds.MusicVolume, Music.isPlaying));
        music.value = 0.6f;
        Assert.Equal((0.6f, true), (Music.volume, Music.isPlaying)); // raised from 0, it plays again
        sound.value = 0.09f;
        Assert.Equal(0f, sound.value);
        Assert.All(Find("SoundController").GetComponentsInChildren<AudioSource>().Skip(1), s => Assert.True(s.mute));
    }

    [Fact]
    public void TheDoubleBrainsVideoAddsTwiceTheRunsBrainsAfterTheLevelEndInterstitial()
    {
        StartAt("GameScene");
        // With three brains picked up, the double claim adds six to the saved count and the panel
        // shows nine, the three plus the six; the level-end interstitial is shown before the
        // rewarded video.
        for (int i = 0; i < 3; i++) GameController.Get().OnBrainPickup();
        int brains = SaveData.Instance.Data.brains;
        Kill();
        Tap("ButtonContinueCancel");
        Wait(3.2f);
        Tap("ButtonCollectX2");
        Engine.Step();
        Assert.Equal(new[] { "YOUR_INTER_LEVEL_END_AD_UNIT_ID", "YOUR_REWARDED_AD_UNIT_ID" }, JavaActivityHandler.ShownAds);
        Assert.Equal(brains + 6, SaveData.Instance.Data.brains);
        Assert.Equal("9", Find<Text>("BrainsCollected").text);
    }

    [Fact]
    public void TheSpecialAttackBoughtWithAVideoStartsThePowerAndHidesItsButtonFor40Seconds()
    {
        StartServices();
        // The skin is set before GameScene loads, so the run starts as the Mummy, whose power
        // shows as the SandStorm object.
        SaveData.Instance.Data.skin = (int)CharacterType.Mummy;
        Application.LoadLevel("GameScene");
        Wait(0.1f);
        Player.health = Player.MaxHealth = 1e6f;
        Tap("SpecialAttackButton");
        Wait(40.1f); // the power used offers the buy button 40 seconds later
        Assert.False(Find("SandStorm").activeSelf);
        Assert.True(Tap("BuySpecialAttackButton"));
        Engine.Step();
        Assert.Equal((true, false), (Find("SandStorm").activeSelf, Find("BuySpecialAttackButton").activeSelf));
        // 39.8 s after the purchase the buy button is still hidden, and by 40.1 s it is back.
        Wait(39.8f);
        Assert.False(Find("BuySpecialAttackButton").activeSelf);
        Wait(0.3f);
        Assert.True(Find("BuySpecialAttackButton").activeSelf);
    }
}
