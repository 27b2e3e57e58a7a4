/*
 * Builds the game scene's player, weapons, projectiles, pickups, enemies and special powers. Two
 * Spine rigs are built in code. The character rig serves the player and the zombie minions, and
 * the zombie rig serves every enemy type. The player gets two sets of twelve shoot bones, indexed
 * by weapon type, which the spray area and the particle controller reach into. Prefabs for shots,
 * cases, casings and enemies are created with Engine.Prefab, and each builder returns them for the
 * pools and spawner in GameScene to hold.
 */
using System;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using static Kit;

/// <summary>The game scene's player, weapons, shots, enemies, pickups and special-power objects.</summary>
public static partial class Scenes
{
    /// <summary>The characters' rig (player, share-panel player, zombie minions): one skin per character, the special skins, the weapon and eye slots.</summary>
    static SkeletonDataAsset GsCharacterData()
    {
        // The first seven skins follow the order of the names in CharactersObject, and three extra
        // skins come after them. The weapon bone's offset (0.5, 0.3) is the same offset GsBones
        // gives each shoot bone.
        var data = new SkeletonDataAsset("Character")
            .AddAnimation("quieto", 1).AddAnimation("muerte", 1).AddAnimation("pickup", 0.45f)
            .AddAnimation("dropweapon", 1, ("dropweapon", 0.5f)).AddAnimation("granada", 0.6f, ("grenadeThrow", 0.3f))
            .AddSkins("personaje inicial", "zombie", "momia", "Drácula", "Hombre lobo", "Esqueleto", "frankenstein",
                "Drácula especial", "Hombre lobo especial", "Esqueleto especial")
            .AddSlot("socaloArmaDerecha", "Pistola").AddSlot("socaloArmaIzquierda", null).AddSlot("socaloManoDerecha", "manoDerecha")
            .AddSlot("socaloManoIzquierda", "manoArmaCorta").AddSlot("dedo", null).AddSlot("ojo", "ojo").AddSlot("ojo atras", "ojo")
            .AddSlot("vendas", "vendas").AddBone("huesoArmaDerecha", 0.5f, 0.3f);
        // Twelve more animations, all 0.5 seconds long, are added in a loop rather than one by
        // one.
        foreach (string name in new[] { "corre", "caminata", "daño", "flap", "ataque", "ataque guadaña", "disparo shotgun", "disparo pistola",
                     "disparo doble pistola", "disparo spray", "shoot", "disparo misil" })
        {
            data.AddAnimation(name, 0.5f);
        }
        return data;
    }

    static SkeletonDataAsset GsZombieData()
    {
        // Every enemy type shares this rig. It has a single skin and a bone named "cerebro" offset
        // two units up.
        var data = new SkeletonDataAsset("Zombie").AddSkins("zombie 1").AddSlot("cerebro", "cerebro").AddSlot("ojo", "ojo")
            .AddSlot("ojo atras", "ojo").AddBone("cerebro", 0, 2).AddAnimation("enemigo ataque ultra", 1, ("golpe", 0.5f));
        foreach (var (name, length) in new[] { ("caminata", 1f), ("quieto", 1f), ("muerte", 1f), ("ataque", 0.8f), ("daño", 0.3f), ("enemigo caminata", 1f),
                     ("enemigo muerte", 1.2f), ("enemigo ataque", 0.8f), ("enemigo daño", 0.3f), ("enemigo daño ultra", 0.3f), ("comehere", 1f) })
        {
            data.AddAnimation(name, length);
        }
        return data;
    }

    static EyeBlink GsEyes(GameObject go) => Add<EyeBlink>(go, e =>
    {
        // Both eyes share one array, and the durations pair with it by index: "ojo" is shown for 2
        // seconds, and each of the next two for 0.08 seconds.
        e.LeftAttachment = e.RightAttachment = new[] { "ojo", "ojo medio", "ojo cerrado" };
        e.FrameDuration = new[] { 2f, 0.08f, 0.08f };
    });

    static PlayerBehaviour GsPlayer(SkeletonDataAsset data)
    {
        GameObject go = GsObj("Player", null, 0, GsY, 0);
        go.tag = "Player";
        // With zero gravity and a trigger collider, the player body is neither pulled down nor
        // pushed by other colliders, and stays at the y it is given.
        Add<Rigidbody2D>(go, b => { b.gravityScale = 0; b.fixedAngle = true; });
        Add<BoxCollider2D>(go, c => { c.size = new Vector2(1, 2); c.isTrigger = true; });
        PlayerBehaviour p = Add<PlayerBehaviour>(go);
        p.skeleton = Add<SkeletonAnimation>(go, s => s.skeletonDataAsset = data);
        p.eyeBlink = GsEyes(go);
        // Health starts at its maximum of 100, and 25 is the near-death value.
        p.health = p.MaxHealth = 100;
        p.NearDeathValue = 25;
        p.Speed = 4;
        p.DieSound = Clip("PlayerDie");
        p.GrabPickupSound = Clip("GrabPickup", 0.3f);
        p.ReloadSound = Clip("Reload", 0.3f);
        p.RightShootBones = GsBones("RightShootBones", go);
        p.LeftShootBones = GsBones("LeftShootBones", go);
        // The spray area's centre is 1.7 ahead of the player and it is 2.4 wide, so it covers 0.5
        // to 2.9 units in front. Its bone is taken from the right-hand set by weapon type.
        GameObject spray = GsObj("SprayArea", go, 1.7f, 0, GsZones);
        Add<BoxCollider2D>(spray, c => { c.size = new Vector2(2.4f, 2); c.isTrigger = true; });
        Add<SprayCOl>(spray).sprayBone = p.RightShootBones.Get((int)WeaponTypes.Spray);
        GameObject bounds = GsObj("PlayerBounds", go, 0, 0, GsBounds);
        // Unlike the player's trigger, this box is solid, and the Bounds layer meets only Walls,
        // so the walls stop this child.
        Add<BoxCollider2D>(bounds).size = new Vector2(0.5f, 2);
        Add<BoundsRelocator>(bounds);
        Add<Animator>(Obj("TransformationEffect", go));
        return p;
    }

    /// <summary>One shoot bone per weapon type, in type order, each playing its weapon's flash.</summary>
    static BoneSwitcher GsBones(string name, GameObject player)
    {
        GameObject go = Obj(name, player);
        // Twelve bones, one per WeaponTypes value from 0 to 11, named from the set's name plus the
        // type. The index into Bones is therefore the weapon type's value.
        return Add<BoneSwitcher>(go, b => b.Bones = Enumerable.Range(0, 12).Select(i =>
        {
            GameObject bone = GsObj(name + (WeaponTypes)i, go, 0.5f, 0.3f, 0);
            Add<SpriteRenderer>(bone);
            Add<UsableAnimation>(bone);
            return bone;
        }).ToArray());
    }

    /// <summary>The twelve weapons (as in the shop), each with the flash its shoot bone plays: a quick one, over before the next shot.</summary>
    static GameObject[] GsWeapons() => Weapons.Prefabs().Select(go =>
    {
        var type = go.GetComponent<WeaponStats>().type;
        // Spray's flash has 4 frames and the others 3. At 0.01 seconds a frame, a flash lasts 0.03
        // to 0.04 seconds, with scale 0.
        go.GetComponent<Weapon>().shootAnimation = GsAnimationSet(go, type + "Flash", type == WeaponTypes.Spray ? 4 : 3, 0.01f, 0);
        return go;
    }).ToArray();

    /// <summary>The projectile pool's prefabs: none for ProjectileType.None, one per type, then the special shot once per character.</summary>
    static GameObject[] GsShotPrefabs()
    {
        GameObject special = GsShot("SpecialShot", ProjectileType.Special, WeaponTypes.SpecialWeapon, 10, 0, false);
        // Indexed by ProjectileType value: slot 0 is null, slots 1 to 4 hold the four typed shots,
        // and the same special prefab fills slots 5 to 12, thirteen entries in all.
        return new[]
        {
            null,
            GsShot("Bubble", ProjectileType.Bubble, WeaponTypes.Water, 8, 0, false),
            GsShot("GrenadeShot", ProjectileType.Grenade, WeaponTypes.Grenade, 0, 1, true),
            GsShot("Rocket", ProjectileType.Rocket, WeaponTypes.RocketLauncher, 12, 0, true),
            GsShot("InvisibleShot", ProjectileType.Invisible, WeaponTypes.Sniper, 20, 0, false),
        }.Concat(Enumerable.Repeat(special, 8)).ToArray();
    }

    static GameObject GsShot(string name, ProjectileType type, WeaponTypes weapon, float speed, float gravity, bool explodes)
    {
        GameObject go = Engine.Prefab(name);
        go.layer = GsShots;
        // Only a shot with gravity counts as thrown, here the grenade. A thrown shot may rotate
        // and is launched by force (200, 300) instead of speed, and it gets no life limit. Every
        // other shot keeps a fixed angle and lives 1.2 seconds.
        bool thrown = gravity > 0;
        Add<SpriteRenderer>(go).sprite = Blank(name);
        Add<Rigidbody2D>(go, b => { b.gravityScale = gravity; b.fixedAngle = !thrown; });
        Add<CircleCollider2D>(go, c => { c.radius = 0.2f; c.isTrigger = true; });
        Projectile p = Add<Projectile>(go);
        p.Type = type;
        p.WeaponType = weapon;
        // The target mask is bit 8, the Enemies layer.
        p.Targets = 1 << 8;
        p.speed = speed;
        p.forceBased = thrown;
        p.force = new Vector2(200, 300);
        // Shots that explode (grenade and rocket) are raycast-based and get a hidden explosion
        // sprite and sound. The explosion reaches 3 units at floor height GsY.
        p.RaycastBased = explodes;
        p.ExplosionRange = 3;
        p.ExplosionY = GsY;
        p.Life = !thrown;
        p.LifeDuration = 1.2f;
        if (explodes)
        {
            p.explosionAnimation = GsSprite(name + "Explosion", go, false);
            p.explosionSound = Clip("Explosion", 1);
        }
        return go;
    }

    static GameObject GsCase<T>(string name, float size, float gravity, string tag, Action<T> init) where T : Pickup
    {
        GameObject go = Engine.Prefab(name);
        go.tag = tag;
        go.layer = GsPickups;
        Add<SpriteRenderer>(go).sprite = Blank(name);
        Add<Rigidbody2D>(go, b => { b.gravityScale = gravity; b.fixedAngle = true; });
        // Cases are square boxes of the given size on the Pickups layer, which meets Player and
        // Ground. Each case gets a landing clip named after it, such as "HealthCaseLanding".
        Add<BoxCollider2D>(go).size = new Vector2(size, size);
        Audio(go, name + "Landing", 0.5f);
        Add(go, init);
        return go;
    }

    static GameObject GsCasing()
    {
        GameObject go = Engine.Prefab("Casing");
        // The Solids layer meets only Ground, so a casing falls under default gravity onto the
        // floor and passes through everything else.
        go.layer = GsSolids;
        Add<SpriteRenderer>(go).sprite = Blank("Casing");
        Add<Rigidbody2D>(go);
        Add<BoxCollider2D>(go).size = new Vector2(0.1f, 0.05f);
        Add<Casing>(go, c =>
        {
            c.casingPistolSound = GsClips("CasingPistol", 3, 0.2f);
            c.casingShotgunSound = GsClips("CasingShotgun", 3, 0.2f);
        });
        return go;
    }

    /// <summary>An enemy on the Enemies layer standing on the floor, with its skeleton, health bar and transformation effect.</summary>
    static GameObject GsEnemy(string name, EnemyTypes type, SkeletonDataAsset data, float health, float speed, float damage, int experience, bool boss)
    {
        GameObject go = Engine.Prefab(name);
        go.tag = "Enemy";
        go.layer = LayerMask.NameToLayer("Enemies");
        // At scale 0.4, the 2 by 5 collider measures 0.8 by 2 in the world, the same two-unit
        // height GsY assumes for bodies.
        go.transform.localScale = new Vector3(0.4f, 0.4f, 1);
        Add<Rigidbody2D>(go);
        Add<BoxCollider2D>(go).size = new Vector2(2, 5);
        GameObject body = Obj("Body", go);
        EnemyAI ai = Add<EnemyAI>(go);
        ai.skeleton = Add<SkeletonAnimation>(body, s => s.skeletonDataAsset = data);
        ai.enemyBody = body;
        // The health bar sits 3 units up in local space, 1.2 in the world after the 0.4 scale.
        ai.HpBar = GsObj("HpBar", go, 0, 3, 0);
        ai.hpBarSpriterenderer = GsSprite("HpBarFill", ai.HpBar).GetComponent<SpriteRenderer>();
        ai.transformAnimationObject = Obj("SpecialTransformation", go, false);
        Add<Animator>(ai.transformAnimationObject);
        ai.EnemyType = type;
        ai.bossEnemy = boss;
        ai.StartingHealth = health;
        // Speed and SpeedBase start equal.
        ai.Speed = ai.SpeedBase = speed;
        ai.DamageProvoked = damage;
        ai.ExperienceDrop = experience;
        ai.brainDropPlace = ai.SpecialZombieBrainDrop = new Vector2(2, -2.241f);
        // Only Basic enemies get special-zombie settings: a probability value of 0.1, 150 health,
        // 8 damage and 20 experience.
        if (type == EnemyTypes.Basic)
        {
            ai.SpecialZombieProbability = 0.1f;
            ai.SpecialZombieHealth = 150;
            ai.SpecialZombieDamage = 8;
            ai.SpecialZombieExperienceDrop = 20;
        }
        // Clip names come from the prefab name, for example "EnemyBasicDie" and "EnemyBasicStep1".
        ai.DieSound = Clip(name + "Die");
        ai.GotHitSound = Clip(name + "Hit", 0.2f);
        ai.Attacking = Clip(name + "Attack1");
        ai.Attacking2 = Clip(name + "Attack2");
        ai.Walking = Clip(name + "Step1", 0.3f);
        ai.Walking2 = Clip(name + "Step2", 0.3f);
        return go;
    }

    /// <summary>The airstrike's rain, the special powers' objects (sandstorm, bats, cloud, zombie minions) and their settings.</summary>
    static void GsSuperAttacks(SuperAttacksController s, PlayerBehaviour player, SkeletonDataAsset character)
    {
        s.Player = player.gameObject;
        // The three airstrike arrays are parallel by tier: the tier at index 1 pairs level 10 with
        // range 10 and damage 80.
        s.AirstrikeLevel = new[] { 5, 10, 20 };
        s.AirstrikeRange = new[] { 6f, 10, 16 };
        s.AirstrikeDamage = new[] { 40f, 80, 150 };
        s.AirstrikeStormSound = Clip("Storm", 2);
        s.AirstrikeRainSound = Clip("Rain", 8);
        s.RainDuration = 6;
        s.rain = Engine.Prefab("Rain");
        RainScript rain = Add<RainScript>(s.rain);
        Add<Rigidbody2D>(s.rain).gravityScale = 0; // its area's contacts reach the script on the root
        rain.AttackFrequency = 1;
        // The rain area is a 6 by 4 trigger at floor height on the Zones layer, which meets
        // Enemies.
        rain.collider = Add<BoxCollider2D>(GsObj("RainArea", s.rain, 0, GsY, GsZones), c => { c.size = new Vector2(6, 4); c.isTrigger = true; });
        rain.rainEmitters = new[] { Add<ParticleSystem>(Obj("RainDrops", s.rain)), Add<ParticleSystem>(Obj("RainSplashes", s.rain)) };

        s.SandStorm = GsObj("SandStorm", null, 0, GsY + 1.5f, GsZones);
        Add<BoxCollider2D>(s.SandStorm, c => { c.size = new Vector2(4, 4); c.isTrigger = true; });
        Add<SandStorm>(s.SandStorm);
        // The sandstorm and the cloud below are built in place and then deactivated, so they only
        // appear once the powers turn them on.
        s.SandStorm.SetActive(false);

        s.BatManager = GsObj("BatManager", null, 0, GsY, GsZones);
        Add<BoxCollider2D>(s.BatManager, c => { c.size = new Vector2(16, 4); c.isTrigger = true; }); // a screen around the player: enemies come in between the limits
        // The bat list is given four empty slots, one per bat below.
        Add<BatManager>(s.BatManager).Bats.AddRange(new GameObject[4]);
        GameObject bat = Engine.Prefab("Bat");
        bat.layer = GsZones;
        Add<CircleCollider2D>(bat, c => { c.radius = 0.3f; c.isTrigger = true; });
        Add<DraculaSpecialProjectile>(bat).body = GsSprite("BatBody", bat);
        // The same bat prefab fills all four helper slots, and the four rotation speeds and ranges
        // pair with them by index.
        s.VampireHelper = new[] { bat, bat, bat, bat };
        s.rotationSpeed = new[] { 180f, 200, 220, 240 };
        s.rotationRange = new[] { 1.5f, 1.8f, 2.1f, 2.4f };
        s.velocityOfBats = 6;
        s.transformedDraculaDamage = 40;
        s.transformedWereWolveDamage = 50;
        s.transformedSkeletonDamage = 666;

        s.cloud = GsObj("Cloud", null, 0, 0.5f, GsZones);
        Add<BoxCollider2D>(s.cloud, c => { c.size = new Vector2(8, 12); c.isTrigger = true; });
        SpaceShip ship = Add<SpaceShip>(s.cloud);
        ship.speed = 3;
        ship.thunderSprites = GsSprites("Thunder", 3);
        ship.Thunder = GsSprite("Thunder", s.cloud);
        Add<Animator>(ship.Thunder);
        ship.cloundL = GsSprite("CloudLeft", s.cloud);
        ship.cloudR = GsSprite("CloudRight", s.cloud);
        // The two cloud halves sit one unit either side of the cloud's centre.
        ship.cloundL.transform.localPosition = new Vector3(-1, 0, 0);
        ship.cloudR.transform.localPosition = new Vector3(1, 0, 0);
        ship.ThunderSounds = GsClips("Thunder", 2, 1);
        GameObject flash = GsSprite("CloudFlash", s.cloud);
        ship.colorSwaper = Add<ColorSwaper>(flash, c =>
        {
            c.spriteRend = flash.GetComponent<SpriteRenderer>();
            c.Colors.Add(Color.white);
            c.timePerSwap = 1;
            c.updateTime = 0.05f;
        });
        s.cloud.SetActive(false);

        GameObject minion = Engine.Prefab("ZombieMinion");
        minion.tag = "Mob";
        // Minions live on the Allies layer, which meets Enemies and Walls. They reuse the
        // character rig with a light green colour and speed 1.5.
        minion.layer = GsAllies;
        Add<Rigidbody2D>(minion, b => { b.gravityScale = 0; b.fixedAngle = true; });
        Add<BoxCollider2D>(minion, c => { c.size = new Vector2(2, 5); c.isTrigger = true; });
        Add<SkeletonAnimation>(minion, a => a.skeletonDataAsset = character);
        Add<MeshRenderer>(minion);
        Add<MobAi>(minion, m => { m.color = new Color(0.6f, 1, 0.6f); m.speed = 1.5f; });
        // The minion is stored in the first slot of the controller's existing ZombiesJr array.
        s.ZombiesJr[0] = minion;

        s.zombieShout = Clip("ZombieShout");
        s.mummySandstormSound = Clip("Sandstorm", 2);
        s.skeletonLought = Clip("SkeletonLaugh");
        s.wereWolveTransformationSound = Clip("Howl", 2);
        s.wereWolveMeleeSounds = GsClips("Claw", 2);
    }
}
