/*
 * Checks the settings scene: slider levels saved across a restart and used by the next scenes, the
 * back key ignored at first, music that stops at zero and resumes, the spaced-out sample sound,
 * and revoking consent. Sounds searches again on each access, so it always reads the
 * SoundController of the scene now loaded.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : GameTest
{
    static SoundController Sounds => Find<SoundController>("SoundController");

    [Fact]
    public void LevelsChangedInSettingsAreSavedAndUsedByTheNextScenes()
    {
        StartAt("MainMenu");
        Tap("ButtonSettings");
        Wait(1);
        Assert.Equal("Settings", Scene);
        Find<Slider>("MusicSlider").value = 0.3f;
        Find<Slider>("SoundSlider").value = 0.6f;
        Tap("ButtonBack");
        Wait(1);
        Assert.Equal("MainMenu", Scene);
        // In the menu, the music level must reach MainTheme and the sound level ButtonsSound.
        Assert.Equal((0.3f, 0.6f), (Find<AudioSource>("MainTheme").volume, Find<AudioSource>("ButtonsSound").volume));

        // After Restart the levels can only come from what was stored, and both SoundController
        // and the sliders must read them back.
        Restart();
        StartAt("MainMenu");
        Assert.Equal(0.3f, Find<AudioSource>("MainTheme").volume);
        Tap("ButtonSettings");
        Wait(1);
        Assert.Equal((0.3f, 0.6f), (Sounds.MusicVolume, Sounds.SfxVolume));
        Assert.Equal((0.3f, 0.6f), (Find<Slider>("MusicSlider").value, Find<Slider>("SoundSlider").value));
        AudioSource music = Find<AudioSource>("Music");
        Assert.Equal(0.3f, music.volume);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void BackKeyWorksAfterTheFirstMoment()
    {
        StartAt("MainMenu");
        Tap("ButtonSettings");
        Wait(0.1f);
        // An Escape 0.1 s into Settings is ignored, and one a second later goes back.
        Key(KeyCode.Escape);
        Wait(0.1f);
        Assert.Equal("Settings", Scene);
        Wait(1);
        Key(KeyCode.Escape);
        Wait(0.1f);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void MusicAtZeroIsSilentAndComesBackWhenRaised()
    {
        StartAt("Settings");
        AudioSource music = Find<AudioSource>("Music");
        Find<Slider>("MusicSlider").value = 0f;
        Assert.Equal(0f, music.volume);
        Find<Slider>("MusicSlider").value = 0.5f;
        Assert.Equal(0.5f, music.volume);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void TheSampleSoundPlaysAtMostOncePerDelay()
    {
        StartAt("Settings");
        Wait(1);
        // Counts the SoundController sources playing. A change 0.1 s after another adds no second
        // sample, nothing is playing 0.5 s later, and the next change plays one again.
        int Playing() => Find("SoundController").GetComponentsInChildren<AudioSource>().Count(s => s.isPlaying);
        Find<Slider>("SoundSlider").value = 0.5f;
        Wait(0.1f);
        Find<Slider>("SoundSlider").value = 0.4f;
        Assert.Equal(1, Playing());
        Assert.Equal(0.4f, Sounds.SfxVolume);
        Wait(0.5f);
        Assert.Equal(0, Playing());
        Find<Slider>("SoundSlider").value = 0.3f;
        Assert.Equal(1, Playing());
    }

    [Fact]
    public void RevokingConsentQuitsAndTheNextStartAsksAgain()
    {
        StartAt("Settings");
        Tap("ButtonPrivacyPolicy");
        Assert.Single(Application.OpenedUrls);
        Tap("ButtonRevokeConsent");
        Assert.True(Find("GdprPopup").activeSelf);
        Tap("ButtonClose");
        Assert.False(Find("GdprPopup").activeSelf);
        Tap("ButtonRevokeConsent");
        // Revoking requests a quit, and the next start goes to the Gdpr scene with its popup open.
        Tap("ButtonRevoke");
        Assert.True(Application.QuitRequested);

        Restart();
        Start();
        Wait(1);
        Assert.Equal("Gdpr", Scene);
        Assert.True(Find("GdprPopup").activeSelf);
    }
}
