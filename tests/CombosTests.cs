using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Issue 19: kills raise the combo; the airstrike combo unlocks the airstrike, whose rain hurts the enemies around the player.</summary>
public class CombosTests : GameTest
{
    GameController gc;
    SuperAttacksController super;

    /// <summary>A run with the spawner held back, so only the tests' own enemies walk in.</summary>
    void Run()
    {
        StartAt("GameScene");
        EnemySpawn.Get().SpawnDelay = 1000;
        gc = GameController.Get();
        super = SuperAttacksController.Get();
    }

    /// <summary>An enemy of the type spawned, then put at the given distance from the player.</summary>
    EnemyAI Spawn(int type, float dx)
    {
        EnemySpawn spawn = EnemySpawn.Get();
        EnemyAI[] before = spawn.GetComponentsInChildren<EnemyAI>();
        spawn.SpawnEnemy(type);
        EnemyAI e = spawn.GetComponentsInChildren<EnemyAI>().Except(before).Single();
        e.transform.position = new Vector3(gc.Player.transform.position.x + dx, e.transform.position.y, 0);
        return e;
    }

    /// <summary>Fast enemies killed one a second.</summary>
    void Kill(int count)
    {
        for (int i = 0; i < count; i++)
        {
            EnemyAI e = Spawn(1, 8);
            Engine.Step();
            e.Kill();
            Wait(1);
        }
    }

    GameObject Button => UIController.Get().AirstrikeButton;
    string ButtonSprite => Button.GetComponent<Image>().sprite.name;
    Animator Combo => UIController.Get().ComboGroup.animator;
    GameObject Rain => super.rain;

    [Fact]
    public void KillingEnoughEnemiesQuicklyShowsTheAirstrikeButtonAndItsRainKillsTheEnemiesInRange()
    {
        Run();
        Kill(4);
        Assert.False(Button.activeSelf);
        Kill(1);
        Assert.Contains("[AirstrikeButton]\n", Show().Replace("\r", ""));
        Assert.Equal("Airstrike0", ButtonSprite);
        EnemyAI[] inside = { Spawn(1, -2), Spawn(1, 2) };
        EnemyAI outside = Spawn(2, 11);
        Engine.Step();
        float health = outside.health;

        Tap("AirstrikeButton");
        Assert.False(Button.activeSelf);
        Assert.True(Find("FlashPanel").activeSelf);
        Assert.Contains(gc.SoundController.GetComponentsInChildren<AudioSource>(), a => a.isPlaying && a.pitch == super.AudioPitch); // the storm
        Assert.True(Rain.activeSelf);
        Wait(super.RainDuration);
        Assert.Equal(0, Find<Image>("FlashPanel").color.a);
        Assert.All(inside, e => Assert.True(e.dead));
        Assert.Equal(health, outside.health);
        Assert.Contains("Kills: 7\n", Show().Replace("\r", ""));
        Wait(3);
        Assert.False(Rain.activeSelf);
        Assert.False(super.raining);
    }

    [Fact]
    public void TheComboShowsFromTwoBouncesThenResetsAfterSixSecondsButAWaitingAirstrikeStays()
    {
        Run();
        Kill(1);
        Assert.False(Combo.GetBool("display"));
        Kill(2);
        Assert.True(Combo.GetBool("display"));
        Assert.Equal("3", Find<Text>("ComboCount").text);
        Assert.Equal(new[] { "bounce" }, Combo.Triggers);
        Wait(4.9f); // 5.9 seconds since the last kill
        Assert.True(Combo.GetBool("display"));
        Wait(0.2f);
        Assert.False(Combo.GetBool("display"));

        Kill(5);
        Wait(7);
        Assert.True(Button.activeSelf);
        Tap("AirstrikeButton");
        Wait(10); // the rain is over and the combo reset, with no airstrike waiting
        Kill(5);
        Assert.True(Button.activeSelf); // the first level again
        Assert.Equal("Airstrike0", ButtonSprite);
    }

    [Fact]
    public void TheAirstrikeTakesTheHighestLevelReachedAndKillsInTheRainDoNotCount()
    {
        Run();
        Kill(4);
        gc.Zombieskilled += 6; // one jump past two levels
        Assert.Equal("Airstrike1", ButtonSprite);
        Kill(10);
        Assert.Equal("Airstrike2", ButtonSprite);
        EnemyAI big = Spawn(2, 7); // outside the first levels' range
        Engine.Step();
        float health = big.health;
        Tap("AirstrikeButton");
        Assert.Equal(super.AirstrikeRange[2], Rain.GetComponent<RainScript>().collider.size.x);
        Wait(1.1f);
        Assert.Equal(health - super.AirstrikeDamage[2], big.health, 3);
        Kill(5);
        Assert.Equal(0, gc.CurrenctComboAirStrike);
        Assert.False(Button.activeSelf);
    }

    [Fact]
    public void TheRainHitsOnceEachAttackInterval()
    {
        Run();
        Kill(5);
        EnemyAI big = Spawn(2, 1);
        Engine.Step();
        float health = big.health, damage = super.AirstrikeDamage[0], every = Rain.GetComponent<RainScript>().AttackFrequency;
        Tap("AirstrikeButton");
        Wait(every - 0.1f);
        Assert.Equal(health, big.health);
        Wait(0.2f);
        Assert.Equal(health - damage, big.health, 3);
        Wait(every - 0.2f);
        Assert.Equal(health - damage, big.health, 3);
        Wait(0.2f);
        Assert.Equal(health - 2 * damage, big.health, 3);
    }

    [Fact]
    public void ASecondAirstrikeWhileItRainsRenewsTheRain()
    {
        Run();
        Kill(5);
        Tap("AirstrikeButton");
        Wait(4);
        super.AirStrikeToContinue(); // the airstrike a continue brings: the widest and strongest
        Wait(4.5f); // past when the first rain would be gone
        Assert.True(Rain.activeSelf);
        EnemyAI big = Spawn(2, 7);
        Engine.Step();
        float health = big.health;
        Wait(1.1f);
        Assert.Equal(health - super.AirstrikeDamage[2], big.health, 3);
        Wait(3);
        Assert.False(Rain.activeSelf);
    }

    [Fact]
    public void AnAirstrikeWhileTheLastRainFadesOutRainsItsFullTime()
    {
        Run();
        Kill(5);
        Tap("AirstrikeButton");
        Wait(super.RainDuration + 0.5f); // the rain is over and fading out
        super.AirStrikeToContinue();
        Wait(2.5f); // past the end of the last rain's fade-out, between two hits
        Assert.True(Rain.activeSelf && super.raining);
        EnemyAI big = Spawn(2, 7);
        Engine.Step();
        float health = big.health;
        Wait(1.1f);
        Assert.Equal(health - super.AirstrikeDamage[2], big.health, 3);
    }
}
