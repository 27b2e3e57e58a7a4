/*
 * Builds the daily gift scene on one canvas. There is a calendar cell for each row of GiftDays,
 * and each cell's DailyGiftItem gets that row's type and amount plus its icon, texts and selection
 * image. A claim panel follows, with three alternative button panels whose buttons call the
 * DailyGiftUIController handlers. The scene ends with the shared currency bar and a back button to
 * the main menu. The controller's items array is filled in day order, so the item for day n sits
 * at index n - 1.
 */
using UnityEngine;
using UnityEngine.UI;
using static Kit;

public static partial class Scenes
{
    /// <summary>The fifteen days of gifts: day 3 and 14 give a character (the controller's rule), one chest, one weapon.</summary>
    static readonly (ItemDailyGiftType type, int amount)[] GiftDays =
    {
        (ItemDailyGiftType.Coins, 100), (ItemDailyGiftType.Diamonds, 5), (ItemDailyGiftType.Character, 0),
        (ItemDailyGiftType.Coins, 200), (ItemDailyGiftType.Chest, 0), (ItemDailyGiftType.Diamonds, 10),
        (ItemDailyGiftType.Coins, 300), (ItemDailyGiftType.Weapon, 0), (ItemDailyGiftType.Coins, 400),
        (ItemDailyGiftType.Diamonds, 15), (ItemDailyGiftType.Coins, 500), (ItemDailyGiftType.Coins, 600),
        (ItemDailyGiftType.Diamonds, 20), (ItemDailyGiftType.Character, 0), (ItemDailyGiftType.Coins, 1000),
    };

    /// <summary>The daily gift calendar, its claim panels, the currency bar and the way back.</summary>
    public static void DailyGift()
    {
        MainCamera();
        GameObject canvas = Ui("Canvas");
        DailyGiftController gifts = Add<DailyGiftController>(Obj("DailyGiftController"));
        gifts.sndCoins = Clip("Coins");
        // Sized from GiftDays, so adding or removing a row in the table adds or removes a calendar
        // cell without other changes here.
        gifts.items = new DailyGiftItem[GiftDays.Length];
        for (int i = 0; i < GiftDays.Length; i++)
        {
            // Day names are 1-based: index 0 becomes "Day1", and every child of the cell is named
            // from it, such as "Day1Icon" and "Day1Amount".
            string day = "Day" + (i + 1);
            GameObject cell = Ui(day, canvas);
            gifts.items[i] = Add<DailyGiftItem>(cell, item =>
            {
                (item.Type, item.Amount) = GiftDays[i];
                item.ImgIcon = Img(day + "Icon", cell);
                item.TxtAmount = Txt(day + "Amount", cell);
                item.TxtTitle = Txt(day + "Title", cell);
                Add<Outline>(item.TxtAmount.gameObject);
                Add<Outline>(item.TxtTitle.gameObject);
                item.ImgSelected = Img(day + "Selected", cell, false);
                item.ColorDisable = Color.grey;
                // Disabled days use grey text with a darker grey outline, which is why both texts
                // above get an Outline component.
                item.ColorDisableOutline = new Color(0.2f, 0.2f, 0.2f);
            });
        }

        DailyGiftUIController ui = Add<DailyGiftUIController>(Ui("DailyGiftUIController", canvas));
        GameObject claim = ui.gameObject;
        ui.txtDay = Txt("ClaimDay", claim);
        ui.txtRewardAmount = Txt("ClaimAmount", claim);
        ui.imgPrice = Img("ClaimImage", claim);
        ui.PanelCurrencyCollect = Ui("PanelCurrencyCollect", claim);
        // The currency panel offers a normal and a doubled collect, while the item panel below has
        // only the normal one. Both buttons named "ButtonCollect" call the same handler, and the
        // different parents keep their names apart.
        Btn("ButtonCollect", ui.PanelCurrencyCollect, ui.btnCollect_clicked);
        Btn("ButtonCollectX2", ui.PanelCurrencyCollect, ui.btnCollectX2_clicked);
        ui.PanelItemCollect = Ui("PanelItemCollect", claim);
        Btn("ButtonCollect", ui.PanelItemCollect, ui.btnCollect_clicked);
        ui.PanelNextDayCollect = Ui("PanelNextDayCollect", claim);
        Btn("ButtonCollectNextDay", ui.PanelNextDayCollect, ui.btnCollectNext_clicked);

        CurrencyBarObject(canvas);
        // The back button is the only exit wired here: clicking it calls ChangeScene, which goes
        // to the main menu scene set on the SceneLoad.
        SceneLoad back = Add<SceneLoad>(Ui("ButtonBack", canvas), s => s.WhatSceneDoYouWantToGo = SceneNames.MainMenu);
        Add<Image>(back.gameObject);
        Add<Button>(back.gameObject).onClick.AddListener(back.ChangeScene);
    }
}
