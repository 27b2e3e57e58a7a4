using System;
using UnityEngine;
using static Kit;

public static partial class Scenes
{
    /// <summary>
    /// The game scene with its debug tools: the test spawner with its auto-spawn check box, the
    /// debug panel (hidden at start; its panels for cheats, character and weapons), the bot that
    /// plays by itself (off until the panel turns it on) and the special ability's start and end.
    /// </summary>
    public static void TestingScene()
    {
        GameController gc = GameSceneContent();
        GameObject canvas = gc.UIEvents.transform.parent.gameObject;

        GameObject spawner = Ui("TestSpawn", canvas);
        TestSpawn spawn = Add<TestSpawn>(spawner);
        spawn.LocationToSpawn = GsObj("TestSpawnLocation", null, -8, GsY, 0).transform;
        Btn("ButtonSpawnEnemy", spawner, spawn.SpawnTesting);
        spawn.CheckBox = Txt("AutoSpawnCheck", Btn("ButtonAutoSpawn", spawner, spawn.CheckBoxTrue).gameObject, "✓", false).gameObject;

        GameObject bot = Obj("MrBoterino", gc.Player.gameObject, false);
        Add<MrBoterino>(bot);

        GameObject debug = Ui("DebugPanel", canvas);
        LayoutManager layout = Add<LayoutManager>(debug);
        Btn("ButtonDebug", canvas, () => debug.SetActive(true));
        Btn("ButtonPanels", debug, layout.Desactivate);
        Btn("ButtonCloseDebug", debug, () => layout.DesactivateGameObject(debug));
        GameObject cheats = Ui("CheatsPanel", debug, false), character = Ui("CharacterPanel", debug, false), weapons = Ui("WeaponsPanel", debug, false);
        layout.GoPanel = new[] { cheats, character, weapons };

        Btn("ButtonGodMode", cheats, layout.GothMode);
        Btn("ButtonAddCombo", cheats, layout.AddCombo);
        Btn("ButtonWeapons", cheats, () => layout.ActivateGameObject(weapons));
        Btn("ButtonBotOn", cheats, () => layout.ActivateGameObject(bot));
        Btn("ButtonBotOff", cheats, () => layout.DesactivateGameObject(bot));

        Btn("ButtonChangeCharacter", character, layout.ChangeCharacter);
        testDeleteThis special = Add<testDeleteThis>(character);
        Btn("ButtonSpecialStart", character, special.OnCharacterSpecialAbilityActivated);
        Btn("ButtonSpecialEnd", character, special.DisactivateEvent);

        foreach (string name in Enum.GetNames(typeof(WeaponTypes))[..12]) Btn("Weapon" + name, weapons, () => layout.SetWeapon(name));
        Btn("ButtonWeaponsClose", weapons, () => layout.DesactivateGameObject(weapons));
    }
}
