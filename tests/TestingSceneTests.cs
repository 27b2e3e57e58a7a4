using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TestingSceneTests : GameTest
{
    static EnemyAI[] Walking() => EnemySpawn.Get().GetComponentsInChildren<EnemyAI>().Where(e => e.gameObject.activeSelf).ToArray();

    /// <summary>The debug panel opened and its panels shown.</summary>
    void OpenPanels()
    {
        Tap("ButtonDebug");
        Tap("ButtonPanels");
    }

    [Fact]
    public void FromTheMainMenuATestEnemyWalksInAndAWeaponSetByNameArmsThePlayer()
    {
        StartAt("MainMenu");
        Tap("ButtonTestingScene");
        Wait(0.5f);
        Assert.Equal("TestingScene", Scene);
        Assert.DoesNotContain("[ButtonPanels]", Show()); // the debug panel starts hidden
        OpenPanels();
        Tap("ButtonWeapons");
        Tap("WeaponShotgun");
        PlayerBehaviour player = GameController.Get().Player;
        Assert.Equal(WeaponTypes.Shotgun, player.Weapon.WeaponType);
        Assert.Contains("Ammo: 8", Show());

        Tap("ButtonSpawnEnemy");
        EnemyAI enemy = Walking().Single();
        Assert.Equal(Find("TestSpawnLocation").transform.position.x, enemy.transform.position.x);
        Wait(1);
        Assert.True(enemy.transform.position.x > Find("TestSpawnLocation").transform.position.x + 0.5f); // towards the player
    }

    [Fact]
    public void GodModeGivesEndlessAmmoAndHealth()
    {
        StartAt("TestingScene");
        OpenPanels();
        Tap("ButtonGodMode");
        PlayerBehaviour player = GameController.Get().Player;
        float ammo = player.Weapon.ammo;
        Assert.Contains("Ammo: " + ammo, Show());
        for (int i = 0; i < 12; i++) // more shots than the water gun holds
        {
            Send("UIButtonEvents", "FireButtonPressed");
            Send("UIButtonEvents", "FireButtonUnPressed");
            Wait(player.Weapon.WeaponStats.rateOfFire);
        }
        Assert.Equal(ammo, player.Weapon.ammo);
        player.TakeDamage(Vector2.zero, 10 * player.MaxHealth, WeaponTypes.ZombieAttack);
        Wait(0.1f);
        Assert.False(player.dead);
        Assert.Equal(1, Time.timeScale); // no continue offer
    }

    [Fact]
    public void AutoSpawnSpawnsEverySecondUntilItsCheckBoxIsClearedAgain()
    {
        StartAt("TestingScene");
        Tap("ButtonAutoSpawn");
        Assert.Contains("AutoSpawnCheck: ✓", Show());
        var times = new List<float>();
        for (int walking = 0; Time.time < 7.5f; Engine.Step())
        {
            if (Walking().Length > walking) times.Add(Time.time);
            walking = Walking().Length;
        }
        Assert.Equal(new[] { 1f, 2, 3, 4, 5, 6, 7 }, times.Select(t => MathF.Round(t))); // the sixth one past the pool's five grows it

        Tap("ButtonAutoSpawn");
        Assert.DoesNotContain("AutoSpawnCheck", Show());
        int spawned = Walking().Length;
        Wait(9);
        Assert.Equal(spawned, Walking().Length);
    }

    [Fact]
    public void TheBotShootsItsTargetFromWhereItStandsAndTakesTheListedEnemyNearestToIt()
    {
        StartAt("TestingScene");
        OpenPanels();
        Tap("ButtonWeapons");
        Tap("WeaponSniper");
        Tap("ButtonBotOn"); // the bot lists the spawner's free enemies and targets the first of them to come into play: the next test enemy
        Tap("ButtonSpawnEnemy");
        EnemyAI enemy = Walking().Single();
        PlayerBehaviour player = GameController.Get().Player;
        for (int i = 0; i < 40 && !enemy.dead; i++) Wait(0.25f); // a basic zombie may first come back as a special one
        Assert.True(enemy.dead);
        Assert.Equal(0, player.transform.position.x); // within range it fires, facing the enemy, and does not walk

        for (int i = 0; i < 20 && enemy.gameObject.activeSelf; i++) Wait(0.25f); // back in the spawner's pool
        MrBoterino bot = Find<MrBoterino>("MrBoterino");
        List<GameObject> free = EnemySpawn.Get().EnemyPool[0];
        GameObject[] spawned = { free[0], free[1], free[2] };
        foreach (GameObject e in spawned) EnemySpawn.Get().SpawnEnemy(0);
        spawned[0].transform.position = new Vector3(10, 0, 0);
        spawned[1].transform.position = new Vector3(3, 0, 0);
        spawned[2].transform.position = new Vector3(-1, 50, 0); // height does not count; the free ones wait at -1 too, out of play
        Assert.Same(spawned[2], bot.SerchTheNearestFromPlayer());
        Assert.Same(spawned[1], bot.SerchTheNearestFromPlayer()); // the one taken left the list
    }

    [Fact]
    public void OnceItsTargetIsBackInThePoolTheBotTurnsToTheNextEnemyOnItsRightAndShootsIt()
    {
        StartAt("TestingScene");
        EnemySpawn.Get().SpawnDelay = 1000; // only the test enemies walk in
        OpenPanels();
        Tap("ButtonWeapons");
        Tap("WeaponSniper");
        Tap("ButtonGodMode"); // the sniper's ammo lasts
        Tap("ButtonBotOn");
        Tap("ButtonSpawnEnemy");
        EnemyAI first = Walking().Single();
        for (int i = 0; i < 60 && first.gameObject.activeSelf; i++) Wait(0.25f); // shot, then back in the spawner's pool
        Assert.False(first.gameObject.activeSelf);

        Find("TestSpawnLocation").transform.position = new Vector3(8, 0, 0);
        Tap("ButtonSpawnEnemy");
        EnemyAI next = Walking().Single();
        for (int i = 0; i < 40 && !next.dead; i++) Wait(0.25f);
        Assert.True(next.dead);
    }
}
