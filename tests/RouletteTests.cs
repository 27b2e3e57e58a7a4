/*
 * Exercises the roulette scene: the strip of cards built for a spin, the prize claim with and
 * without the video, and the six-hour wait between spins. The next winning card's index is kept in
 * PlayerPrefs under SaveData.lastRoulleteItem. Starting the scene uses that index and stores the
 * one after it. Prize reads the card third from the end of lstItemsCreated.
 */
using System;
using UnityEngine;
using UnityEngine.Android;
using UnityEngine.UI;
using Xunit;

public class RouletteTests : GameTest
{
    static PlayerData Data => SaveData.Instance.Data;
    static RoulleteController Roulette => Find<RoulleteController>("RoulleteController");
    static ItemRoulette Prize => Roulette.lstItemsCreated[Roulette.MaxItemsToCompleteRoulette - 3];

    /// <summary>The roulette opened with the given winning card next.</summary>
    void Open(int next)
    {
        PlayerPrefs.SetInt(SaveData.lastRoulleteItem, next);
        StartAt("Roulette");
    }

    [Fact]
    public void ASpinAwardsTheFirstWinningCardAndItsClaimStartsTheCooldown()
    {
        StartAt("Roulette");
        int brains = Data.brains;
        Assert.Equal(Roulette.ItemsToWin[0].name + "(Clone)", Prize.name);
        // With nothing stored, the prize is ItemsToWin[0] and the stored index moves on to 1.
        Assert.Equal(1, PlayerPrefs.GetInt(SaveData.lastRoulleteItem));
        Wait(0.9f);
        // The strip holds still for 0.9 s and by 4.4 s has slid to -9385.7, where the prize gets
        // Select and the first card Disappear.
        Assert.Equal(0, Roulette.itemsContainer.transform.localPosition.x);
        Wait(3.5f);
        Assert.Equal(-9385.7f, Roulette.itemsContainer.transform.localPosition.x);
        Assert.Equal(new[] { "Select" }, Prize.AnimatorController.Triggers);
        Assert.Equal(new[] { "Disappear" }, Roulette.lstItemsCreated[0].AnimatorController.Triggers);
        Tap("ButtonClaim");
        Assert.Equal(brains + 100, Data.brains);
        Assert.False(Find<Button>("ButtonClaimX2").interactable);
        Assert.False(RoulleteController.IsAvaliable());
        // The claim adds 100 brains and leaves between 5.99 and 6 hours before the next spin.
        Assert.InRange(RoulleteController.TimeLeftForNext(), TimeSpan.FromHours(5.99), TimeSpan.FromHours(6));
        Wait(1.5f);
        Assert.Equal("MainMenu", Scene);
        Restart();
        StartServices();
        Assert.Equal(brains + 100, Data.brains);
    }

    [Fact]
    public void PrizesGoInTurnAndWrapAndACharacterAddsNothing()
    {
        Open(4);
        int brains = Data.brains, diamonds = Data.diamonds;
        Assert.Equal("CardCharacter(Clone)", Prize.name);
        // A stored 4 gives the character card and wraps the next index to 0; that card adds
        // neither brains nor diamonds but still ends availability.
        Assert.Equal(0, PlayerPrefs.GetInt(SaveData.lastRoulleteItem));
        Tap("ButtonClaim");
        Assert.Equal((brains, diamonds), (Data.brains, Data.diamonds));
        Assert.False(RoulleteController.IsAvaliable());
    }

    [Theory]
    [InlineData(false, 10)]
    [InlineData(true, 0)]
    public void TheVideoClaimDoublesThePrize(bool declined, int added)
    {
        // The video claim on card 1 adds 10 diamonds. If declined, nothing is added, the plain
        // claim stays usable and the scene stays on Roulette.
        Open(1);
        JavaActivityHandler.DeclineRewarded = declined;
        int diamonds = Data.diamonds;
        Tap("ButtonClaimX2");
        Wait(0.1f);
        Assert.Equal(diamonds + added, Data.diamonds);
        Assert.Equal(declined, Find<Button>("ButtonClaim").interactable);
        Assert.Equal(declined, RoulleteController.IsAvaliable());
        Wait(1.5f);
        Assert.Equal(declined ? "Roulette" : "MainMenu", Scene);
    }

    [Theory]
    [InlineData(359, false)]
    [InlineData(361, true)]
    public void TheRouletteComesBackSixHoursAfterAClaim(int minutesAgo, bool available)
    {
        PlayerPrefs.SetString(SaveData.lastRouletteDate, DateTime.Now.AddMinutes(-minutesAgo).ToString());
        Assert.Equal(available, RoulleteController.IsAvaliable());
        // 359 minutes ago leaves about one minute; 361 minutes ago is past six hours, so the time
        // left rounds to zero and not to minus one.
        Assert.Equal(available ? 0 : 1, Math.Round(RoulleteController.TimeLeftForNext().TotalMinutes));
    }

    [Fact]
    public void TheStripHasThePrizeThirdFromTheEndAndNoEqualNeighbours()
    {
        StartAt("Roulette");
        var cards = Roulette.lstItemsCreated;
        int prize = cards.Count - 3;
        Assert.Equal(Roulette.MaxItemsToCompleteRoulette, cards.Count);
        Assert.Same(Prize, cards[prize]);
        Assert.All(cards, c => Assert.Same(Roulette.itemsContainer.transform, c.transform.parent));
        for (int i = 1; i < cards.Count; i++)
        {
            // The prize and the card after it are exempt, and every other pair of neighbouring
            // cards must differ by name.
            if (i != prize && i != prize + 1) Assert.NotEqual(cards[i - 1].name, cards[i].name);
        }
    }
}
