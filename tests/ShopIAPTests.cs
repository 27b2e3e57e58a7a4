/*
 * Checks the in-app shop through JavaActivityHandler, which takes prices, records calls and
 * purchases, and completes them on request. A pack's currency is added only once its purchase
 * completes, and it survives a restart. Tiles without a price show " - " and cannot be bought.
 * Each SKU sent to IAPImplementation.GrantPurchase adds its own amount. Data always reads the
 * current SaveData instance, so it follows a Restart.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Android;
using UnityEngine.UI;
using Xunit;
using Sku = IAPImplementation.SkuCodes;

public class ShopIAPTests : GameTest
{
    static PlayerData Data => SaveData.Instance.Data;

    [Fact]
    public void ADiamondPackIsGrantedAndSavedOnlyOncePaid()
    {
        JavaActivityHandler.Prices[Sku.Diamonds_200] = "1,99 €";
        StartAt("MainMenu");
        Tap("ButtonShopIAP");
        Assert.Equal("ShopIAP", Scene);
        Assert.Contains("hideBanner", JavaActivityHandler.Calls);
        Assert.Equal("1,99 €", Find<Text>("Price_" + Sku.Diamonds_200).text);
        int diamonds = Data.diamonds;

        // Tapping Buy only starts the purchase, so after a second of waiting the diamonds must
        // still be unchanged until CompletePurchase answers.
        Assert.True(Tap("Buy_" + Sku.Diamonds_200));
        Wait(1);
        Assert.Equal(diamonds, Data.diamonds);
        Assert.True(JavaActivityHandler.CompletePurchase(Sku.Diamonds_200));
        Wait(0.1f);
        // Diamonds_200 grants 240, the same amount the theory below lists, and the label must show
        // the same sum.
        Assert.Equal(diamonds + 240, Data.diamonds);
        Assert.Equal((diamonds + 240).ToString(), Find<Text>("TxtDiamonds").text);
        Tap("ButtonBack");
        Assert.Equal("MainMenu", Scene);

        // Restart and StartServices reload the save, so the 240 must have been written to it and
        // not only held in memory.
        Restart();
        StartServices();
        Assert.Equal(diamonds + 240, Data.diamonds);
    }

    [Fact]
    public void TilesShowTheirPacksAndWithoutAPriceCannotBeBought()
    {
        StartAt("ShopIAP");
        Assert.Equal("10.000", Find<Text>("Amount_" + Sku.Coins_10000).text);
        Assert.Equal("+ 2000 FREE", Find<Text>("Free_" + Sku.Coins_10000).text);
        Assert.False(Find("Free_" + Sku.Coins_2000).activeSelf);
        Assert.True(Find("Coin_" + Sku.Coins_2000).activeSelf);
        Assert.False(Find("Diamond_" + Sku.Coins_2000).activeSelf);
        Assert.True(Find("Diamond_" + Sku.Diamonds_100).activeSelf);
        Assert.True(Find("BestPrice_" + Sku.Diamonds_1000).activeSelf);
        Assert.False(Find("BestPrice_" + Sku.Diamonds_500).activeSelf);
        // No price was set in this test, so every tile, found among the children of all scene
        // objects, shows " - " with its buy button off.
        foreach (ItemShopIAP item in Engine.SceneObjects().SelectMany(go => go.GetComponentsInChildren<ItemShopIAP>()))
        {
            Assert.Equal(" - ", item.txtPrice.text);
            Assert.False(item.btnBuy.interactable);
        }
        Assert.False(Tap("Buy_" + Sku.Coins_2000));
        Assert.Empty(JavaActivityHandler.Purchases);
    }

    /// <summary>
    /// Each row gives the brains and diamonds added. Coins SKUs add brains. Coins_4000 adds 4800
    /// and Diamonds_500 adds 600, a fifth on top. Coins_2000 and Diamonds_100 get no bonus, and an
    /// unknown SKU changes nothing.
    /// </summary>
    [Theory]
    [InlineData(Sku.Coins_2000, 2000, 0)]
    [InlineData(Sku.Coins_4000, 4800, 0)]
    [InlineData(Sku.Coins_10000, 12000, 0)]
    [InlineData(Sku.Coins_20000, 24000, 0)]
    [InlineData(Sku.Diamonds_100, 0, 100)]
    [InlineData(Sku.Diamonds_200, 0, 240)]
    [InlineData(Sku.Diamonds_500, 0, 600)]
    [InlineData(Sku.Diamonds_1000, 0, 1200)]
    [InlineData("coins_999", 0, 0)]
    public void APaidSkuGrantsItsPackWithTheBonus(string sku, int brains, int diamonds)
    {
        StartServices();
        (int b, int d) = (Data.brains, Data.diamonds);
        Engine.SendMessage("IAPImplementation", "GrantPurchase", sku);
        Assert.Equal((b + brains, d + diamonds), (Data.brains, Data.diamonds));
    }
}
