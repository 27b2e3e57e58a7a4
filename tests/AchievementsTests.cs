using System.Linq;
using UnityEngine;
using UnityEngine.Android;
using Xunit;

/// <summary>Issue 22: achievements unlocked as a run goes, and the leaderboard's score.</summary>
public class AchievementsTests : GameTest
{
    const string Killer100 = GPGSIds.achievement_the_killer_100, Killer500 = GPGSIds.achievement_the_killer_500, Killer1000 = GPGSIds.achievement_the_killer_1000;

    static string[] Unlocks => JavaActivityHandler.Calls.Where(c => c.StartsWith("unlockAchievement ")).Select(c => c.Substring(18)).ToArray();

    /// <summary>An enemy spawned and killed at a time until the run has that many kills.</summary>
    static void KillUntil(int kills)
    {
        while (GameController.Get().Zombieskilled < kills)
        {
            EnemySpawn.Get().SpawnEnemy(0);
            Engine.Step();
            EnemyAI enemy = EnemySpawn.Get().GetComponentsInChildren<EnemyAI>().First(e => !e.dead);
            while (!enemy.dead) enemy.Kill(); // a basic one may rise again as a special one first
        }
    }

    /// <summary>The services started and the achievements prepared, as a run prepares them.</summary>
    static Achievements Loaded()
    {
        Achievements.Instance.Load(success => { });
        return Achievements.Instance;
    }

    [Fact]
    public void ARunKillingAsManyAsTheFirstOneRunLimitUnlocksThatAchievementOnce()
    {
        StartAt("MainMenu");
        Tap("ButtonAchievements");
        Tap("ButtonLeaderboards");
        Assert.Equal(new[] { "showAchievements", "showLeaderboards" }, JavaActivityHandler.Calls.Where(c => c.StartsWith("show") && !c.StartsWith("showBanner")));
        Tap("ButtonPlay");
        Wait(0.5f);
        int limit = Achievements.Instance.OneRunKills[0];

        KillUntil(limit - 1);
        Assert.DoesNotContain(Killer100, Unlocks);
        KillUntil(limit + 5);

        Assert.Single(Unlocks, Killer100);
        Assert.Contains("(Social Platform) Achievements: " + Killer100 + ":ONERUN_KILLS_ACHIEVEMENT Completed IN ACHIEVEMENTS SERVICE.", Engine.Log);
    }

    [Theory]
    [InlineData(99, "")] // 99% of the first
    [InlineData(100, Killer100)] // at its limit
    [InlineData(996, Killer100 + " " + Killer500)] // over two limits, and above 99% of the third is not yet done
    public void ASetUnlocksEachAchievementWhoseLimitTheValueReaches(int kills, string unlocked)
    {
        StartServices();
        Loaded().CheckAchievement(AchievementCodes.ONERUN_KILLS_ACHIEVEMENT, kills);
        Assert.Equal(unlocked, string.Join(" ", Unlocks));
    }

    [Fact]
    public void TheNearDeathOnesUnlockOnAnAirstrikeInItAndAHealOutOfItOnce()
    {
        StartAt("GameScene");
        GameController gc = GameController.Get();
        PlayerBehaviour player = gc.Player;
        player.Heal(10); // not near death
        gc.incrementCombo(5);
        Tap("AirstrikeButton"); // not near death
        Assert.Empty(Unlocks);
        Wait(10); // the rain ends and the combo breaks

        player.health = 20;
        gc.incrementCombo(5);
        Tap("AirstrikeButton");
        player.Heal(10); // up to 30, out of near death
        player.health = 20;
        player.Heal(10);

        Assert.Equal(new[] { GPGSIds.achievement_zombie_rain, GPGSIds.achievement_zombie_alive }, Unlocks);
    }

    [Fact]
    public void KillsMadeNearDeathAreSavedAtTheEndOfTheRunAndCountOnInTheNext()
    {
        StartRun(d => d.nearDeathKills = 3, gc => gc.Player.health = 20); // below near death's 25
        KillUntil(2);
        GameController.Get().InitGameOver(false);
        Wait(3.5f); // the results panel comes and the run is saved
        Assert.Equal(5, SaveData.Instance.Data.nearDeathKills);
    }

    [Fact]
    public void UnknownCodesAreLoggedAndIgnored()
    {
        StartServices();
        Achievements achievements = Loaded();
        achievements.CheckAchievement(AchievementCodes.BOSS);
        achievements.CheckAchievement(AchievementCodes.ONERUN_KILLS_ACHIEVEMENT);
        achievements.CheckAchievement(AchievementCodes.NEARDEATH_RECOVERY_ACHIEVEMENT, 1);
        Assert.Empty(Unlocks);
        Assert.Contains("(Social Platform)  Achievement with code BOSS is invalid.", Engine.Log);
        Assert.Contains("(Social Platform)  Achievement with code ONERUN_KILLS_ACHIEVEMENT is invalid.", Engine.Log);
        Assert.Contains("(Social Platform)  Achievement with code NEARDEATH_RECOVERY_ACHIEVEMENT is invalid or not part of a set.", Engine.Log);
    }

    [Theory]
    [InlineData(10, false)] // as many as the record
    [InlineData(11, true)]
    public void TheOneRunRecordIsSentAsAScoreOnlyWhenARunBeatsIt(int kills, bool sent)
    {
        StartRun(d => d.oneRunKillRecord = 10);
        GameController.Get().Zombieskilled = kills;
        GameController.Get().InitGameOver(false);
        Wait(3.5f);
        Assert.Equal(sent ? new[] { "sendScoreToLeaderboard " + GPGSIds.leaderboard_highscore + " 11" } : new string[0],
            JavaActivityHandler.Calls.Where(c => c.StartsWith("sendScore")));
        Assert.Equal(sent ? 11 : 10, SaveData.Instance.Data.oneRunKillRecord);
    }
}
