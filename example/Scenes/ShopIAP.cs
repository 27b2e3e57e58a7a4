/*
 * Builds the in-app purchase shop: a ShopIAPController, eight pack tiles under Packs (four coin
 * packs, then four diamond packs, the largest of each marked best price), a currency bar at the
 * root and a back button.
 */
using UnityEngine;
using UnityEngine.UI;
using static Kit;

public static partial class Scenes
{
    /// <summary>The in-app purchase shop: one tile per pack, priced by the store, the currency bar and back.</summary>
    public static void ShopIAP()
    {
        Add<ShopIAPController>(Obj("ShopIAPController"));
        GameObject packs = Ui("Packs");
        // Arguments after the SKU are amount, free bonus, coin or diamond, and best price;
        // Coins_4000 gives 4000 plus 800 free.
        ShopIAPItem(packs, IAPImplementation.SkuCodes.Coins_2000, 2000, 0, true, false);
        ShopIAPItem(packs, IAPImplementation.SkuCodes.Coins_4000, 4000, 800, true, false);
        ShopIAPItem(packs, IAPImplementation.SkuCodes.Coins_10000, 10000, 2000, true, false);
        ShopIAPItem(packs, IAPImplementation.SkuCodes.Coins_20000, 20000, 4000, true, true);
        ShopIAPItem(packs, IAPImplementation.SkuCodes.Diamonds_100, 100, 0, false, false);
        ShopIAPItem(packs, IAPImplementation.SkuCodes.Diamonds_200, 200, 40, false, false);
        ShopIAPItem(packs, IAPImplementation.SkuCodes.Diamonds_500, 500, 100, false, false);
        ShopIAPItem(packs, IAPImplementation.SkuCodes.Diamonds_1000, 1000, 200, false, true);

        CurrencyBarObject(null);

        Button backButton = Btn("ButtonBack", null, null);
        SceneLoad back = Add<SceneLoad>(backButton.gameObject, l => l.WhatSceneDoYouWantToGo = SceneNames.MainMenu);
        // The click calls GoToLastScene, although the SceneLoad's target is set to MainMenu.
        backButton.onClick.AddListener(back.GoToLastScene);
    }

    static void ShopIAPItem(GameObject parent, string sku, int amount, int free, bool coin, bool bestPrice)
    {
        // Every child name ends with the SKU, so the tiles' objects have distinct names.
        GameObject tile = Ui("Pack_" + sku, parent);
        ItemShopIAP item = Add<ItemShopIAP>(tile);
        item.SkuCode = sku;
        item.Amount = amount;
        item.AmountFree = free;
        item.isCoin = coin;
        item.isBestPrice = bestPrice;
        // Every tile gets its own sprite named after the SKU.
        item.sprItem = Blank(sku);
        item.imgItem = Img("Img_" + sku, tile);
        item.goBestPrice = Txt("BestPrice_" + sku, tile, "BEST PRICE").gameObject;
        item.imgCoin = Img("Coin_" + sku, tile).gameObject;
        // Both the coin and the diamond icons are made on every tile; isCoin is set above.
        item.imgDiamond = Img("Diamond_" + sku, tile).gameObject;
        item.txtAmount = Txt("Amount_" + sku, tile);
        item.txtAmountFree = Txt("Free_" + sku, tile);
        item.txtPrice = Txt("Price_" + sku, tile);
        // Buy calls the tile's own item.
        item.btnBuy = Btn("Buy_" + sku, tile, item.btnBuy_click);
    }
}
