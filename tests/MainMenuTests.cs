/*
 * Drives the main menu through the shared GameTest helpers and checks the character carousel,
 * buying, the rewarded try, quitting and the gift panel. Each test starts the scene with StartAt
 * and taps named objects. It then reads the results back from SaveData.Instance.Data, the save
 * file or the visible texts, often after a short Wait so the menu can react.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Android;
using Xunit;

public class MainMenuTests : GameTest
{
    static PlayerData Data => SaveData.Instance.Data;

    static bool Active(string name) => Find(name).activeInHierarchy;

    [Fact]
    public void BuyingALockedCharacterWithEnoughDiamondsUnlocksItAndShowsPlay()
    {
        StartAt("MainMenu");
        Assert.True(Active("ButtonPlay"));
        Tap("ButtonRight");
        // One tap right from skin 0 lands on skin 1, which is locked and priced 50, so Play gives
        // way to the buy and try buttons.
        Assert.Equal(1, Data.skin);
        Assert.False(Active("ButtonPlay"));
        Assert.True(Active("ButtonTryCharacter"));
        Assert.Equal("50", Find<UnityEngine.UI.Text>("DiamondsToBuyCharacter").text);
        int diamonds = Data.diamonds;

        Tap("ButtonBuyCharacter");
        Wait(0.1f);
        Assert.True(Data.unlockedCharacters[1]);
        Assert.Equal(diamonds - 50, Data.diamonds);
        Assert.True(Active("ButtonPlay"));
        Assert.False(Active("ButtonBuyCharacter") || Active("ButtonTryCharacter"));
        Assert.Equal((diamonds - 50).ToString(), Find<UnityEngine.UI.Text>("TxtDiamonds").text);
        Assert.True(Find<ParticleSystem>("ParticleDiamonds").isPlaying);

        // Brains are changed straight in the data, with no tap, and within the wait the brains
        // text must show the new count and fire its Animate trigger.
        Data.brains += 7;
        Wait(0.1f);
        Assert.Equal(Data.brains.ToString(), Find<UnityEngine.UI.Text>("TxtBrains").text);
        Assert.Contains("Animate", Find<Animator>("TxtBrains").Triggers);
    }

    [Fact]
    public void ACharacterBoughtIsKeptWhenThePlayerQuits()
    {
        StartAt("MainMenu");
        Tap("ButtonRight");
        Tap("ButtonBuyCharacter");
        int diamonds = Data.diamonds;
        Tap("ButtonQuit");
        Assert.True(Application.QuitRequested);
        Engine.Quit();
        // The save file is read with BinaryFormatter right after Engine.Quit, so the unlock must
        // already be written to disk at quit and not just held in memory.
        using (FileStream file = File.OpenRead(Path.Combine(DataPath, SaveData.PlayerSaveFilePath)))
        {
            Assert.True(((PlayerData)new BinaryFormatter().Deserialize(file)).unlockedCharacters[1]);
        }

        Restart();
        StartAt("MainMenu");
        Assert.True(Data.unlockedCharacters[1]);
        Assert.Equal(diamonds, Data.diamonds);
    }

    [Fact]
    public void BuyingWithoutEnoughDiamondsOpensTheIapShop()
    {
        StartAt("MainMenu");
        // 49 is one diamond short of the 50 price, so the buy opens ShopIAP and leaves both the
        // lock and the count untouched.
        Data.diamonds = 49;
        Tap("ButtonRight");
        Tap("ButtonBuyCharacter");
        Assert.Equal("ShopIAP", Scene);
        Assert.False(Data.unlockedCharacters[1]);
        Assert.Equal(49, Data.diamonds);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TryVideoEarnedGoesToTheGameDeclinedKeepsTheMenu(bool declined)
    {
        StartAt("MainMenu");
        JavaActivityHandler.DeclineRewarded = declined;
        Tap("ButtonRight");
        Tap("ButtonTryCharacter");
        Wait(0.1f);
        Assert.Contains("YOUR_MAIN_MENU_REWARDED_AD_UNIT_ID", JavaActivityHandler.ShownAds);
        Assert.Equal(declined ? "MainMenu" : "GameScene", Scene);
    }

    [Fact]
    public void CarouselWrapsAtBothEnds()
    {
        StartAt("MainMenu");
        // Left from skin 0 wraps to skin 6, priced 300, and right from 6 wraps back to 0, which is
        // owned and shows Play.
        Tap("ButtonLeft");
        Assert.Equal(6, Data.skin);
        Assert.Equal("300", Find<UnityEngine.UI.Text>("DiamondsToBuyCharacter").text);
        Tap("ButtonRight");
        Assert.Equal(0, Data.skin);
        Assert.True(Active("ButtonPlay"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void GiftPanelShowsTheDailyGiftWhileAvailableElseTheRoulette(bool giftTaken)
    {
        if (giftTaken)
        {
            // Storing today and now marks the gift as taken and the roulette as just used, so the
            // roulette countdown reads just under six hours, 05:59:5x.
            PlayerPrefs.SetString(SaveData.lastDailyGiftDate, DateTime.Today.ToString());
            PlayerPrefs.SetString(SaveData.lastRouletteDate, DateTime.Now.ToString());
        }
        StartAt("MainMenu");
        Wait(0.1f);
        Assert.Equal(!giftTaken, Active("ButtonDailyGift"));
        Assert.Equal(giftTaken, Active("ButtonRoulette"));
        if (giftTaken)
        {
            Assert.Matches(new Regex(@"^05:59:5\d$"), Find<UnityEngine.UI.Text>("ButtonRouletteCountDown").text);
            Assert.Equal(new[] { "Inactive" }, Find<Animator>("ButtonRoulette").Triggers);
        }
        Tap(giftTaken ? "ButtonRoulette" : "ButtonDailyGift");
        Assert.Equal(giftTaken ? "Roulette" : "DailyGift", Scene);
    }
}
