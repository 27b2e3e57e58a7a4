/*
 * Checks scene changes from the main menu: Shop and Settings open through the Loading scene, which
 * lasts one step. Escape from Shop returns to the menu at once, while going back from Settings
 * passes through Loading again. With no stored scene ObtainLastScene gives the current one, and
 * the shop opened during a run still leads back to the main menu.
 */
using UnityEngine;
using Xunit;

public class SceneChangeTests : GameTest
{
    [Fact]
    public void ShopAndSettingsAreReachedThroughLoadingAndLeftBackToTheMainMenu()
    {
        StartAt("MainMenu");
        Tap("ButtonShopWeapons");
        Assert.Equal("Loading", Scene);
        Engine.Step();
        Assert.Equal("Shop", Scene);
        Wait(1.5f);
        Key(KeyCode.Escape);
        Assert.Equal("MainMenu", Scene);

        Tap("ButtonSettings");
        Assert.Equal("Loading", Scene);
        Engine.Step();
        Assert.Equal("Settings", Scene);
        Wait(1);
        Key(KeyCode.Escape);
        Assert.Equal("Loading", Scene);
        Engine.Step();
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void WithNoStoredSceneGoingBackStaysOnTheCurrentOne()
    {
        StartAt("MainMenu");
        Assert.Equal("MainMenu", SceneManagerCodedByTheWorstProgrammerInTheWorld.ObtainLastScene());
    }

    [Fact]
    public void TheInSessionShopGoesBackToTheMainMenu()
    {
        StartAt("GameScene");
        Application.LoadLevel("ShopIAP");
        Engine.Step();
        Assert.Equal("GameScene", CustomSceneController.Instance.LastSceneName);
        Tap("ButtonBack");
        Assert.Equal("MainMenu", Scene);
    }
}
