/*
 * Exercises the daily gift calendar through its own scene. Two PlayerPrefs keys hold the number of
 * days claimed and the date of the last claim; Open seeds both before the scene starts. The tests
 * tap the collect buttons, then read the day titles, the claim panels and the saved brains,
 * diamonds and unlocks. Currency days add to the save, item days unlock a character or a weapon,
 * day 5 opens the roulette, and after fifteen claims nothing is left to collect.
 */
using System;
using UnityEngine;
using UnityEngine.Android;
using UnityEngine.UI;
using Xunit;

public class DailyGiftTests : GameTest
{
    static PlayerData Data => SaveData.Instance.Data;

    static string Title(int day) => Find<Text>("Day" + day + "Title").text;

    /// <summary>The calendar with so many days claimed, the last claim so many days ago, then the scene opened.</summary>
    void Open(int claimed, int daysAgo = 1)
    {
        PlayerPrefs.SetInt(SaveData.dailyGiftCount, claimed);
        // The date counts from DateTime.Today, which is midnight, so daysAgo 1 puts the last claim
        // on the previous calendar day whatever time the test runs.
        PlayerPrefs.SetString(SaveData.lastDailyGiftDate, DateTime.Today.AddDays(-daysAgo).ToString());
        StartAt("DailyGift");
    }

    [Fact]
    public void OnAFreshSaveTodaysCoinsAreClaimedOnceAddedAndSaved()
    {
        StartAt("DailyGift");
        int brains = Data.brains;
        // On a fresh save, day 1 is the one to claim and day 2 still shows its number.
        Assert.Equal(("Today", "Day 2"), (Title(1), Title(2)));
        // Tap gives false the second time, so the same day can't be claimed twice.
        Assert.True(Tap("ButtonCollect"));
        Assert.False(Tap("ButtonCollect"));
        Wait(0.1f);
        Assert.Equal(brains + 100, Data.brains);
        Assert.Equal((brains + 100).ToString(), Find<Text>("TxtBrains").text);
        Assert.Equal("Claimed", Title(1));
        Assert.Equal(1, PlayerPrefs.GetInt(SaveData.dailyGiftCount));
        Assert.False(DailyGiftController.IsDailyGiftAvaliable());
        // After Restart and StartServices the brains and the claimed state come back from the
        // save, so both must have been stored.
        Restart();
        StartServices();
        Assert.Equal(brains + 100, Data.brains);
        Assert.False(DailyGiftController.IsDailyGiftAvaliable());
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(0, false)]
    public void TheGiftComesBackOnTheNextCalendarDay(int daysAgo, bool available)
    {
        // For example, Open(1, 1) made the last claim yesterday, so day 2 can be claimed now;
        // Open(1, 0) made it today, so the gift waits and TimeLeftForNext is positive. In both
        // cases day 2 is titled Today.
        Open(1, daysAgo);
        Assert.Equal(available, DailyGiftController.IsDailyGiftAvaliable());
        Assert.Equal(!available, DailyGiftController.TimeLeftForNext() > TimeSpan.Zero);
        Assert.Equal(("Claimed", "Today", "Day 3"), (Title(1), Title(2), Title(3)));
        Assert.Equal(available, Find("PanelCurrencyCollect").activeSelf);
        Assert.Equal(available, Find("ClaimDay").activeSelf);
    }

    [Theory]
    [InlineData(false, 200)]
    [InlineData(true, 0)]
    public void TheDoubledClaimFollowsAWatchedVideo(bool declined, int added)
    {
        StartAt("DailyGift");
        // A declined video adds nothing and leaves the gift available; a watched one adds 200,
        // which is twice day 1's 100 brains.
        JavaActivityHandler.DeclineRewarded = declined;
        int brains = Data.brains;
        Tap("ButtonCollectX2");
        Wait(0.1f);
        Assert.Equal(brains + added, Data.brains);
        Assert.Equal(declined, DailyGiftController.IsDailyGiftAvaliable());
    }

    [Fact]
    public void AfterAClaimTheNextCurrencyDayIsClaimedForAVideo()
    {
        StartAt("DailyGift");
        int diamonds = Data.diamonds;
        Tap("ButtonCollect");
        // Once day 1 is claimed, day 2 is titled Next Day and offered early, at +5.
        Assert.Equal(("Next Day", "Day 2", "+5"), (Title(2), Find<Text>("ClaimDay").text, Find<Text>("ClaimAmount").text));
        Tap("ButtonCollectNextDay");
        Wait(0.1f);
        Assert.Equal(diamonds + 5, Data.diamonds);
        Assert.Equal(2, PlayerPrefs.GetInt(SaveData.dailyGiftCount));
        Assert.Equal("Claimed", Title(2));
        Assert.False(Find("PanelNextDayCollect").activeSelf);
        Assert.False(Find("ClaimDay").activeSelf);
    }

    [Fact]
    public void AClaimBeforeAnItemDayClosesTheClaim()
    {
        // With day 1 already claimed, this tap takes day 2. Day 3 is an item day, so no early
        // claim is offered and every claim panel closes.
        Open(1);
        Tap("ButtonCollect");
        Assert.Equal("Day 3", Title(3));
        Assert.False(Find("PanelCurrencyCollect").activeSelf);
        Assert.False(Find("PanelNextDayCollect").activeSelf);
        Assert.False(Find("ClaimDay").activeSelf);
    }

    [Fact]
    public void TheChestGoesToTheRoulette()
    {
        // Four days claimed makes day 5, the chest, the one to collect, and claiming it raises the
        // count from 4 to 5.
        Open(4);
        Assert.True(Find("PanelItemCollect").activeSelf);
        Tap("ButtonCollect");
        Assert.Equal("Roulette", Scene);
        Assert.Equal(5, PlayerPrefs.GetInt(SaveData.dailyGiftCount));
        Assert.False(DailyGiftController.IsDailyGiftAvaliable());
    }

    [Theory]
    [InlineData(2)]
    [InlineData(13)]
    [InlineData(7)]
    public void TheItemDaysUnlockTheirCharacterOrWeapon(int claimed)
    {
        // The cases claim days 3, 8 and 14, which give items, so no amount is shown. Each case
        // expects only its own unlock, and the other two flags stay false.
        Open(claimed);
        Assert.Equal("", Find<Text>("ClaimAmount").text);
        Tap("ButtonCollect");
        Assert.Equal(claimed == 2, Data.unlockedCharacters[1]);
        Assert.Equal(claimed == 13, Data.unlockedCharacters[3]);
        Assert.Equal(claimed == 7, Data.unLockedWeapons[5]);
        Assert.Equal(claimed + 1, PlayerPrefs.GetInt(SaveData.dailyGiftCount));
    }

    [Fact]
    public void TheFifteenthDayEndsTheCalendar()
    {
        Open(14);
        Tap("ButtonCollect");
        Assert.Equal("Claimed", Title(15));
        Assert.False(Find("ClaimDay").activeSelf);
        // The last claim is moved back a day so a new gift would be due, yet with all fifteen days
        // claimed the calendar shows every day Claimed and offers nothing.
        PlayerPrefs.SetString(SaveData.lastDailyGiftDate, DateTime.Today.AddDays(-1).ToString());
        Restart();
        StartAt("DailyGift");
        for (int day = 1; day <= 15; day++) Assert.Equal("Claimed", Title(day));
        Assert.False(Find("ClaimDay").activeSelf);
        Assert.False(Tap("ButtonCollect"));
    }
}
