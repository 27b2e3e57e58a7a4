/*
 * Plays the endless mode through the game's own controllers. A run starts from the main menu's
 * play button or from StartRun. Spawn takes enemies from the spawner's pool, and the tests press
 * the on-screen buttons by sending messages to UIButtonEvents. Time moves forward through Wait and
 * Engine.Step, and the tests read the HUD texts, the controllers' counters and the saved
 * PlayerData. One test plays a whole run, from the first kill to the saved results; the others
 * each check one rule, such as firing, penetration, spawn phases, object pools, damage bonuses or
 * the share panel's rating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Android;
using UnityEngine.UI;
using Xunit;

public class EndlessRunTests : GameTest
{
    static string Text(string name) => Find<Text>(name).text;

    /// <summary>Enemies of a type taken from the spawner's pool and spawned, started.</summary>
    static EnemyAI[] Spawn(int type, int count)
    {
        EnemySpawn spawn = EnemySpawn.Get();
        var enemies = new List<EnemyAI>();
        for (int i = 0; i < count; i++)
        {
            enemies.Add(spawn.EnemyPool[type][0].GetComponent<EnemyAI>());
            spawn.SpawnEnemy(type);
        }
        Engine.Step();
        return enemies.ToArray();
    }

    static void KillAll()
    {
        Engine.Step();
        // Kill is called again until dead is set, so an enemy that one call does not finish is
        // still killed.
        foreach (EnemyAI e in EnemySpawn.Get().GetComponentsInChildren<EnemyAI>())
        {
            while (!e.dead) e.Kill();
        }
    }

    [Fact]
    public void AnEndlessRunCountsTheKillItsExperienceAndBrainThenShowsAndSavesTheResults()
    {
        StartAt("MainMenu");
        Tap("ButtonPlay");
        Wait(0.5f);
        GameController gc = GameController.Get();
        PlayerBehaviour player = gc.Player;
        Assert.Contains("Ammo: 10", Show());
        Wait(3.5f);
        EnemyAI first = EnemySpawn.Get().GetComponentsInChildren<EnemyAI>().Single();
        // Each round lasts 0.4 seconds: the player turns toward the enemy if it faces away, then
        // presses and releases fire. The limit of 200 rounds stops the test when the enemy never
        // dies.
        for (int i = 0; i < 200 && !first.dead; i++)
        {
            string side = first.transform.position.x < player.transform.position.x ? "Left" : "Right";
            if (player.lookingLeft != (side == "Left"))
            {
                Send("UIButtonEvents", side + "ButtonPressed");
                Send("UIButtonEvents", side + "ButtonUnPressed");
            }
            Send("UIButtonEvents", "FireButtonPressed");
            Wait(0.2f);
            Send("UIButtonEvents", "FireButtonUnPressed");
            Wait(0.2f);
        }
        Assert.True(first.dead);
        Assert.Equal(gc.Zombieskilled.ToString(), Text("Kills"));
        Wait(1.2f); // its death animation ends and drops a brain behind it
        if (gc.BrainsPickedUp == 0) // unless it fell where the player stands, the player walks to it
        {
            // Takes the brain nearest to where the enemy died, in case other brain cases are also
            // active.
            float brain = Engine.SceneObjects().Where(o => o.activeInHierarchy && o.GetComponent<BrainCase>() != null)
                .Select(o => o.transform.position.x).OrderBy(x => Math.Abs(x - first.transform.position.x)).First();
            string way = brain > player.transform.position.x ? "Right" : "Left";
            Send("UIButtonEvents", way + "ButtonPressed");
            // The walk ends at the first pickup, or after at most 300 steps.
            for (int i = 0; i < 300 && gc.BrainsPickedUp == 0; i++) Engine.Step();
            Send("UIButtonEvents", way + "ButtonUnPressed");
        }
        int brains = gc.BrainsPickedUp;
        Assert.True(brains > 0);

        // No input is sent from here on, so the next enemies wear the player down. The wait lasts
        // at most 300 seconds of game time.
        for (int i = 0; i < 300 && player.health > 0; i++) Wait(1);
        Assert.Equal(0, Time.timeScale); // frozen on the continue offer
        // Declining the continue offer makes the player die and slows the death animation to the
        // controller's slow-motion scale.
        Tap("ButtonContinueCancel");
        Assert.True(player.dead);
        Assert.Equal(gc.OnDeathSlowmoScale, player.skeleton.state.TimeScale);
        Wait(3.2f);
        int kills = gc.Zombieskilled;
        long experience = gc.Experiencegained;
        string results = Show();
        Assert.Contains("ResultKills: " + kills, results);
        Assert.True(long.Parse(Text("ResultExperience")) < experience); // counting up from the saved experience
        Assert.Contains("BrainsCollected: " + brains, results);
        Assert.DoesNotContain("\nKills:", results); // the game UI is gone
        Wait(6);
        results = Show();
        Assert.Contains("ResultExperience: " + experience, results);
        Assert.Contains("ShareScoreTag: New Highscore!", results); // a second later, over the results
        // The leaderboard call's last word must be this run's kill count.
        Assert.Contains(JavaActivityHandler.Calls, c => c.StartsWith("sendScoreToLeaderboard") && c.EndsWith(" " + kills));

        Tap("ButtonContinue");
        Assert.Equal("MainMenu", Scene);
        Restart();
        StartServices();
        PlayerData saved = SaveData.Instance.Data;
        // The test expects 888888888 plus the brains picked up in this run, so it fails if the
        // save held a different number of brains before the run. Deaths of 1, and totalKills equal
        // to the run's kills, show that this was the save's first run.
        Assert.Equal((experience, 1, kills, kills, 888888888 + brains), (saved.experience, saved.deaths, saved.totalKills, saved.oneRunKillRecord, saved.brains));
    }

    [Theory]
    [InlineData(0, 1)] // no experience is level 1
    [InlineData(600, 2)] // at level 2's cap it stays
    [InlineData(601, 3)] // above it, one level up
    public void TheSavedExperienceGivesTheLevel(long experience, int level)
    {
        // The callback sets the experience before the run starts, so ActualLevel comes from it:
        // 600 stays at level 2 and 601 reaches 3.
        Assert.Equal(level, StartRun(d => d.experience = experience).ActualLevel);
    }

    [Fact]
    public void AWeaponFiresAtItsRateOneRoundAShotAndEmptyIsDroppedForTheSpray()
    {
        PlayerBehaviour player = StartRun().Player;
        Weapon pistol = WeaponController.Get().GetWeapon(WeaponTypes.Pistol).GetComponent<Weapon>();
        player.SetWeapon(pistol);
        Wait(1);
        Assert.True(pistol.Fire(false));
        Assert.False(pistol.Fire(false)); // within its rate of fire
        // A shot uses exactly one round, and the HUD shows the count left.
        Assert.Equal((pistol.WeaponStats.ammo - 1).ToString(), Text("Ammo"));
        // The extra 0.05 seconds past the rate of fire makes sure the next shot is allowed.
        Wait(pistol.WeaponStats.rateOfFire + 0.05f);
        pistol.SetAmmo(1);
        Assert.True(pistol.Fire(false));
        // Firing the last round stops the player from shooting until the empty weapon has been
        // swapped.
        Assert.False(player.CanShoot);
        Wait(pistol.WeaponStats.rateOfFire + 0.05f);
        Assert.False(pistol.Fire(false)); // no round left
        Wait(1.5f); // the drop animation hands over the spray
        Weapon spray = player.Weapon;
        Assert.Equal(WeaponTypes.Spray, spray.WeaponType);
        Assert.True(player.CanShoot);
        // A spray shot leaves the spray's ammo unchanged.
        float rounds = spray.ammo;
        Wait(1);
        Assert.True(spray.Fire(false));
        Assert.Equal(rounds, spray.ammo);
    }

    [Fact]
    public void ARaycastShotDamagesTheEnemiesInFrontUpToItsPenetration()
    {
        PlayerBehaviour player = StartRun().Player;
        Weapon shotgun = WeaponController.Get().GetWeapon(WeaponTypes.Shotgun).GetComponent<Weapon>();
        player.SetWeapon(shotgun);
        // One more enemy than the shotgun's penetration, so the last one is past its reach.
        EnemyAI[] enemies = Spawn(0, shotgun.WeaponStats.maxPenetration + 1);
        Wait(1);
        // The enemies stand in a line at x = -1.5, -2.5, -3.5 and -4.5, nearest first.
        for (int i = 0; i < enemies.Length; i++) enemies[i].transform.position = new Vector3(-1.5f - i, enemies[i].transform.position.y, 0); // the player looks left
        float[] before = enemies.Select(e => e.health).ToArray();
        Assert.True(shotgun.Fire(false));
        // The expected pattern has exactly three hits, so the test passes only while the shotgun's
        // maxPenetration is 3.
        Assert.Equal(new[] { true, true, true, false }, enemies.Select((e, i) => e.health < before[i]));
    }

    [Fact]
    public void PhasesGoNormalHordeBossQuietEachWaitingForAClearField()
    {
        // Phase times are cut to a second or so, and both spawn delays to 0.4 seconds, so all four
        // phases fit in about twenty seconds of game time.
        StartRun(setup: gc =>
        {
            EnemySpawn s = EnemySpawn.Get();
            s.normalTimeDuration = 1.5f;
            s.hordeTimeDuration = s.bossFightTimeDuration = s.quietTime = 1;
            s.SpawnDelay = s.SpawnDelayInHorde = 0.4f;
        });
        EnemySpawn spawn = EnemySpawn.Get();
        Wait(2);
        // After 2 seconds the 1.5-second normal phase is over and the horde has begun.
        Assert.True(spawn.inHorde);
        Assert.Equal("Huge wave incoming!", Text("HugeWaveText"));
        Wait(2);
        Assert.False(spawn.Spawning); // the horde's time is over, but its enemies live
        Assert.DoesNotContain(spawn.GetComponentsInChildren<EnemyAI>(), e => e.EnemyType == EnemyTypes.Ultra);
        KillAll();
        Wait(4.5f); // their bodies fade and go back to the pool
        // Once the horde is cleared, the boss phase spawns a single enemy, and it is an Ultra.
        EnemyAI boss = spawn.GetComponentsInChildren<EnemyAI>().Single();
        Assert.Equal(EnemyTypes.Ultra, boss.EnemyType);
        Assert.True(Find("BossHealthSlider").activeInHierarchy);
        Wait(2);
        // The boss phase lasts 1 second, but it does not end while the boss is alive.
        Assert.Equal("Huge wave incoming!", Text("HugeWaveText")); // the boss fight waits for the boss
        KillAll();
        Wait(4.5f);
        Assert.Equal("Wave cleared!", Text("HugeWaveText"));
        // For example, 0.4 × 0.9 = 0.36, checked to three decimals.
        Assert.Equal(0.36f, spawn.SpawnDelay, 3); // the next round spawns 10% faster
        // After the 1-second quiet phase, spawning resumes at the normal delay.
        Wait(2);
        Assert.True(spawn.Spawning);
        Assert.False(spawn.inHorde); // at the normal delay and chances again
    }

    [Fact]
    public void AZombieThatDropsItsBrainHidesOnlyItsOwn()
    {
        StartRun();
        EnemyAI dying = Spawn(0, 1)[0];
        dying.Kill();
        Wait(1.3f); // its death animation ends and drops the brain
        // The brain bone of the dying enemy is scaled to zero once its brain drops.
        Assert.Equal(0, dying.skeleton.skeleton.FindBone("cerebro").scaleX);
        // The next enemy spawned must still show its brain at full scale, so hiding one enemy's
        // brain must not reach the others.
        EnemyAI next = Spawn(0, 1)[0];
        Assert.Equal((1f, 1f), (next.skeleton.skeleton.FindBone("cerebro").scaleX, next.skeleton.skeleton.FindBone("cerebro").scaleY));
    }

    [Fact]
    public void ABloodSplatReusedWithinASecondOfItsLastUsePlaysToItsEnd()
    {
        StartRun();
        EnemyAI enemy = Spawn(0, 1)[0];
        UsableAnimation[] splats = GameController.Get().BloodRenderer.GetComponentsInChildren<UsableAnimation>();
        // One hit for each splat in the pool, so every splat has been used once.
        foreach (UsableAnimation splat in splats) enemy.TakeDamage(enemy.transform.position, 1, WeaponTypes.Pistol); // a splat a hit
        Wait(0.95f); // each played out and went back
        enemy.TakeDamage(enemy.transform.position, 1, WeaponTypes.Pistol); // the first splat again
        Wait(0.1f); // a second after its first use, within its 0.15 s play
        // At least one splat must still be playing when the reused one is checked.
        Assert.Contains(splats, s => s.playing);
    }

    [Fact]
    public void CasingsOutnumberingTheirPoolDoubleItEachTime()
    {
        PlayerBehaviour player = StartRun().Player;
        player.SetWeapon(WeaponController.Get().GetWeapon(WeaponTypes.Uzi).GetComponent<Weapon>());
        // Raising the player by 50 units keeps the casings falling, so none come back to the pool
        // during the test.
        player.transform.position += new Vector3(0, 50, 0); // its casings fall long before they fade and come back
        Transform pool = CasingPool.Get().transform;
        // Records the pool's size at the start and again each time it changes.
        var sizes = new List<int> { pool.childCount };
        Wait(1);
        Send("UIButtonEvents", "FireButtonPressed");
        for (int i = 0; i < 180; i++) // 3 s: some 25 shots
        {
            Engine.Step();
            if (pool.childCount != sizes.Last()) sizes.Add(pool.childCount);
        }
        Send("UIButtonEvents", "FireButtonUnPressed");
        // The pool of 10 runs out and doubles to 20, then runs out again and doubles to 40; about
        // 25 shots never empty 40, so it grows no further.
        Assert.Equal(new[] { 10, 20, 40 }, sizes);
    }

    [Fact]
    public void EnemiesTakeTheCharacterAttackBonusFromWeaponsAndTheUltraKeepsHalfItsHealthAgainstAcidRain()
    {
        StartRun();
        // For example, an attack stat of 2 gives a bonus of 1.2, so a pistol hit of 10 takes 12
        // health.
        float bonus = 1 + CharacterController.Instance.GetStatsOfSelectedCharacter().attack / 10f;
        EnemyAI basic = Spawn(0, 1)[0], ultra = Spawn(3, 1)[0];
        float health = basic.health;
        basic.TakeDamage(Vector2.zero, 10, WeaponTypes.Pistol);
        Assert.Equal(health - 10 * bonus, basic.health, 3);
        // ZombieAttack gets no bonus, so it takes off exactly 10.
        basic.TakeDamage(Vector2.zero, 10, WeaponTypes.ZombieAttack); // not a weapon
        Assert.Equal(health - 10 * bonus - 10, basic.health, 3);
        float full = ultra.health;
        // A hit equal to the Ultra's full health leaves it at half, and the next acid rain hit
        // takes nothing more.
        ultra.TakeDamage(Vector2.zero, full, WeaponTypes.AcidRain);
        Assert.Equal(full / 2, ultra.health, 3);
        ultra.TakeDamage(Vector2.zero, 10, WeaponTypes.AcidRain);
        Assert.Equal(full / 2, ultra.health, 3);
    }

    [Fact]
    public void ThePlayerTakesLessDamageByItsResistanceAndHealsAPercentageOfItsStartingHealth()
    {
        // The setup starts the player at 200 health with a maximum of 250, so healing and capping
        // can be told apart.
        GameController gc = StartRun(setup: g => { g.Player.health = 200; g.Player.MaxHealth = 250; });
        PlayerBehaviour player = gc.Player;
        // For example, a resistance stat of 3 cuts damage by 30%, so a hit of 50 takes 35 and
        // leaves 165.
        float resistance = CharacterController.Instance.GetStatsOfSelectedCharacter().resistance / 10f;
        player.TakeDamage(Vector2.zero, 50, WeaponTypes.ZombieAttack);
        Assert.Equal(200 - 50 * (1 - resistance), player.health, 3);
        // The health bar fills by health over the maximum, 250 here, not the starting 200.
        Assert.Equal(player.health / 250, gc.healthBar.fillAmount, 3);
        float damaged = player.health;
        player.Heal(10); // 10% of the starting 200
        Assert.Equal(damaged + 20, player.health, 3);
        // Healing 50% would add 100, which the maximum caps at 250.
        player.Heal(50);
        Assert.Equal(250, player.health); // no more than the maximum
    }

    [Theory]
    [InlineData(11, "New Highscore!", true)] // above the record
    [InlineData(9, "Good Score!", true)] // within 90% of it
    [InlineData(8, "My Score!", false)]
    public void TheSharePanelRatesTheRunAgainstTheRecord(int kills, string rating, bool shown)
    {
        // The record is set to 10, so 11 beats it, 9 is within 90% of it and 8 falls short.
        GameController gc = StartRun(d => d.oneRunKillRecord = 10);
        gc.Zombieskilled = kills;
        UIController.Get().SharePanel.EvaluateAndShow();
        // The 1.1-second wait lets the panel show or stay hidden before its texts and visibility
        // are read.
        Wait(1.1f);
        Assert.Equal((rating, kills.ToString(), "10", shown), (Text("ShareScoreTag"), Text("ShareKills"), Text("ShareBest"), UIController.Get().SharePanel.IsVisible));
    }
}
