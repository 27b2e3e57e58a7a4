/*
 * Creates the long-lived services on the first loading scene. Most of them are parented under the
 * "PrefabFirstLoading" root, which carries PrefabFirstLoading, so they share that object's
 * lifetime. PrefabInit and the scene-changing component stay outside the root. Achievements get
 * thresholds plus one key set per platform, and the characters get prefabs built from parallel
 * name and stat tables. The screenshot manager gets its preview panel.
 * FirstLoadingServicesChangeScene is added last, after every service object exists.
 */
using UnityEngine;
using static Kit;

public static partial class Scenes
{
    /// <summary>
    /// The services that live through every later scene: one persistent root holding the save
    /// data, session, remote configuration, ads, purchases, social platform, achievements, scene
    /// bookkeeping, characters, skins and screenshots.
    /// </summary>
    public static void FirstLoadingServices()
    {
        MainCamera();
        GameObject root = Obj("PrefabFirstLoading");
        Add<PrefabFirstLoading>(root);
        Add<PrefabInit>(Obj("PrefabInit"));

        Add<SaveData>(Obj("SaveData", root));
        Add<SessionData>(Obj("SessionData", root));
        // The remote value for diamonds dropped by Ultra enemies starts at 5, which is the value
        // used until remote configuration replaces it.
        Add<RemoteConfig>(Obj("RemoteConfig", root)).DiamondsToDropEnemyUltra_Remote = 5;
        Add<AdsImplementation>(Obj("AdsImplementation", root));
        Add<IAPImplementation>(Obj("IAPImplementation", root));
        // The chained assignment gives both leaderboard fields the same highscore id.
        Add<SocialPlatform>(Obj("SocialPlatform", root), s => s.leaderboardId = s.leaderboardIdGP = GPGSIds.leaderboard_highscore);
        Add<CustomSceneController>(Obj("CustomSceneController", root));
        Add<SkinManager>(Obj("SkinManager", root));
        Add<SceneNameManager>(Obj("SceneNameManager", root));
        AchievementsObject(root);
        CharactersObject(root);
        ScreenShootObject(root);

        Add<FirstLoadingServicesChangeScene>(Obj("FirstLoadingServicesChangeScene"));
    }

    static void AchievementsObject(GameObject root)
    {
        // Each threshold array is parallel to the key array of the same name below: key k belongs
        // to threshold k. For example, OneRunKills[2] = 1000 pairs with
        // achievement_the_killer_1000. Both arrays must keep the same length and order.
        GameObject go = Obj("Achievements", root);
        Achievements achievements = Add<Achievements>(go);
        achievements.OneRunKills = new[] { 100, 500, 1000, 5000 };
        achievements.UndamagedKills = new[] { 50, 100, 500 };
        achievements.BoxPickups = new[] { 50, 250, 500 };
        achievements.SprayKills = new[] { 100 };
        achievements.NearDeathKills = new[] { 50, 100 };
        achievements.BigZombieKills = new[] { 100 };
        achievements.Combo = new[] { 50, 100, 500 };
        achievements.TotalKills = new[] { 100, 1000, 5000, 10000 };
        // Both platforms get identical key sets built from the same GPGSIds constants. The
        // object's name decides whether the set is stored as the iOS or the Android keys.
        foreach (string platform in new[] { "AchievementsKeysIos", "AchievementsKeysAndroid" })
        {
            AchievementsKeys keys = Add<AchievementsKeys>(Obj(platform, go));
            keys.OneRunKillsKey = new[] { GPGSIds.achievement_the_killer_100, GPGSIds.achievement_the_killer_500, GPGSIds.achievement_the_killer_1000, GPGSIds.achievement_the_killer_5000 };
            keys.UndamagedKillsKey = new[] { GPGSIds.achievement_untouchable_50, GPGSIds.achievement_untouchable_100, GPGSIds.achievement_untouchable_500 };
            keys.BoxPickupsKey = new[] { GPGSIds.achievement_scavenger_50, GPGSIds.achievement_scavenger_250, GPGSIds.achievement_scavenger_500 };
            keys.SprayKillsKey = new[] { GPGSIds.achievement_spray_boy };
            keys.NearDeathKillsKey = new[] { GPGSIds.achievement_zombie_killer_50, GPGSIds.achievement_zombie_killer_100 };
            keys.BigZombieKillsKey = new[] { GPGSIds.achievement_monster_slayer };
            keys.ComboKey = new[] { GPGSIds.achievement_combo_master_50, GPGSIds.achievement_combo_master_100, GPGSIds.achievement_combo_master_500 };
            keys.TotalKillsKey = new[] { GPGSIds.achievement_total_kills_100, GPGSIds.achievement_total_kills_1000, GPGSIds.achievement_total_kills_5000, GPGSIds.achievement_total_kills_10000 };
            // These two achievements have no thresholds and so take a single key instead of an
            // array.
            keys.NearDeathRecoveryKey = GPGSIds.achievement_zombie_alive;
            keys.NearDeathAirstrikeKey = GPGSIds.achievement_zombie_rain;
            if (platform.EndsWith("Ios")) achievements.iosKeys = keys;
            else achievements.androidKeys = keys;
        }
    }

    /// <summary>One character prefab per CharacterType, in skin order, with its stats and price.</summary>
    static void CharactersObject(GameObject root)
    {
        // A name's index is cast to CharacterType below, so this order must match the enum's
        // order. The name also forms the prefab name, for example "CharacterVampire".
        string[] names = { "Survivor", "Zombie", "Mummy", "Vampire", "Werewolf", "Skeleton", "Frankenstein" };
        // Each row holds speed, attack and resistance for the name at the same index. For example,
        // Werewolf (index 4) gets speed 5, attack 4 and resistance 2.
        int[,] stats = { { 2, 2, 2 }, { 2, 3, 3 }, { 3, 2, 3 }, { 3, 4, 2 }, { 5, 4, 2 }, { 3, 3, 5 }, { 4, 2, 5 } };
        var characters = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            GameObject prefab = Engine.Prefab("Character" + names[i]);
            CharacterStats s = Add<CharacterStats>(prefab);
            s.cname = names[i];
            s.type = (CharacterType)i;
            s.speed = stats[i, 0];
            s.attack = stats[i, 1];
            s.resistance = stats[i, 2];
            // Only the first character, Survivor, starts unlocked.
            s.unlocked = i == 0;
            // The price grows by 50 diamonds per index: Survivor costs 0, Zombie 50 and
            // Frankenstein (index 6) 300.
            s.diamondsToUnlock = i * 50;
            characters[i] = prefab;
        }
        Add<CharacterController>(Obj("CharacterController", root)).Characters = characters;
    }

    static void ScreenShootObject(GameObject root)
    {
        GameObject go = Obj("ScreenShootManager", root);
        GameObject panel = Ui("PanelScreenshot", go);
        ScreenShootManager manager = Add<ScreenShootManager>(go);
        // The debug message text starts empty, and false is passed for it as for the other objects
        // created hidden in these builders. The preview image lives inside the screenshot panel,
        // so showing that panel shows the image.
        manager.textMessageDebug = Txt("ScreenshotMessage", go, "", false);
        manager.panelToShowScreenshot = panel;
        manager.imgInPanelScreenshot = Img("ScreenshotPreview", panel);
    }
}
