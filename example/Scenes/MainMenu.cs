/*
 * Builds the main menu scene on two canvases: Canvas for screen UI and CanvasWorld for the
 * featured character and the story level map. MainMenuController holds the sounds, character and
 * experience bar, and MainMenuUIController handles most buttons. Settings, social, gift and level
 * buttons bind to components added onto them. MenuArt supplies the area and level counts, the
 * character asset and the gift-button pattern. The map lays areas of MenuArt.LevelsPerArea levels
 * side by side and numbers levels across all areas.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

public static partial class Scenes
{
    /// <summary>The main menu: the featured character and its carousel, play, buy or try, shops, gifts, currency, social, quit and the story level map.</summary>
    public static void MainMenu()
    {
        Camera cam = MainCamera();
        Add<CameraMovementLevelSelection>(cam.gameObject, c =>
        {
            // The curve falls from 1 at time 0 to 0 at time 1; the camera movement uses it over a
            // total of 0.5.
            c.MovementCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
            c.MovementTotalDuration = 0.5f;
            c.DeltaYMinToSwipe = 5;
        });
        GameObject canvas = Ui("Canvas"), world = Ui("CanvasWorld");

        MainMenuController menu = Add<MainMenuController>(Obj("MainMenuController"));
        MainMenuUIController ui = Add<MainMenuUIController>(canvas);
        AdMainMenu ad = Add<AdMainMenu>(Obj("AdMainMenu"));
        // Links the menu controller to the UI controller that the buttons below call.
        menu.MenuUiEvents = ui;
        menu.mainTheme = Audio(Obj("MainTheme"), "MainTheme", 120);
        menu.buttonsSound = Audio(Obj("ButtonsSound"), "ButtonSound", 0.2f);
        // The featured character sits on the world canvas and uses MenuArt.Character().
        menu.skeleton = Add<SkeletonAnimation>(Obj("FeaturedCharacter", world), s => s.skeletonDataAsset = MenuArt.Character());
        Add<EyeBlink>(menu.skeleton.gameObject, e =>
        {
            // Both eyes share one array of three attachment names, and FrameDuration gives one
            // time per name by index (2, 0.1, 0.1).
            e.LeftAttachment = e.RightAttachment = new[] { "ojo abierto", "ojo medio", "ojo cerrado" };
            e.FrameDuration = new[] { 2f, 0.1f, 0.1f };
        });

        GameObject xp = Ui("ExperienceBar", canvas);
        menu.ExperienceBar = Add<ExperienceBarController>(xp, b =>
        {
            b.Level = Txt("LevelText", xp);
            b.Experience = Txt("ExperienceText", xp);
            b.ExperienceBar = Img("ExperienceFill", xp);
        });

        ui.animatorCanvas = Add<Animator>(canvas);
        ui.animatorCanvasWorld = Add<Animator>(world);
        ui.btnPlay = Btn("ButtonPlay", canvas, ui.StartGame).gameObject;
        ui.btnBuyCharacter = Btn("ButtonBuyCharacter", canvas, ui.btnBuyCharacter_click).gameObject;
        // The price label is a child of the buy button.
        ui.txtDiamondsToBuyCharacter = Txt("DiamondsToBuyCharacter", ui.btnBuyCharacter);
        ui.btnTryWithVideo = Btn("ButtonTryCharacter", canvas, ad.btnTryCharacter_clicked).gameObject;
        ui.btnBack = Btn("ButtonBack", canvas, ui.btnBack_clicked).gameObject;
        // The character prefabs, the same assets the services' CharacterController holds.
        ui.CharactersWorkArroundForStats = CharacterController.Instance.Characters;
        // The flag is the direction passed to ChanginCharacter: false for the left button, true
        // for the right.
        Btn("ButtonLeft", canvas, () => ui.ChanginCharacter(false));
        Btn("ButtonRight", canvas, () => ui.ChanginCharacter(true));
        Btn("ButtonShopWeapons", canvas, ui.ShopWeapons);
        Btn("ButtonShopCharacters", canvas, ui.ShopCharacter);
        Btn("ButtonTestingScene", canvas, ui.TestingScene);
        Btn("ButtonMenu", canvas, ui.Menu);
        Btn("ButtonQuit", canvas, ui.ApplicationQuit);
        Button settings = Btn("ButtonSettings", canvas, null);
        // Settings gets no click handler from Btn; a SceneLoad aimed at SceneNames.Settings is
        // added to the button, and its ChangeScene becomes the listener.
        settings.onClick.AddListener(Add<SceneLoad>(settings.gameObject, s => s.WhatSceneDoYouWantToGo = SceneNames.Settings).ChangeScene);

        SocialButtonController social = Add<SocialButtonController>(Ui("Social", canvas));
        // Achievements and leaderboards buttons are children of the Social object and call its
        // controller.
        Btn("ButtonAchievements", social.gameObject, social.showAchievementsButtonPressed);
        Btn("ButtonLeaderboards", social.gameObject, social.showLeaderboardsButtonPressed);

        PanelGiftsController gifts = Add<PanelGiftsController>(Ui("PanelGifts", canvas));
        Button daily = MenuArt.GiftButton("ButtonDailyGift", gifts.gameObject);
        // Each gift button gets its controller as a component on itself. The click is bound after
        // the controller exists, because the delegate needs that instance.
        gifts.btnDailyGiftController = Add<ButtonDailyGiftController>(daily.gameObject);
        daily.onClick.AddListener(gifts.btnDailyGiftController.button_click);
        Button roulette = MenuArt.GiftButton("ButtonRoulette", gifts.gameObject);
        gifts.btnRouletteController = Add<ButtonRoulettetController>(roulette.gameObject);
        roulette.onClick.AddListener(gifts.btnRouletteController.button_click);

        // The returned bar is not kept here.
        CurrencyBarObject(canvas);

        // The story popup is opened and closed by the canvases' animations.
        GameObject popup = Ui("StoryPopup", canvas);
        // Story play calls the same StartGame as the main Play button.
        Btn("ButtonPlayStory", popup, ui.StartGame);
        Btn("ButtonCloseStory", popup, ui.ClosePopupPlayInStoryMode);

        // The level map: areas side by side in the scroll content, levels numbered in child order.
        GameObject map = Ui("StoryLevelSelector", world);
        ui.LevelController = Add<StoryLevelSelectorController>(map);
        ui.LevelController.Scroll = Add<ScrollRect>(map);
        // The content is Areas × 1000 wide, so 7 × 1000 = 7000 by 600, and the scroll rect gets it
        // as its content.
        RectTransform content = (RectTransform)Ui("Content", map).transform;
        content.sizeDelta = new Vector2(MenuArt.Areas * 1000, 600);
        ui.LevelController.Scroll.content = content;
        // These three sprites are made once and shared by every level button.
        Sprite locked = Blank("LevelLocked"), actual = Blank("LevelActual"), unlocked = Blank("LevelUnlocked");
        // a counts areas and n counts levels across all areas from 1. n grows in the inner loop,
        // so area a holds levels a × 5 + 1 to a × 5 + 5; Area2 (a = 1) holds Level6 to Level10.
        for (int a = 0, n = 1; a < MenuArt.Areas; a++)
        {
            GameObject area = Ui("Area" + (a + 1), content.gameObject);
            ((RectTransform)area.transform).anchoredPosition = new Vector2(a * 1000, 0);
            Add<StoryAreaController>(area);
            for (int l = 0; l < MenuArt.LevelsPerArea; l++, n++)
            {
                Button b = Btn("Level" + n, area, null);
                StoryLevelController level = Add<StoryLevelController>(b.gameObject);
                level.sprLocked = locked;
                level.sprActual = actual;
                level.sprUnlocked = unlocked;
                level.imgBackgound = b.GetComponent<Image>();
                level.txtLevelIndicator = Txt("Level" + n + "Number", b.gameObject);
                level.starsController = Add<StarsIndicatorController>(Ui("Level" + n + "Stars", b.gameObject));
                // Each level has three stars, named LevelnStar1 to LevelnStar3, with n being the
                // level number.
                level.starsController.stars = new GameObject[3];
                for (int s = 0; s < 3; s++) level.starsController.stars[s] = Img("Level" + n + "Star" + (s + 1), level.starsController.gameObject).gameObject;
                // The click goes to the level's own StoryLevelController.
                b.onClick.AddListener(level.onClick);
            }
        }
    }
}

/// <summary>The main menu's placeholder art and the parts it repeats.</summary>
file static class MenuArt
{
    /// <summary>
    /// The level map uses 7 areas of 5 levels each, 35 levels in all.
    /// </summary>
    public const int Areas = 7, LevelsPerArea = 5;

    /// <summary>The featured character: the seven skins and the slots the skin change and the eye blink set.</summary>
    public static SkeletonDataAsset Character() => new SkeletonDataAsset("Character")
        .AddSkins("personaje inicial", "zombie", "momia", "Drácula", "Hombre lobo", "Esqueleto", "frankenstein")
        .AddSlot("dedo", "dedo").AddSlot("socaloManoDerecha", "manoDerecha").AddSlot("vendas", "vendas")
        .AddSlot("ojo", "ojo abierto").AddSlot("ojo atras", "ojo abierto");

    /// <summary>A gift button: its animator and the count-down text under it.</summary>
    public static Button GiftButton(string name, GameObject parent)
    {
        // Btn gets a null handler; the caller binds the click after adding its controller.
        Button b = Btn(name, parent, null);
        Add<Animator>(b.gameObject);
        // The count-down label is named after the button, such as ButtonDailyGiftCountDown.
        Add<CountDownText>(Txt(name + "CountDown", b.gameObject).gameObject);
        return b;
    }
}
