/*
 * Tests the weapon shop reached from the main menu. OpenShop sets brains and diamonds in the save
 * before the menu loads, so the cards read those values, then opens the weapons tab and waits for
 * it. Upgrades spend brains, or follow a rewarded video that grants brains, and store the new
 * level. Unlocks spend diamonds, or load ShopIAP when there are too few. WeaponStats.lvlUP is
 * checked on its own, and the card list is checked for order and content.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Android;
using Xunit;

/// <summary>Issue 12: the weapon shop unlocks weapons with diamonds and upgrades them with brains or a video.</summary>
public class WeaponShopTests : GameTest
{
    /// <summary>The shop's weapon tab, opened as the main menu opens it, after the player's data is set.</summary>
    void OpenShop(int brains = 1000, int diamonds = 1000)
    {
        StartServices();
        SaveData.Instance.Data.brains = brains;
        SaveData.Instance.Data.diamonds = diamonds;
        Application.LoadLevel("MainMenu");
        Engine.Step();
        Tap("ButtonShopWeapons");
        // The 1.1-second wait lets the tab finish opening before the cards are read.
        Wait(1.1f);
    }

    static BuyUpgradeButton Card(WeaponTypes type) => Find<BuyUpgradeButton>(type.ToString());

    [Fact]
    public void UpgradingAnUnlockedWeaponTakesItsCostAndStoresTheNextLevelWithItsStats()
    {
        OpenShop(brains: 120);
        BuyUpgradeButton pistol = Card(WeaponTypes.Pistol);
        // Show prints the scene's UI as text, and carriage returns are dropped so the match holds
        // with either line ending. The pistol's upgrade costs 50 brains.
        Assert.Contains("Title: Pistol\n[BuyButton]\nButtonText: Upgrade\nCost: 50", Show().Replace("\r", ""));

        pistol.BuyButton.onClick.Invoke();

        // 120 - 50 leaves 70 brains. Level 1 damage of 16 fills the attack bar to 16/40 = 0.4,
        // checked to three places.
        Assert.Equal(70, SaveData.Instance.Data.brains);
        Assert.Equal(1, pistol.TheStatsOfThisWeapon.level);
        Assert.Equal(16f, pistol.TheStatsOfThisWeapon.damage);
        Assert.Equal(16f / 40f, pistol.AttributeAttack.fillAmount, 3);
        // Restart reloads the save, so both the level and the brains must have been saved.
        Restart();
        StartServices();
        Assert.Equal(1, SaveData.Instance.Data.levelWeapons[(int)WeaponTypes.Pistol]);
        Assert.Equal(70, SaveData.Instance.Data.brains);
    }

    [Fact]
    public void LevelUpRecomputesStatsFromBaseToMaxAndIgnoresLevelsPastTheTop()
    {
        WeaponStats s = new GameObject("Weapon").AddComponent<WeaponStats>();
        // On a new WeaponStats, level 2 gives damage 46 and the other stats shown. Level 6 changes
        // nothing because it is past the top. Level 0 brings back the base values, while level
        // stays 2.
        s.lvlUP(2);
        Assert.Equal((46f, 22f, 0.34f, 15f, 2), (s.damage, s.range, s.rateOfFire, s.ammo, s.level));
        s.lvlUP(6);
        Assert.Equal((46f, 2), (s.damage, s.level));
        s.lvlUP(0);
        Assert.Equal((10f, 10f, 0.5f, 5f, 2), (s.damage, s.range, s.rateOfFire, s.ammo, s.level));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void UnlockingTakesTheDiamondsOrOpensTheStore(bool enough)
    {
        OpenShop(diamonds: enough ? 100 : 29);
        BuyUpgradeButton shotgun = Card(WeaponTypes.Shotgun);
        // A locked shotgun shows its unlock level, a 30-diamond cost and a black image. With 100
        // diamonds the unlock leaves 70 and relabels the card; with 29 the store scene opens and
        // nothing is spent.
        Assert.Equal(("Unlock at LVL 3", "Unlock NOW!", "30", Color.black), (shotgun.title.text, shotgun.ButtonText.text, shotgun.brainCost.text, shotgun.img.color));

        shotgun.BuyButton.onClick.Invoke();
        Engine.Step();

        Assert.Equal(enough ? "Shop" : "ShopIAP", Scene);
        Assert.Equal(enough ? 70 : 29, SaveData.Instance.Data.diamonds);
        Assert.Equal(enough, SaveData.Instance.Data.unLockedWeapons[(int)WeaponTypes.Shotgun]);
        if (enough) Assert.Equal(("Shotgun", "Upgrade", false), (shotgun.title.text, shotgun.ButtonText.text, shotgun.LockGo.activeSelf));
    }

    [Fact]
    public void WithTooFewBrainsTheVideoGrants300BrainsAndThenTheUpgrade()
    {
        OpenShop(brains: 10);
        BuyUpgradeButton pistol = Card(WeaponTypes.Pistol);
        // With 10 brains the card offers a video. After it, 10 + 300 - 50 = 260 brains remain and
        // the pistol is level 1.
        Assert.True(pistol.txtWatchVideo.gameObject.activeSelf);

        pistol.BuyButton.onClick.Invoke();
        Engine.Step();

        Assert.Contains("YOUR_SHOP_REWARDED_AD_UNIT_ID", JavaActivityHandler.ShownAds);
        Assert.Equal(260, SaveData.Instance.Data.brains);
        Assert.Equal(1, SaveData.Instance.Data.levelWeapons[(int)WeaponTypes.Pistol]);
    }

    [Fact]
    public void CardsFollowTheUnlockLevelAndLeaveOutTheWaterGun()
    {
        OpenShop();
        BuyUpgradeButton[] cards = Find("WeaponContent").GetComponentsInChildren<BuyUpgradeButton>();
        int[] levels = cards.Select(c => c.TheStatsOfThisWeapon.levelToUnlock).ToArray();

        // There are ten cards, none for the water gun, sorted by unlock level, and the third card
        // is the grenade.
        Assert.Equal(10, cards.Length);
        Assert.DoesNotContain(cards, c => c.TheStatsOfThisWeapon.type == WeaponTypes.Water);
        Assert.Equal(levels.OrderBy(l => l), levels);
        Assert.Equal("Grenade", cards[2].name);
    }
}
