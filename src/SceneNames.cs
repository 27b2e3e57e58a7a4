/// <summary>
/// Lists the scene names; ScenesOrder's static next and previous scene strings are shared by all
/// callers for the whole run.
/// </summary>
public enum SceneNames
{
    GameScene,
    ModeSelection,
    MainMenu,
    Shop,
    TestingScene,
    Settings,
    Loading,
    Intro,
    ShopIAP
}

public static class ScenesOrder
{
  public static string nextScene;
  public static string previousScene;
}
