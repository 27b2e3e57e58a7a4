/*
 * Builds the game scene's canvas and wires its parts into the controllers passed in, so the game
 * logic can reach the UI. Each object is made with Ui, Img, Txt or Btn and given components
 * through Add, whose lambda fills the new component's fields. Button clicks are bound straight to
 * handler methods on GameController, SuperAttacksController, the new UIButtonEvents and the
 * popups. GsCanvas builds the game UI, effect panels, boss bar and end-of-run panels in order.
 * GsResults builds the endless and story results prefabs for the game-over panel. The continue
 * popup must exist before its two buttons bind to it.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>The game scene's canvas: the game UI (controls, counters, health), the effects panels and the end-of-run panels.</summary>
public static partial class Scenes
{
    static GameObject GsCanvas(GameController gc, SuperAttacksController super, PlayerBehaviour player, EnemySpawn spawn, SkeletonDataAsset character)
    {
        // The root canvas; every panel below hangs from it, except the moon sprite.
        GameObject canvas = Ui("Canvas");
        // The event hub for the pickup and airstrike buttons; it must exist before those buttons
        // bind to its methods.
        UIButtonEvents events = Add<UIButtonEvents>(Ui("UIButtonEvents", canvas));
        GameObject uiObject = Ui("UIController", canvas);
        // The tag lets other code find this object by tag rather than through a field.
        uiObject.tag = "UIController";
        UIController ui = Add<UIController>(uiObject);

        // The game UI: hold-and-release controls (their pointer events call UIButtonEvents), buttons, counters, health and combo.
        gc.GameUI = Ui("GameUI", canvas);
        // Each control has a Pressed image, created with false, and an Unpressed image for
        // ButtonPressed to swap between.
        foreach (string name in new[] { "ButtonLeft", "ButtonRight", "ButtonFire" })
        {
            GameObject control = Ui(name, gc.GameUI);
            Add<Image>(control);
            Add<ButtonPressed>(control, b => { b.Pressed = Img("Pressed", control, false).gameObject; b.Unpressed = Img("Unpressed", control).gameObject; });
            // This runs on every pass, so FireButton ends up holding the last control, ButtonFire.
            super.FireButton = control;
        }
        ui.PickupButton = Add<PickButton>(Btn("PickButton", gc.GameUI, events.PickButtonPressed).gameObject);
        Button airstrike = Btn("AirstrikeButton", gc.GameUI, events.AirStrikeButtonPressed, false);
        ui.AirstrikeButton = airstrike.gameObject;
        // The swapper targets the button's own Image and gets three Airstrike sprites from
        // GsSprites.
        Add<SpriteSwaper>(ui.AirstrikeButton, s => { s.Target = airstrike.GetComponent<Image>(); s.values = GsSprites("Airstrike", 3); });
        Button special = Btn("SpecialAttackButton", gc.GameUI, super.activateSpecialAttack);
        // A second listener, so one click both runs the special attack and tells GameController
        // about it.
        special.onClick.AddListener(gc.OnCharacterSpecialAbilityActivated);
        ui.SuperAttacksButton = super.SpecialAttackButton = special.gameObject;
        super.BtnBuySpecialAttack = Btn("BuySpecialAttackButton", gc.GameUI, super.btnBuySpecialAttack_clicked).gameObject;
        GameObject kills = Ui("KillCounter", gc.GameUI);
        // The kill label starts at "0"; the counter gets its own Animator on the same object.
        ui.KillCounter = Add<AnimatedCounter>(kills, c => { c.counter = Txt("Kills", kills, "0"); c.animator = Add<Animator>(kills); });
        GameObject ammo = Ui("AmmoCounter", gc.GameUI);
        ui.AmmoCounter = Add<AmmoCounter>(ammo, c => { c.counter = Txt("Ammo", ammo); c.DefaultSymbol = "∞"; });
        GameObject health = Ui("HealthBar", gc.GameUI);
        GameObject fill = Ui("HealthFill", health);
        // The fill's Image goes to GameController, while HealthBar gets the player and the fill's
        // CanvasRenderer.
        gc.healthBar = Add<Image>(fill);
        Add<HealthBar>(health, h => { h.Player = player; h.Fill = Add<CanvasRenderer>(fill); });
        GameObject combo = Ui("Combo", gc.GameUI);
        ui.ComboGroup = Add<ComboScript>(combo, c =>
        {
            c.animator = Add<Animator>(combo);
            // The multiplexer is given an array holding only one label, ComboCount.
            c.ComboCounter = Add<CounterMultiplexer>(combo, m => m.counters = new[] { Txt("ComboCount", combo) });
        });

        super.FlashPanel = Img("FlashPanel", canvas, false).gameObject;
        super.OclusionPanel = Img("OclusionPanel", canvas, false).gameObject;
        // The moon has a null parent, so it sits in the world at (6, 3, 5), not on the canvas.
        super.Moon = GsSprite("Moon", null);
        super.Moon.transform.position = new Vector3(6, 3, 5);
        ui.EnemyBossHealthBar = Ui("EnemyBossHealthBar", canvas, false);
        GameObject slider = Ui("BossHealthSlider", ui.EnemyBossHealthBar, false);
        // The boss script gets the slider object and its Image; both it and the bar are created
        // with false.
        Add<EnemyBossHealthBarScript>(ui.EnemyBossHealthBar, b => { b.Slider = slider; b.slider = Add<Image>(slider); });
        Text wave = Txt("HugeWaveText", canvas, "", false);
        Add<Animator>(wave.gameObject);
        // The spawner gets the wave banner, which starts with empty text and has its own Animator.
        spawn.HugeWaveText = wave.gameObject;

        ui.currencyBar = CurrencyBarObject(canvas);

        // The end of a run: results, brains collected (doubled by a video), pause, share and the continue offer.
        GameObject over = Ui("GameOverPanel", canvas);
        // Both results prefabs are built now, so the panel holds one for each mode.
        ui.GameOverPanel = Add<GameOverPanelController>(over, g => { g.PrefabResultsEndless = GsResults(false); g.PrefabResultsStory = GsResults(true); });
        GameObject interstitial = Ui("InterstitialGameLoad", canvas);
        InterstitialGameLoad ads = Add<InterstitialGameLoad>(interstitial);
        GameObject coins = Ui("CollectCoinsPopup", canvas);
        ui.CollectCoinsPanel = Add<CollectCoinsPopupController>(coins, c =>
        {
            // One label is shared by the popup and InterstitialGameLoad, so both write the same
            // brains count.
            c.txtCoins = ads.txtBrainsPickedUp = Txt("BrainsCollected", coins, "0");
            c.btnCollect = Btn("ButtonCollect", coins, null);
            // The doubled collect runs through InterstitialGameLoad, not through the popup.
            c.btnCollectX2 = Btn("ButtonCollectX2", coins, ads.btnDoubleBrains_click);
        });
        GameObject pause = Ui("PausePanel", canvas);
        ui.PausePanel = Add<PausePanel>(pause);
        Btn("ButtonResume", pause, gc.TooglePause);
        Btn("ButtonExitRun", pause, gc.ExitGame);
        GsPauseSliders(pause);
        GameObject share = Ui("SharePanel", canvas);
        ui.SharePanel = Add<SharePanel>(share, p =>
        {
            p.killScoreTag = Txt("ShareScoreTag", share);
            p.txtKills = Txt("ShareKills", share);
            p.MyBestContainer = Ui("MyBest", share);
            p.bestScore = Txt("ShareBest", p.MyBestContainer);
            // p is the SharePanel being set up, so back calls that panel's own Hide.
            p.btnBack = Btn("ButtonShareBack", share, p.Hide).gameObject;
            p.btnShare = Btn("ButtonShare", share, p.btnShare_click).gameObject;
            p.sharePanelPlayer = Ui("SharePanelPlayer", share);
            // The share panel's player uses the same skeleton asset as the character passed in,
            // and SharePanelPlayer gets that SkeletonAnimation.
            SkeletonAnimation skeleton = Add<SkeletonAnimation>(p.sharePanelPlayer, s => s.skeletonDataAsset = character);
            GsEyes(p.sharePanelPlayer);
            Add<SharePanelPlayer>(p.sharePanelPlayer).skeleton = skeleton;
        });
        GameObject cont = Ui("ContinuePopup", canvas, false);
        // continuePopup must be set here first, because the two buttons below bind delegates to
        // that instance.
        gc.continuePopup = Add<ContinuePopup>(cont, p => { p.txtCountDown = Txt("ContinueCountDown", cont); p.animator = Add<Animator>(cont); });
        Btn("ButtonContinueVideo", cont, gc.continuePopup.btnWatchAd_clicked);
        Btn("ButtonContinueCancel", cont, gc.continuePopup.btnCancel_clicked);
        return canvas;
    }

    /// <summary>A results panel prefab: kills, the experience bar counting up, continue and share; the story one adds its title and stars.</summary>
    static GameObject GsResults(bool story)
    {
        // The story flag picks both the prefab name and the controller type, so the two prefabs
        // never share a controller.
        GameObject go = Engine.Prefab(story ? "ResultsStory" : "ResultsEndless");
        // Both branches give the shared base type, so the lines below serve either mode.
        ResultContainerController results = story ? Add<ResultContainerControllerStory>(go) : Add<ResultContainerControllerEndless>(go);
        GameObject bar = Ui("ExperienceBar", go);
        results.ExperienceBar = Add<ExperienceBarController>(bar, b =>
        {
            b.Level = Txt("ResultLevel", bar);
            b.Experience = Txt("ResultExperience", bar);
            b.ExperienceBar = Img("ResultExperienceFill", bar);
        });
        results.txtKills = Txt("ResultKills", go);
        // The continue button is kept, because the story branch puts its label text inside it.
        Button next = Btn("ButtonContinue", go, results.btnContinue_clicked);
        Btn("ButtonResultShare", go, results.btnShare_clicked);
        // Only story results get a title, the continue label and three star images, Star1 to
        // Star3, in a StarsIndicatorController.
        if (results is ResultContainerControllerStory storyResults)
        {
            storyResults.txtTittle = Txt("ResultTitle", go);
            storyResults.txtBtnContinue = Txt("ContinueLabel", next.gameObject);
            GameObject stars = Ui("Stars", go);
            storyResults.StarsIndicator = Add<StarsIndicatorController>(stars, s => s.stars = new[] { Img("Star1", stars).gameObject, Img("Star2", stars).gameObject, Img("Star3", stars).gameObject });
        }
        return go;
    }
}
