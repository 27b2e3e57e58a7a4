/*
 * Checks each character's special power in GameScene. Power loads a run with the chosen skin and
 * taps the special-attack button. Enemy places a pooled enemy at a chosen x, and Until steps
 * frames until a condition holds. The assertions then follow the power frame by frame through
 * health, targets, skins and button states.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PowersTests : GameTest
{
    /// <summary>A run with the character saved, two seconds in (enemies stop at the player once their attack is due), its power started from the special-attack button.</summary>
    PlayerBehaviour Power(int skin, Action before = null)
    {
        // StartServices followed by LoadLevel, instead of StartAt, so the skin written in between
        // is the one the run loads.
        StartServices();
        SaveData.Instance.Data.skin = skin;
        Application.LoadLevel("GameScene");
        Engine.Step();
        Wait(2);
        // before runs after the two-second wait and just ahead of the tap, so a test can record
        // values or switch on objects that the power is expected to change.
        before?.Invoke();
        Tap("SpecialAttackButton");
        return GameController.Get().Player;
    }

    /// <summary>An enemy of the type from the spawner's pool, started, then put at x, standing or walking to the player (a fast one: no second life).</summary>
    static EnemyAI Enemy(float x, int type = 1, float health = 0, bool stand = true)
    {
        EnemySpawn spawn = EnemySpawn.Get();
        // The first pooled object of the type is taken before SpawnEnemy, on the premise that the
        // spawn activates that same one; it is moved only after a step, so its new x replaces
        // where the spawn put it.
        EnemyAI e = spawn.EnemyPool[type][0].GetComponent<EnemyAI>();
        spawn.SpawnEnemy(type);
        Engine.Step();
        e.transform.position = new Vector3(x, e.transform.position.y, 0);
        // Setting currentSpeed to zero holds the enemy in place, and a health of 0 leaves the
        // enemy's own health as it is.
        if (stand) Kit.Set(e, "currentSpeed", 0f);
        if (health > 0) e.health = health;
        return e;
    }

    static void Until(Func<bool> done, float seconds)
    {
        // Each step adds Engine.FrameTime and stops at the first frame where done holds or once
        // seconds have passed; running out of time is not an error here, so callers assert
        // afterwards.
        for (float t = 0; t < seconds && !done(); t += Engine.FrameTime) Engine.Step();
    }

    [Fact]
    public void TheZombiesPowerBringsFourMinionsThatKillAnEnemyTheyTouchAndAreGoneAfterItsDuration()
    {
        PlayerBehaviour player = Power(1);
        player.health = 10000; // standing idle through the power
        float x = player.transform.position.x;
        // Minions are the active scene objects with a MobAi; the four must start within one unit
        // of the player, scaled 0.25 to 0.35, each with a different speed.
        MobAi[] minions = Engine.SceneObjects().Select(o => o.GetComponent<MobAi>()).Where(m => m != null && m.gameObject.activeSelf).ToArray();
        Assert.Equal(4, minions.Length);
        Assert.False(Find("SpecialAttackButton").activeSelf);
        Assert.All(minions, m => Assert.InRange(m.transform.position.x, x - 1, x + 1));
        Assert.All(minions, m => Assert.InRange(m.transform.localScale.x, 0.25f, 0.35f));
        Assert.Equal(4, minions.Select(m => m.speed).Distinct().Count());
        Assert.Equal(2, minions.Count(m => m.lookingLeft)); // two walk each way

        EnemyAI enemy = Enemy(x + 3);
        float health = enemy.health;
        Until(() => enemy.health < health, 5);
        // The striker is the minion nearest the enemy once the first hit lands, and one more frame
        // must leave its x unchanged.
        MobAi striker = minions.OrderBy(m => Math.Abs(m.transform.position.x - enemy.transform.position.x)).First();
        float at = striker.transform.position.x;
        Engine.Step();
        Assert.Equal(at, striker.transform.position.x); // it stands while it strikes
        Until(() => enemy.dead, 5);
        Assert.True(enemy.dead);
        Assert.Equal(1, GameController.Get().Zombieskilled);
        Wait(30 + 2); // the power's duration, then their death
        Assert.DoesNotContain(minions, m => m.gameObject.activeSelf);
        Assert.True(Find("ButtonFire").activeSelf);
    }

    [Fact]
    public void TheSandstormLaunchesNeitherBigNorUltraEnemiesAndALaunchedOneTakesTheFallDamageOnLanding()
    {
        PlayerBehaviour player = Power(2);
        // fast gets 1000 health so the fall damage can be read off exactly. Each enemy is then
        // moved to 1.5 units on its own side, 8 to 1.5 and -8 to -1.5, inside the storm.
        EnemyAI fast = Enemy(8, 1, 1000), big = Enemy(8, 2), ultra = Enemy(-8, 3);
        foreach (EnemyAI e in new[] { fast, big, ultra }) e.transform.position = new Vector3(Math.Sign(e.transform.position.x) * 1.5f, e.transform.position.y, 0);
        // Within 0.2 s the fast one gains upward velocity and is KnockedUp, while big and ultra
        // stay down.
        Until(() => fast.GetComponent<Rigidbody2D>().velocity.y > 0, 0.2f);
        Assert.True(fast.KnockedUp);
        Assert.False(big.KnockedUp || ultra.KnockedUp);
        Until(() => fast.health < 1000, 3); // it lands (and, still in the storm, flies again)
        // The first health drop comes from one landing, so the health left is 1000 minus
        // sandStormFallingDamage.
        Assert.Equal(1000 - SuperAttacksController.Get().sandStormFallingDamage, fast.health);
        player.transform.position += Vector3.right;
        Engine.Step();
        Assert.Equal(player.transform.position.x, Find("SandStorm").transform.position.x); // it follows the player
    }

    [Fact]
    public void TheBatsTakeEnemiesBetweenTheLimitsOneAtATimeFlyToThemAndComeBack()
    {
        PlayerBehaviour player = Power(3);
        Assert.Equal(("Drácula especial", true, false), (player.skeleton.skeleton.skin.name, player.transformed, Find("ButtonFire").activeSelf));
        DraculaSpecialProjectile[] bats = SuperAttacksController.Get().VampireHelper.Select(b => b.GetComponent<DraculaSpecialProjectile>()).ToArray();
        // The walker starts at 15 and walks in, while near, far and beyond stand at 12, 13 and
        // 14.6, out of reach until the player moves.
        EnemyAI walker = Enemy(15, stand: false), near = Enemy(12), far = Enemy(13), beyond = Enemy(14.6f); // the last past PlayerLimitRight
        Until(() => bats.Any(b => b.enemyTarget != null), 4); // the walker comes into the bats' area around the player
        Assert.Equal(walker, bats.Single(b => b.enemyTarget != null).enemyTarget);
        // Moving the player to 10 brings near and far into the area: one is taken on the first
        // frame and the other on the next step.
        player.transform.position = new Vector3(10, player.transform.position.y, 0); // the area follows
        var pair = new HashSet<EnemyAI> { near, far };
        Until(() => bats.Any(b => pair.Contains(b.enemyTarget)), 1);
        Assert.Single(bats, b => pair.Contains(b.enemyTarget)); // one a frame
        Engine.Step();
        Assert.True(pair.SetEquals(bats.Select(b => b.enemyTarget).Where(pair.Contains)));
        DraculaSpecialProjectile bat = bats.First(b => b.enemyTarget == near);
        // The bat's distance to near is measured before and after 0.2 s and must shrink, so the
        // bat is flying toward it.
        float distance = (bat.transform.position - near.transform.position).magnitude;
        Wait(0.2f);
        Assert.True((bat.transform.position - near.transform.position).magnitude < distance);
        Wait(1);
        Assert.DoesNotContain(bats, b => b.enemyTarget == beyond);
        // Once near is dead, its bat must go back to orbit and then sit rotatingRadius from the
        // player, to three decimal places.
        near.Kill();
        Until(() => bat.orbitPlayer, 3);
        Engine.Step();
        Assert.Equal(bat.rotatingRadius, (bat.transform.position - player.transform.position).magnitude, 3); // circling the player again
    }

    [Fact]
    public void BatsThatTakeAnEnemyComingInAmongThemFlyBackOnceItIsDead()
    {
        PlayerBehaviour player = Power(3);
        DraculaSpecialProjectile[] bats = SuperAttacksController.Get().VampireHelper.Select(b => b.GetComponent<DraculaSpecialProjectile>()).ToArray();
        // An enemy at the player's own x is among the waiting bats, so one step sets every bat
        // attacking; after its death all of them go back to orbit.
        EnemyAI enemy = Enemy(player.transform.position.x); // where the player stands, among the waiting bats
        Engine.Step();
        Assert.All(bats, b => Assert.True(b.attacking));
        enemy.Kill();
        Until(() => bats.All(b => b.orbitPlayer), 3);
        Assert.All(bats, b => Assert.True(b.orbitPlayer));
    }

    [Fact]
    public void TheVampireBitesAnEnemyItTouchesOnceEveryTwoSeconds()
    {
        PlayerBehaviour player = Power(3);
        player.health = 10000;
        EnemyAI enemy = Enemy(player.transform.position.x - 0.8f, 1, 1000); // on the side the player faces
        Until(() => enemy.health < 1000, 1);
        // Each bite takes 40: 1000 goes to 960, the health holds through the next 1.9 s, and 0.15
        // s later, 2.05 s after the first bite, it is 920.
        Assert.Equal(960, enemy.health);
        Wait(1.9f);
        Assert.Equal(960, enemy.health);
        Wait(0.15f);
        Assert.Equal(920, enemy.health);
    }

    [Fact]
    public void TheWerewolfRunsTwiceAsFastAndHitsEveryAttackSpeedSecondsThenAllIsRestored()
    {
        float speed = 0, timeScale = 0;
        // The werewolf's normal speed and animation time scale are recorded before the tap. During
        // the power they must be doubled and 1.6, and after WolveTransformationDuration they must
        // be back to these values.
        PlayerBehaviour player = Power(4, () => { speed = GameController.Get().Player.Speed; timeScale = GameController.Get().Player.skeleton.state.TimeScale; });
        SuperAttacksController super = SuperAttacksController.Get();
        Assert.Equal((speed * 2, 1.6f, 4f, true), (player.Speed, player.skeleton.state.TimeScale, super.Moon.transform.localScale.x, super.OclusionPanel.activeSelf));
        EnemyAI enemy = Enemy(player.transform.position.x - 0.8f, 1, 1000); // on the side the player faces
        Until(() => enemy.health < 1000, 1);
        // Each hit takes 50: 1000 goes to 950, is unchanged 0.1 s before attackSpeed seconds pass,
        // and is 900 just after.
        Assert.Equal(950, enemy.health);
        Wait(super.attackSpeed - 0.1f);
        Assert.Equal(950, enemy.health);
        Wait(0.15f);
        Assert.Equal(900, enemy.health);
        Wait(super.WolveTransformationDuration);
        Assert.Equal((speed, timeScale, 1f, false, true), (player.Speed, player.skeleton.state.TimeScale, super.Moon.transform.localScale.x, super.OclusionPanel.activeSelf, Find("ButtonFire").activeSelf));
        Assert.Equal(("Hombre lobo", WeaponTypes.Spray, true), (player.skeleton.skeleton.skin.name, player.Weapon.WeaponType, PoolOfPickups.Get().SpawnWeaponPickups));
    }

    [Fact]
    public void TheSkeletonIgnoresHitsKillsOnContactWithTheScytheAndItsCratesFade()
    {
        WeaponCase crate = null;
        PlayerBehaviour player = Power(5, () =>
        {
            // The crate is the first WeaponCase under the pickup pool, found with inactive ones
            // included and switched on before the tap, so the power can be seen to disable its
            // pickup and fade it.
            crate = PoolOfPickups.Get().gameObject.GetComponentsInChildren<WeaponCase>(true)[0];
            crate.gameObject.SetActive(true);
        });
        Assert.Equal(("Esqueleto especial", "Esqueleto/especial/guadaña"), (player.skeleton.skeleton.skin.name, player.skeleton.skeleton.attachments["socaloArmaDerecha"]));
        Assert.False(crate.PickupEnabled || PoolOfPickups.Get().SpawnWeaponPickups);
        float health = player.health;
        // A 50-point hit during the power leaves the health unchanged.
        player.TakeDamage(Vector2.zero, 50, WeaponTypes.ZombieAttack);
        Assert.Equal(health, player.health);
        EnemyAI big = Enemy(player.transform.position.x - 0.8f, 2);
        Until(() => big.dead, 1);
        Assert.True(big.dead); // 666 on the first touch
        Wait(1.5f);
        Assert.False(crate.gameObject.activeSelf);
    }

    [Fact]
    public void TheCloudStrikesAQueuedEnemyEveryHalfSecondAndColoursTheOneItKills()
    {
        Power(6);
        Assert.True(Find("Cloud").activeSelf);
        EnemyAI enemy = Enemy(2, 1, 400);
        // The first strike within half a second takes 400 to 250 while blue stays 1. The health
        // holds 0.4 s later, and 1.1 s after the first strike the enemy is dead with its colour
        // set to 0, 80 and 300.
        Until(() => enemy.health < 400, 0.5f);
        Assert.Equal((250f, 1f), (enemy.health, enemy.skeleton.skeleton.b));
        Wait(0.4f);
        Assert.Equal(250f, enemy.health);
        Wait(0.7f);
        Assert.True(enemy.dead);
        Assert.Equal((0f, 80f, 300f), (enemy.skeleton.skeleton.r, enemy.skeleton.skeleton.g, enemy.skeleton.skeleton.b));
    }
}
