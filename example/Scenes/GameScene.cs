/*
 * Assembles a full run of the game scene and returns its GameController so the testing scene can
 * reuse the same build. It first sets the physics layer matrix, then creates the sound, the game
 * controller with its projectile pool, and a floor between two walls at x = ±14. Next come the
 * player, weapons, pickups, enemy spawning, effects, backgrounds, special powers and the canvas.
 * Finally it hands the controller references to the objects it made. The order matters in a few
 * places: the player must exist before the camera follow and particles take its transform and
 * bones, and the special powers and canvas must exist before the controller reads components from
 * them.
 */
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityStandardAssets._2D;
using static Kit;

public static partial class Scenes
{
    /// <summary>A run: the player between two walls, enemies in waves, weapons, pickups, the game UI and its panels.</summary>
    public static void GameScene() => GameSceneContent();

    // The project's layers beyond the engine's and the two the scripts name (Enemies 8, DeadBody 9); the player is on Default.
    const int GsGround = 10, GsWalls = 11, GsPickups = 12, GsSolids = 13, GsShots = 14, GsZones = 15, GsAllies = 16, GsBounds = 17;
    const float GsY = -2.37f; // where bodies two units high stand: the floor's top is a unit below

    /// <summary>The game scene's objects, wired as the scene wires them; TestingScene builds them too and adds its tools. Returns the game controller.</summary>
    public static GameController GameSceneContent()
    {
        // Layer collisions are global physics settings, so they are set once here, before any
        // collider is created.
        GsLayerMatrix();
        Camera cam = MainCamera();
        // At z = -10 the camera sits in front of the sprites at z = 0 and looks toward them.
        cam.transform.position = new Vector3(0, 0, -10);
        SoundController sound = GsSound();

        GameObject gcObject = Obj("GameController");
        gcObject.tag = "GameController";
        Audio(gcObject);
        // The projectile pool, super attacks and GameController share one tagged object, so
        // anything that finds the "GameController" tag reaches all three.
        ProjectilePool projectiles = Add<ProjectilePool>(gcObject);
        projectiles.PoolTransform = Obj("Projectiles", gcObject);
        projectiles.ProjectilePrefab = GsShotPrefabs();
        SuperAttacksController super = Add<SuperAttacksController>(gcObject);
        GameController gc = Add<GameController>(gcObject);

        GameObject floor = Obj("Floor");
        floor.tag = "Floor";
        floor.layer = GsGround;
        // Worked from GsY = -2.37: the floor's centre is at -3.87 and its collider is 1 high, so
        // its top is at -3.37. That is GsY - 1, where the feet of a 2-high body centred on GsY
        // rest.
        floor.transform.position = new Vector3(0, GsY - 1.5f, 0);
        // At 80 units wide the floor reaches well past the walls at ±14 and the spawn points at
        // ±16, so enemies spawned outside the walls still land on ground.
        Add<BoxCollider2D>(floor).size = new Vector2(80, 1);
        BoxCollider2D left = GsWall("PlayerLimitLeft", -14), right = GsWall("PlayerLimitRight", 14);
        // Each flip zone sits at a wall's x as a 1 by 3 trigger on the Zones layer, which meets
        // the Enemies layer in the matrix below.
        foreach (float x in new[] { -14f, 14f })
        {
            GameObject zone = GsObj("ZombieFlipZone", null, x, GsY, GsZones);
            Add<BoxCollider2D>(zone, c => { c.size = new Vector2(1, 3); c.isTrigger = true; });
            Add<ZombieFlipFix>(zone);
        }

        SkeletonDataAsset character = GsCharacterData();
        PlayerBehaviour player = GsPlayer(character);
        Camera2DFollow follow = Add<Camera2DFollow>(cam.gameObject);
        follow.target = player.transform;
        // The camera follow is bounded by the same two wall colliders that limit the player.
        follow.LeftLimit = left;
        follow.RightLimit = right;

        GameObject[] weapons = GsWeapons();
        // The weapon controller starts inactive, and so do the pickups pool below. The game
        // controller receives both objects at the end.
        GameObject weaponsObject = Obj("WeaponController", null, false);
        WeaponController weaponController = Add<WeaponController>(weaponsObject);
        weaponController.WeaponsList = weapons;
        // The dock gets the same weapons array as the controller, so both index the same prefabs.
        weaponController.weaponDock = Add<WeaponDock>(weaponsObject, d => d.WeaponZ = weapons);
        weaponController.TrailManager = Obj("TrailManager", weaponsObject);
        Add<TrailManager>(weaponController.TrailManager).Trail = GsSprite("Trail", weaponController.TrailManager, false);
        weaponController.LaserOfDeathRay = Obj("DeathRay", weaponsObject);
        GameObject beam = Obj("DeathRayBeam", weaponController.LaserOfDeathRay);
        Add<ColorSwaper>(beam, s =>
        {
            s.rend = Add<MeshRenderer>(beam, r => r.material = new Material("_TintColor", "_Color"));
            // The beam's swapper alternates between opaque white and fully transparent white,
            // giving a flashing ray.
            s.Colors.Add(Color.white);
            s.Colors.Add(new Color(1, 1, 1, 0));
            s.timePerSwap = 1;
            s.updateTime = 0.05f;
        });
        weaponController.RayContained = Obj("DeathRayContainer", weaponsObject);
        weaponController.ExplosionPoolParent = Obj("Explosions", weaponsObject);
        weaponController.explosionPrefab = Engine.Prefab("Explosion");
        Add<SpriteRenderer>(weaponController.explosionPrefab);
        Add<Pooleable>(weaponController.explosionPrefab);

        GameObject pickupsObject = Obj("PoolOfPickups", null, false);
        PoolOfPickups pickups = Add<PoolOfPickups>(pickupsObject);
        pickups.LeftLimit = left.transform;
        pickups.RightLimit = right.transform;
        // Arguments are the collider's side length, the gravity scale and the tag. Weapon and
        // character cases carry 12 and 7 crate sprites, named from index 0 ("WeaponCrate0" to
        // "WeaponCrate11").
        pickups.prefabWeaponCase = GsCase<WeaponCase>("WeaponCase", 1, 1, "WeaponPickup", c => c.pickUpImgs = GsSprites("WeaponCrate", 12));
        pickups.prefabCharacterCase = GsCase<CharacterCase>("CharacterCase", 1, 1, "CharacterPickup", c => c.pickUpImgs = GsSprites("CharacterCrate", 7));
        pickups.prefabHealthCase = GsCase<HealthCase>("HealthCase", 1, 1, "HealthPickup", null);
        pickups.prefabBrainCase = GsCase<BrainCase>("BrainCase", 2, 1, "Brain", null);
        pickups.prefabDiamondCase = GsCase<DiamondCase>("DiamondCase", 2, 1, "DiamondPickUp", null);

        SkeletonDataAsset zombie = GsZombieData();
        EnemySpawn spawn = Add<EnemySpawn>(Obj("EnemySpawn"));
        // The numbers after each rig are health, speed, damage and experience, and the last flag
        // marks a boss. For example, EnemyBig has 400 health, speed 0.8, damage 15 and 40
        // experience.
        spawn.EnemyPrefab = new[]
        {
            GsEnemy("EnemyBasic", EnemyTypes.Basic, zombie, 100, 1.5f, 5, 10, false),
            GsEnemy("EnemyFast", EnemyTypes.Fast, zombie, 60, 3, 4, 15, false),
            GsEnemy("EnemyBig", EnemyTypes.Big, zombie, 400, 0.8f, 15, 40, true),
            GsEnemy("EnemyUltra", EnemyTypes.Ultra, zombie, 1500, 1, 20, 150, true),
        };
        // Spawn points at x = ±16 lie two units outside the walls, so enemies enter from beyond
        // the player's reach.
        spawn.SpawnPositionA = GsObj("SpawnPointA", spawn.gameObject, -16, GsY, 0).transform;
        spawn.SpawnPositionB = GsObj("SpawnPointB", spawn.gameObject, 16, GsY, 0).transform;
        spawn.DefaultEnemyY = GsY;
        spawn.normalTimeDuration = 30;
        spawn.hordeTimeDuration = 20;
        spawn.SpawnDelay = 3;
        spawn.SpawnDelayInHorde = 1;
        spawn.SpawnFatSinceLevel = 1;
        spawn.percentSpawnIncreased = 10;
        spawn.hordeMessage = "Huge wave incoming!";
        spawn.quietMessage = "Wave cleared!";
        // A straight line from (0, 0) to (1, 1): the curve returns the same value it is given
        // across that range.
        spawn.DifficultyInStory = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        spawn.StorySpawnMin = 3;
        spawn.StorySpawnMax = 1.5f;
        spawn.StorySpawnHordeMin = 1.5f;
        spawn.StorySpawnHordeMax = 0.7f;

        // The casing pool holds at most 10 casings.
        Add<CasingPool>(Obj("CasingPool"), p => { p.Prefab = GsCasing(); p.MaxCasings = 10; });
        GameObject blood = Obj("BloodRenderer");
        BloodRenderer bloodRenderer = Add<BloodRenderer>(blood);
        bloodRenderer.enabled = true;
        // Every blood animation has 3 frames of 0.05 seconds each at scale 1.
        bloodRenderer.spotBlood = GsAnimationSet(Obj("SpotBlood", blood), "SpotBlood", 3, 0.05f, 1);
        bloodRenderer.sideBlood = new[] { GsAnimationSet(Obj("SideBlood1", blood), "SideBlood1", 3, 0.05f, 1), GsAnimationSet(Obj("SideBlood2", blood), "SideBlood2", 3, 0.05f, 1) };
        bloodRenderer.usableAnimator = Engine.Prefab("BloodSplat");
        Add<SpriteRenderer>(bloodRenderer.usableAnimator);
        Add<UsableAnimation>(bloodRenderer.usableAnimator);
        GameObject particlesObject = Obj("ParticleController");
        ParticleController particles = Add<ParticleController>(particlesObject);
        // The four muzzle particle systems are added in this fixed order into the controller's
        // list.
        foreach (string name in new[] { "MuzzleLeft", "MuzzleRight", "MuzzleLeftLMG", "MuzzleRightLMG" }) particles.particles.Add(Add<ParticleSystem>(Obj(name, particlesObject)));
        particles.playerSkeleton = player.RightShootBones.gameObject;
        Add<ColorSwapperPool>(Obj("ColorSwapperPool"));

        GameObject backgrounds = Obj("BackgroundManager");
        // Seven background prefabs, Background0 to Background6. Each one has a sprite and a child
        // fog quad drawn with a repeating texture.
        Add<BackgroundManager>(backgrounds).BackgroundsPrefabs = Enumerable.Range(0, 7).Select(i =>
        {
            GameObject prefab = Engine.Prefab("Background" + i);
            Add<SpriteRenderer>(prefab).sprite = Blank("Background" + i);
            Add<Fog>(GsTextured("Fog", prefab));
            return prefab;
        }).ToArray();
        Add<Another>(GsTextured("BackgroundSky", null), a => { a.mainCamera = cam; a.Player = player.gameObject; });

        // The special powers are set up before the canvas because GsCanvas takes the
        // SuperAttacksController, the player and the rig.
        GsSuperAttacks(super, player, character);
        GameObject canvas = GsCanvas(gc, super, player, spawn, character);

        gc.GameOverMusic = Clip("GameOverMusic", 3);
        gc.BloodRendererObject = blood;
        gc.GoWeaponController = weaponsObject;
        gc.GoPoolOfPicups = pickupsObject;
        // These lookups search the canvas GsCanvas just built, so they find that canvas's UI
        // components.
        gc.UIEvents = canvas.GetComponentInChildren<UIButtonEvents>();
        gc.Player = player;
        gc.SoundController = sound;
        gc.uiController = canvas.GetComponentInChildren<UIController>();
        gc.BackgroundController = backgrounds.GetComponent<BackgroundManager>();
        return gc;
    }

    /// <summary>Which of the game's layers meet (the project's collision matrix); every other pair passes through.</summary>
    static void GsLayerMatrix()
    {
        const int player = 0, enemies = 8, dead = 9;
        int[] layers = { player, enemies, dead, GsGround, GsWalls, GsPickups, GsSolids, GsShots, GsZones, GsAllies, GsBounds };
        var meet = new[] { (player, enemies), (player, GsPickups), (enemies, GsGround), (enemies, GsShots), (enemies, GsZones), (enemies, GsAllies),
            (dead, GsGround), (GsGround, GsPickups), (GsGround, GsSolids), (GsGround, GsShots), (GsWalls, GsAllies), (GsWalls, GsBounds) };
        foreach (int a in layers)
        {
            foreach (int b in layers)
            {
                if (a <= b && b > player) Physics2D.IgnoreLayerCollision(a, b, !meet.Contains((a, b)));
            }
        }
    }

    static GameObject GsObj(string name, GameObject parent, float x, float y, int layer)
    {
        GameObject go = Obj(name, parent);
        // The position is local, so with a parent it is an offset from that parent. With a null
        // parent it is where the object is placed.
        go.transform.localPosition = new Vector3(x, y, 0);
        go.layer = layer;
        return go;
    }

    static BoxCollider2D GsWall(string name, float x)
    {
        // A wall is a 1-wide, 20-high collider centred at y = 0 on the Walls layer, tagged "Wall".
        // By the matrix it meets only Allies and Bounds.
        GameObject wall = GsObj(name, null, x, 0, GsWalls);
        wall.tag = "Wall";
        return Add<BoxCollider2D>(wall, c => c.size = new Vector2(1, 20));
    }

    static GameObject GsSprite(string name, GameObject parent, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        Add<SpriteRenderer>(go).sprite = Blank(name);
        return go;
    }

    /// <summary>
    /// Sprite names are 0-based ("Thunder0", "Thunder1" and so on), while GsClips below numbers its
    /// clip names from 1.
    /// </summary>
    static Sprite[] GsSprites(string name, int count) => Enumerable.Range(0, count).Select(i => Blank(name + i)).ToArray();

    static AudioClip[] GsClips(string name, int count, float length = 0.5f) => Enumerable.Range(1, count).Select(i => Clip(name + i, length)).ToArray();

    /// <summary>A quad drawn with a repeating texture.</summary>
    static GameObject GsTextured(string name, GameObject parent)
    {
        GameObject go = Obj(name, parent);
        // Each textured quad gets its own 256 by 256 RGB texture without mipmaps.
        Add<MeshRenderer>(go).material = new Material { mainTexture = new Texture2D(256, 256, TextureFormat.RGB24, false) };
        return go;
    }

    static AnimationSet GsAnimationSet(GameObject go, string name, int frames, float seconds, float scale)
    {
        AnimationSet set = Add<AnimationSet>(go);
        set.frames = GsSprites(name, frames);
        // Every frame gets the same duration. For example, 3 frames at 0.05 seconds give 0.15
        // seconds in all.
        set.frameDuration = Enumerable.Repeat(seconds, frames).ToArray();
        set.scale = scale;
        return set;
    }

    static SoundController GsSound()
    {
        SoundController sound = Add<SoundController>(Obj("SoundController"));
        // The sound controller is set to 10 audio source instances. The two round-start clips are
        // named "RoundStart1" and "RoundStart2".
        sound.AudioSourceInstances = 10;
        sound.StarHorde = GsClips("RoundStart", 2, 2);
        sound.roundEnd = Clip("RoundEnd", 2);
        sound.DefaultMusic = Clip("GameMusic", 60);
        sound.GameOverMusic = Clip("GameOverTheme", 3);
        sound.LastSigh = Clip("LastSigh", 1);
        sound.quietTimeClip = Clip("QuietMusic", 30);
        sound.bossFightMusic = Clip("BossMusic", 60);
        return sound;
    }
}
