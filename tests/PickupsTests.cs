using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PickupsTests : GameTest
{
    static T[] Lying<T>() where T : Pickup =>
        Engine.SceneObjects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(p => p != null).ToArray();

    /// <summary>The pool drops a crate (as its clock would) and the test waits until it lies on the floor.</summary>
    T Drop<T>(string spawn) where T : Pickup
    {
        T[] before = Lying<T>();
        Send("PoolOfPickups", spawn);
        T crate = Lying<T>().Except(before).Single();
        for (int i = 0; i < 200 && !crate.PickupEnabled; i++) Engine.Step();
        Assert.True(crate.PickupEnabled);
        return crate;
    }

    /// <summary>Holds the move button until the condition holds, then releases it.</summary>
    void Walk(string side, Func<bool> until)
    {
        Send("UIButtonEvents", side + "ButtonPressed");
        for (int i = 0; i < 600 && !until(); i++) Engine.Step();
        Send("UIButtonEvents", side + "ButtonUnPressed");
        Assert.True(until());
    }

    [Fact]
    public void AWeaponCrateDroppedInARunLandsLightsThePickupButtonUnderThePlayerAndArmsThePlayerWithItsWeapon()
    {
        StartAt("MainMenu");
        Tap("ButtonPlay");
        Engine.Step();
        GameController gc = GameController.Get();
        PlayerBehaviour player = gc.Player;
        Image button = Find<Image>("PickButton");
        Wait(12.8f);
        Assert.Empty(Lying<WeaponCase>());
        Wait(1.6f); // dropped 3 + 10 s into the run, it falls to the floor
        WeaponCase crate = Lying<WeaponCase>().Single();
        Assert.True(crate.PickupEnabled);
        string to = crate.transform.position.x < player.transform.position.x ? "Left" : "Right", back = to == "Left" ? "Right" : "Left";
        Walk(to, () => button.color.a == 1);
        Walk(back, () => button.color.a == 0); // off the crate the button dims
        Walk(to, () => button.color.a == 1);

        Tap("PickButton");
        Assert.Same(crate.WeaponInside, player.Weapon);
        Assert.Contains("Ammo: " + player.Weapon.WeaponStats.ammo, Show());
        Assert.False(crate.gameObject.activeSelf);
        Assert.Equal(0, button.color.a);
        gc.SavePlayerData();
        Assert.Equal(1, SaveData.Instance.Data.boxPickups);
    }

    [Fact]
    public void AHealthCrateHealsItsAmountAsAPercentageOfTheStartingHealthButIsLeftAtFullHealth()
    {
        PlayerBehaviour player = StartRun(setup: gc => { gc.Player.health = 200; gc.Player.MaxHealth = 250; }).Player;
        float floor = player.transform.position.y;
        HealthCase StandOnANewCrate(float health)
        {
            player.transform.position = new Vector3(0, floor + 10, 0); // out of the way while it drops
            HealthCase crate = Drop<HealthCase>("SpawnHealth");
            player.health = health;
            player.transform.position = new Vector3(crate.transform.position.x, floor, 0);
            Wait(0.1f);
            return crate;
        }
        Assert.False(StandOnANewCrate(150).gameObject.activeSelf);
        Assert.Equal(190, player.health); // 20% of the starting 200
        Assert.True(StandOnANewCrate(250).gameObject.activeSelf);
        Assert.Equal(250, player.health);
    }

    [Fact]
    public void ACrateLeftLyingFadesAfter12SecondsAndIsBackInItsPoolAfter13AndAHalf()
    {
        StartRun(setup: gc => PoolOfPickups.Get().timeToStartSpawnWeapons = 60); // its clock drops none meanwhile
        WeaponCase crate = Drop<WeaponCase>("SpawnWeapon");
        SpriteRenderer sprite = crate.GetComponent<SpriteRenderer>();
        Wait(12.75f);
        Assert.True(crate.gameObject.activeSelf);
        Assert.InRange(sprite.material.color.a, 0.4f, 0.6f);
        Wait(0.85f);
        Assert.False(crate.gameObject.activeSelf);
        Assert.Equal(1, sprite.material.color.a);
        Send("PoolOfPickups", "SpawnWeapon");
        Send("PoolOfPickups", "SpawnWeapon");
        Assert.Contains(crate, Lying<WeaponCase>()); // back in the weapon pool, it drops again
    }

    [Fact]
    public void EveryUnlockedWeaponButTheSpecialAndWaterGunHasACrateAndCratesFallApartBetweenTheLimits()
    {
        StartRun(d => d.unLockedWeapons = Enumerable.Repeat(true, 12).ToArray());
        for (int i = 0; i < 10; i++) Send("PoolOfPickups", "SpawnWeapon");
        Send("PoolOfPickups", "SpawnHealth");
        Send("PoolOfPickups", "SpawnHealth");
        Pickup[] crates = Lying<Pickup>();
        Assert.Equal(12, crates.Length);
        Assert.Equal(new[] { WeaponTypes.Shotgun, WeaponTypes.Pistol, WeaponTypes.Pistol, WeaponTypes.DoublePistol, WeaponTypes.Uzi, WeaponTypes.Desintegrator,
            WeaponTypes.Rifle, WeaponTypes.Sniper, WeaponTypes.RocketLauncher, WeaponTypes.Grenade }, // a spray unlock gives a pistol crate
            crates.OfType<WeaponCase>().Select(c => c.WeaponInside.WeaponType).OrderBy(t => t));
        float[] xs = crates.Select(c => c.transform.position.x).ToArray();
        Assert.All(xs, x => Assert.InRange(x, -13, 13)); // a crate's width inside each limit
        Assert.All(xs.SelectMany((a, i) => xs.Skip(i + 1), (a, b) => Math.Abs(a - b)), d => Assert.True(d >= 0.5f)); // not within half a width of another
    }

    [Fact]
    public void ABrainAddsOneToTheRunsAndTheSavedBrainsAndADiamondItsAmountToTheSavedDiamonds()
    {
        GameController gc = StartRun();
        PlayerData save = SaveData.Instance.Data;
        int brains = save.brains, diamonds = save.diamonds;
        Vector3 at = gc.Player.transform.position;
        PoolOfPickups.Get().SpawnBrain(at, 0.2f, 3);
        Wait(0.1f);
        Assert.Equal((1, brains + 1), (gc.BrainsPickedUp, save.brains));
        PoolOfPickups.Get().SpawnDiamond(at, 0.5f, 5);
        Wait(0.1f);
        PoolOfPickups.Get().SpawnDiamond(at, 0.5f, 5); // the pool's one diamond, taken back, drops again
        Wait(0.1f);
        Assert.Equal(diamonds + 10, save.diamonds);
        Assert.Empty(Lying<Pickup>());
    }

    [Fact]
    public void ABrainBackInItsPoolIsNotTakenBackAgainByTheTimerOfItsLastUse()
    {
        GameController gc = StartRun(setup: g =>
        {
            PoolOfPickups.Get().sizeOfBrainPool = 1;
            EnemySpawn.Get().normalTimeDuration = 100; // no zombie comes meanwhile
            EnemySpawn.Get().SpawnDelay = 100;
        });
        Vector3 at = gc.Player.transform.position + new Vector3(5, 0, 0); // away from the player
        PoolOfPickups.Get().SpawnBrain(at, 0.2f, 1);
        Wait(20);
        Assert.Empty(Lying<BrainCase>()); // it landed, lay its 12 s, faded and went back
        Wait(45); // past the 60 s it was given
        PoolOfPickups.Get().SpawnBrain(at, 0.2f, 1);
        PoolOfPickups.Get().SpawnBrain(at - new Vector3(10, 0, 0), 0.2f, 1);
        Assert.Equal(2, Lying<BrainCase>().Length); // the pool's one, and a new one for the other
    }

    [Fact]
    public void ACrateTakenLetsGoOfItsCountdownSoAPowerLaterStopsNoOtherCratesCountdown()
    {
        PlayerBehaviour player = StartRun(d => d.skin = 5, g =>
        {
            PoolOfPickups.Get().timeToStartSpawnWeapons = 60; // its clock drops none meanwhile
            EnemySpawn.Get().normalTimeDuration = 100; // no zombie comes meanwhile
            EnemySpawn.Get().SpawnDelay = 100;
        }).Player;
        Vector3 at = player.transform.position;
        WeaponCase taken = Drop<WeaponCase>("SpawnWeapon");
        player.transform.position = new Vector3(taken.transform.position.x, at.y, 0);
        Wait(0.1f);
        Tap("PickButton");
        Assert.False(taken.gameObject.activeSelf);
        player.transform.position = at + new Vector3(0, 10, 0); // out of the way while the next drops
        HealthCase lying = Drop<HealthCase>("SpawnHealth"); // its countdown reuses the one let go
        Tap("SpecialAttackButton"); // the taken crate, still listening, cancels its countdown
        Wait(14);
        Assert.False(lying.gameObject.activeSelf); // faded and back in its pool on time
    }
}
