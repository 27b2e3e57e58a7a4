/*
 * Builds the weapon and character shop. Two scroll lists fill themselves from the card prefabs
 * built by ShopParts. An inactive WeaponController gets the sellable weapon prefabs. MenuLoader is
 * wired to the lists, tab buttons, popups, panels and sounds. The code panel gets the error popup
 * and its own congratulation view. The same character skeleton asset serves both the character
 * cards and the congratulation character.
 */
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

public static partial class Scenes
{
    /// <summary>
    /// The weapon and character shop: a tab for each list (weapon cards unlocked with diamonds and
    /// upgraded with brains or a video, character cards unlocked with a code), the code panel with
    /// its error and congratulation, the loading panel, the brains and diamonds bar, and the sounds.
    /// </summary>
    public static void Shop()
    {
        MainCamera();
        GameObject canvas = Ui("Canvas");
        SkeletonDataAsset skeleton = ShopParts.CharacterSkeleton();

        // The sliders are active when the scene loads, so their fillers start (and learn the skin
        // names) before MenuLoader.Start fills them.
        GameObject scrolls = Ui("PanelOfScrolls", canvas);
        GameObject weaponSlider = ShopParts.Slider("Weapon", scrolls, ShopParts.WeaponCard(), false);
        GameObject characterSlider = ShopParts.Slider("Character", scrolls, ShopParts.CharacterCard(skeleton), true);

        // The shop sells Shotgun to Grenade (the water gun gets no card); the twelfth, the
        // characters' special weapon, is not for sale.
        GameObject controller = Obj("WeaponController", null, false);
        // The controller's object is created with false.
        WeaponController weapons = Add<WeaponController>(controller);
        // Take keeps the weapon prefabs before the index equal to SpecialWeapon's numeric value.
        weapons.WeaponsList = Weapons.Prefabs().Take((int)WeaponTypes.SpecialWeapon).ToArray();
        // weaponsByLevel gets one slot per weapon sold, all empty at first.
        weapons.weaponsByLevel = new GameObject[weapons.WeaponsList.Length];

        MenuLoader menu = Add<MenuLoader>(Obj("MenuLoader"));
        menu.WeaponSlider = weaponSlider;
        menu.CharacterSlider = characterSlider;
        menu.PanelOfScrolls = scrolls;
        menu.GoWeaponController = controller;
        menu.WeaponButton = Btn("WeaponButton", canvas, menu.ShowWeaponPanel).gameObject;
        menu.CharacterButton = Btn("CharacterButton", canvas, menu.ShowCharacterPanel).gameObject;
        menu.defaultPopup = Ui("DefaultPopUp", canvas);
        // darkPanel (BlockPanel1) and BlockPanel are two objects: the error and code panels each
        // close a different one.
        menu.darkPanel = Ui("BlockPanel1", canvas, false);
        menu.BlockPanel = Ui("BlockPanel", canvas, false);
        menu.loadingPanel = Ui("LoadingPanel", canvas, false);
        menu.loadingFont = Txt("LoadingText", menu.loadingPanel);
        GameObject sounds = Obj("Sounds");
        menu.purchaseSound = Audio(sounds, "Purchase");
        menu.buttonsSound = Audio(sounds, "Button", 0.2f);
        menu.unlockedCharacterSound = Audio(sounds, "CharacterUnlocked", 3f);
        menu.music = Audio(sounds, "ShopMusic", 60f);
        // Shop music loops.
        menu.music.loop = true;

        GameObject error = menu.ErrorPopUP = Ui("ErrorPopUp", canvas, false);
        Txt("ErrorText", error, "Wrong code!");
        // Ok closes the error popup and then the dark panel, in the order the listeners are added.
        Btn("ButtonErrorOk", error, () => menu.ClosePop(error)).onClick.AddListener(() => menu.ClosePop(menu.darkPanel));

        // One object serves as codePanelPopup and serialPanel.
        GameObject panel = menu.codePanelPopup = menu.serialPanel = Ui("CodePanelPopUp", canvas, false);
        CodePanel code = Add<CodePanel>(panel);
        code.Input = Add<InputField>(Ui("CodeInput", panel));
        // One Text is both the InputField's text component and the code panel's textFieldZone.
        code.textFieldZone = code.Input.textComponent = Txt("CodeText", code.Input.gameObject);
        Btn("ButtonEnter", panel, code.unlockCharacter);
        Btn("ButtonClear", panel, code.clear);
        Btn("ButtonDelete", panel, code.delete);
        // Close shuts the code panel and then BlockPanel, not the dark panel that the error popup
        // closes.
        Btn("ButtonClose", panel, () => menu.ClosePop(panel)).onClick.AddListener(() => menu.ClosePop(menu.BlockPanel));
        code.errorPanel = error;
        // CodePanel shows the error popup and the dark panel through these fields.
        code.blockPanel = menu.darkPanel;
        code.congratulationCanvas = Ui("CongratulationCanvas", panel, false);
        // The congratulation panel is shared with MenuLoader and sits inside its own canvas; both
        // are created with false.
        code.congratulationPanel = menu.congratulationPopup = Ui("CongratulationPanel", code.congratulationCanvas, false);
        Txt("CongratulationText", code.congratulationPanel, "Congratulations! You unlocked");
        code.nameOfTheUnlockedCharacter = Txt("UnlockedName", code.congratulationPanel);
        // The unlocked character starts off and gets the shop skeleton, eye blink and
        // ShopCharacterAnimation.
        code.Character = Obj("Character", code.congratulationPanel, false);
        Add<SkeletonAnimation>(code.Character).skeletonDataAsset = skeleton;
        Add<EyeBlink>(code.Character);
        Add<ShopCharacterAnimation>(code.Character);

        CurrencyBarObject(canvas);

        Add<AdsInShop>(Obj("AdsInShop"));
    }
}

file static class ShopParts
{
    /// <summary>A UI prefab: a UI object under a prefab root, so it lives in no scene and Instantiate makes live copies.</summary>
    static GameObject UiPrefab(string name) => Ui(name, Engine.Prefab(name + "Prefab"));

    /// <summary>
    /// Same seven skins as the main menu's, but the slots come from the WeaponAnimations and
    /// PlayerAnimations constants, and the finger and eye slots get null attachments.
    /// </summary>
    public static SkeletonDataAsset CharacterSkeleton() => new SkeletonDataAsset("Character")
        .AddSkins("personaje inicial", "zombie", "momia", "Drácula", "Hombre lobo", "Esqueleto", "frankenstein")
        .AddSlot(WeaponAnimations.SlotFinger, null).AddSlot(WeaponAnimations.SlotRightHand, WeaponAnimations.RightHand)
        .AddSlot(PlayerAnimations.LeftEye, null).AddSlot(PlayerAnimations.RightEye, null);

    /// <summary>A scroll list (WeaponSlider, CharacterSlider) whose content (WeaponContent, CharacterContent) fills itself with copies of the card.</summary>
    public static GameObject Slider(string what, GameObject parent, GameObject card, bool characters)
    {
        // With what as "Weapon" this makes WeaponSlider with a WeaponContent child.
        GameObject slider = Ui(what + "Slider", parent);
        Add<ScrollRect>(slider);
        // The filler gets the card prefab and the characters flag.
        Add<ScrollShopFiller>(Ui(what + "Content", slider), f => { f.button = card; f.characters = characters; });
        return slider;
    }

    public static GameObject WeaponCard()
    {
        GameObject card = UiPrefab("WeaponCard");
        BuyUpgradeButton b = Add<BuyUpgradeButton>(card);
        // The card's SpriteContainer starts with one sprite, DoublePistolCard.
        Add<SpriteContainer>(card).Sprites = new[] { Blank("DoublePistolCard") };
        b.title = Txt("Title", card);
        b.View = Ui("View", card);
        b.imageContainer = Ui("ImageContainer", b.View);
        b.img = Img("WeaponImage", b.imageContainer);
        b.LockGo = Ui("Lock", card);
        // Current attack, range, speed and ammo bars, followed by their next-level ones.
        b.AttributeAttack = Img("Attack", card);
        b.AttributeRange = Img("Range", card);
        b.AttributeSpeed = Img("Speed", card);
        b.AttributeAmmo = Img("Ammo", card);
        b.AttributeAttackNextLvl = Img("AttackNext", card);
        b.AttributeRangeNextLvl = Img("RangeNext", card);
        b.AttributeSpeedNextLvl = Img("SpeedNext", card);
        b.AttributeAmmoNextLvl = Img("AmmoNext", card);
        b.SliderOriginalColor = Color.green;
        // No handler is bound here; the cost, currency icons and video label are children of this
        // button.
        b.BuyButton = Btn("BuyButton", card, null);
        GameObject buy = b.BuyButton.gameObject;
        b.ButtonText = Txt("ButtonText", buy);
        b.brainCost = Txt("Cost", buy);
        b.brainImg = Img("BrainIcon", buy);
        b.diamondImg = Img("DiamondIcon", buy);
        b.txtWatchVideo = Txt("WatchVideo", buy, "Watch a video");
        return card;
    }

    public static GameObject CharacterCard(SkeletonDataAsset skeleton)
    {
        GameObject card = UiPrefab("CharacterCard");
        Add<Image>(card);
        BuyCharacter b = Add<BuyCharacter>(card);
        b.title = Txt("Title", card);
        // The cube prefab is made once and shared by all three stat panels.
        GameObject cube = UiPrefab("Cube");
        Add<Rectangles>(cube, r => { r.Empty = Ui("Empty", cube); r.Filled = Ui("Filled", cube); r.Upgrade = Ui("Upgrade", cube); });
        b.CubesPanelAttack = Cubes("Attack", card, cube);
        b.CubesPanelSpeed = Cubes("Speed", card, cube);
        b.CubesPanelResistance = Cubes("Resistance", card, cube);
        b.LockGo = Ui("Lock", card);
        // Purchase sends this card to the code panel and then opens it, in the order the listeners
        // are added.
        Button purchase = Btn("PurchaseButton", card, b.SendGameObjectToCodePanel);
        purchase.onClick.AddListener(b.EnableCodePanel);
        b.purchaseButton = purchase.gameObject;
        b.SpineSkeleton = Obj("Skeleton", card);
        // Each card's skeleton uses the asset passed in, so all cards share it.
        Add<SkeletonAnimation>(b.SpineSkeleton).skeletonDataAsset = skeleton;
        return card;
    }

    /// <summary>
    /// Each panel starts with an empty cube array and clones from the shared cube prefab.
    /// </summary>
    static GameObject Cubes(string name, GameObject card, GameObject cube) =>
        Add<CreateCuberino>(Ui(name, card), c => { c.CuberinoPrefab = cube; c.ArrayOfCuberinos = new GameObject[0]; }).gameObject;
}
