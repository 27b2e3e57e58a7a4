/*
 * Drives one weapon's shop entry, filling its name, four stat bars and buy button from a
 * WeaponStats object and the saved progress in SaveData. The TheStatsOfThisWeapon setter must run
 * first, since every other method reads that object. buttonSetter and setImg build the view, and
 * setImg also chooses the click handler: purchaseWeapon (diamonds) for a locked weapon or
 * purchaseUpgrade (brains) for an unlocked one. Both purchases write SaveData, save it and rebuild
 * the view, while FixedUpdate keeps the cost or video prompt in step with the brain balance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using Spine.Unity;

public class BuyUpgradeButton : MonoBehaviour
{
    /// <summary>
    /// The upgraded copy is cloned only on the first assignment and kept across later ones.
    /// </summary>
    private WeaponStats theStatsOfThisWeapon = null, theStatsOfThisWeaponUpgraded = null;
    public WeaponStats TheStatsOfThisWeapon
    {
        get
        {
            return theStatsOfThisWeapon;
        }
        set
        {
            theStatsOfThisWeapon = value;
            // Renames the assigned stats object after its type, so in the hierarchy it reads as
            // the current values.
            theStatsOfThisWeapon.name = theStatsOfThisWeapon.type.ToString() + " Current Values";

            if (theStatsOfThisWeaponUpgraded == null)
            {
                theStatsOfThisWeaponUpgraded = theStatsOfThisWeapon.Clone();
                theStatsOfThisWeaponUpgraded.gameObject.name = theStatsOfThisWeapon.type.ToString() + " Next Values";
            }
        }
    }

    public Text title;
    public Text brainCost;
    public Image img;
    public Image brainImg, diamondImg;
    public GameObject LockGo;

    public GameObject View;
    public GameObject imageContainer;
    public Button BuyButton;
    public Text ButtonText;

    private int counter = 0;

    public Image AttributeAttack, AttributeRange, AttributeSpeed, AttributeAmmo;
    public Image AttributeAttackNextLvl, AttributeRangeNextLvl, AttributeSpeedNextLvl, AttributeAmmoNextLvl;
    public Color SliderOriginalColor;
    public Text txtWatchVideo;

    Vector3 tempVec3 = Vector3.zero;
    public static int MaxOfCubes = 6;

    /// <summary>
    /// Zeroing all eight bars matters for a locked weapon, which gets no next-level pass, so its
    /// next-level bars show empty instead of stale values.
    /// </summary>
    public void ResetSliders()
    {
        AttributeAttack.fillAmount = 0;
        AttributeRange.fillAmount = 0;
        AttributeSpeed.fillAmount = 0;
        AttributeAmmo.fillAmount = 0;

        AttributeAttackNextLvl.fillAmount = 0;
        AttributeRangeNextLvl.fillAmount = 0;
        AttributeSpeedNextLvl.fillAmount = 0;
        AttributeAmmoNextLvl.fillAmount = 0;
    }

    public void buttonSetter()
    {
        title.text = WeaponNames.GetName(theStatsOfThisWeapon.type);

        theStatsOfThisWeapon.lvlUP(theStatsOfThisWeapon.level);

        CheckMaxLevelWeapon();

        if (!SaveData.Instance.Data.unLockedWeapons[(int)theStatsOfThisWeapon.type])
        {
            //If the weapon is locked
            SetToGrey();
        }
        else
        {
            //If the weapon is unlocked
            SetToNormal();
        }

        CalculateFilledSlider();
        CheckToShowUpgradeFree();
    }

    /// <summary>
    /// For an unlocked weapon it shows the cost and an Upgrade label when brains suffice, otherwise
    /// blanks both and shows the watch-video text; a locked weapon only has the video text hidden,
    /// so the diamond price from setImg stays.
    /// </summary>
    private void CheckToShowUpgradeFree()
    {
        if (!SaveData.Instance.Data.unLockedWeapons[(int)theStatsOfThisWeapon.type])
        {
            txtWatchVideo.gameObject.SetActive(false);
        }
        else
        {
            if (SaveData.Instance.Data.brains >= theStatsOfThisWeapon.brainCost)
            {
                brainCost.text = theStatsOfThisWeapon.brainCost.ToString();
                ButtonText.text = "Upgrade";
                brainImg.gameObject.SetActive(true);
                txtWatchVideo.gameObject.SetActive(false);
            }
            else
            {
                brainImg.gameObject.SetActive(false);
                ButtonText.text = string.Empty;
                brainCost.text = string.Empty;
                brainImg.gameObject.SetActive(false);
                txtWatchVideo.gameObject.SetActive(true);
            }
        }

    }

    public void CalculateFilledSlider()
    {
        ResetSliders();

        AttributeAttack.fillAmount = theStatsOfThisWeapon.damage / theStatsOfThisWeapon.damageMax;
        AttributeRange.fillAmount = theStatsOfThisWeapon.range / theStatsOfThisWeapon.rangeMax;
        // Speed is inverted, maximum over current, so a smaller rateOfFire fills more:
        // rateOfFireMax 0.2 with rateOfFire 0.5 gives 0.4, and rateOfFire 0.2 gives a full bar.
        AttributeSpeed.fillAmount = theStatsOfThisWeapon.rateOfFireMax / theStatsOfThisWeapon.rateOfFire;
        AttributeAmmo.fillAmount = theStatsOfThisWeapon.ammo / theStatsOfThisWeapon.ammoMax;

        //if weapon is unlock the show next level stats
        if (SaveData.Instance.Data.unLockedWeapons[(int)theStatsOfThisWeapon.type])
        {
            CalculateFilledSliderAtTheNextLevel();
        }
    }

    private void SetToGrey()
    {
        AttributeAttack.color = Color.grey;
        AttributeRange.color = Color.grey;
        AttributeSpeed.color = Color.grey;
        AttributeAmmo.color = Color.grey;
    }

    private void SetToNormal()
    {
        AttributeAttack.color = SliderOriginalColor;
        AttributeRange.color = SliderOriginalColor;
        AttributeSpeed.color = SliderOriginalColor;
        AttributeAmmo.color = SliderOriginalColor;
    }

    /// <summary>
    /// Works on a clone so the shown weapon keeps its level; the clone is levelled one step up,
    /// read into the next-level bars, then its GameObject is destroyed so each call leaves no extra
    /// object.
    /// </summary>
    public void CalculateFilledSliderAtTheNextLevel()
    {
        WeaponStats tempWeaponStat = this.theStatsOfThisWeapon.Clone();
        tempWeaponStat.lvlUP(tempWeaponStat.level + 1);

        AttributeAttackNextLvl.fillAmount = tempWeaponStat.damage / tempWeaponStat.damageMax;
        AttributeRangeNextLvl.fillAmount = tempWeaponStat.range / tempWeaponStat.rangeMax;
        AttributeSpeedNextLvl.fillAmount = tempWeaponStat.rateOfFireMax / tempWeaponStat.rateOfFire;
        AttributeAmmoNextLvl.fillAmount = tempWeaponStat.ammo / tempWeaponStat.ammoMax;
        Destroy(tempWeaponStat.gameObject);
    }

    public void setImg(Sprite sp)
    {
        // The DoublePistol ignores the passed sprite and takes the first one from its
        // SpriteContainer.
        if (theStatsOfThisWeapon.type == WeaponTypes.DoublePistol)
        {
            //Auto Pistol Double Image Handling
            sp = GetComponent<SpriteContainer>().Sprites[0];
        }
        

        img.sprite = sp;
        img.SetNativeSize();
        
        RectTransform containerRect = imageContainer.GetComponent<RectTransform>();
        RectTransform panelRectt = View.GetComponent<RectTransform>();

        if (containerRect.rect.width * imageContainer.transform.localScale.x > panelRectt.rect.width)
        {
            float diff = containerRect.rect.width * imageContainer.transform.localScale.x - panelRectt.rect.width;
            float percentageOverMax;

            // The overflow is a fraction of the panel width plus a 0.08 margin: a 500-wide
            // container in a 400-wide panel gives 100 / 400 + 0.08 = 0.33, so scale 1 becomes 0.67
            // and the width 335.
            percentageOverMax = diff / panelRectt.rect.width;
            percentageOverMax += 0.08f;

            // rect.width ignores localScale, so the width is taken at the current scale and a
            // container already shrunk to fit is left as it is.
            tempVec3 = imageContainer.transform.localScale;

            // Only x and y shrink, by the same factor, so the picture keeps its aspect ratio.
            tempVec3.x -= tempVec3.x * percentageOverMax;
            tempVec3.y -= tempVec3.y * percentageOverMax;

            imageContainer.transform.localScale = tempVec3;
        }

        // A repeated call, as from purchaseWeapon after an unlock, swaps the handler instead of
        // adding a second one.
        BuyButton.onClick.RemoveAllListeners();

        if (!SaveData.Instance.Data.unLockedWeapons[(int)theStatsOfThisWeapon.type])
        {
            //WEAPON IS LOCKED                        

            img.color = Color.black;
            LockGo.SetActive(true);
            diamondImg.gameObject.SetActive(true);
            brainImg.gameObject.SetActive(false);
            // Overwrites the weapon name set by buttonSetter; if buttonSetter runs afterwards, the
            // name comes back.
            title.text = "Unlock at LVL " + theStatsOfThisWeapon.levelToUnlock;
            ButtonText.text = "Unlock NOW!";
            brainCost.text = theStatsOfThisWeapon.DiamondsToUnlock.ToString();
            BuyButton.onClick.AddListener(purchaseWeapon);
        }
        else
        {
            //WEAPON IS UNLOCKED

            LockGo.SetActive(false);
            img.color = Color.white;
            diamondImg.gameObject.SetActive(false);
            brainImg.gameObject.SetActive(true);
            BuyButton.onClick.AddListener(purchaseUpgrade);
            CheckToShowUpgradeFree();
        }

        img.SetNativeSize();
    }

    public void purchaseWeapon()
    {
        // Without enough diamonds the player is sent to the ShopIAP scene instead.
        if (SaveData.Instance.Data.diamonds >= theStatsOfThisWeapon.DiamondsToUnlock)
        {
            //If enough diamonds

            SaveData.Instance.Data.diamonds -= theStatsOfThisWeapon.DiamondsToUnlock;
            SaveData.Instance.Data.unLockedWeapons[(int)theStatsOfThisWeapon.type] = true;
            // After saving, buttonSetter and setImg redraw the entry as unlocked and switch the
            // button to purchaseUpgrade; img.sprite is passed back so the same picture stays.
            SaveData.Instance.Save();

            buttonSetter();
            setImg(img.sprite);
        }
        else
        {
            SceneManager.LoadScene("ShopIAP");
        }
    }

    public void purchaseUpgrade()
    {

        if (SaveData.Instance.Data.brains >= theStatsOfThisWeapon.brainCost)
        {
            SaveData.Instance.Data.brains -= theStatsOfThisWeapon.brainCost;
            MenuLoader.Get().PurchaseSound();
            theStatsOfThisWeapon.level++;
            theStatsOfThisWeapon.lvlUP(theStatsOfThisWeapon.level);
            SaveData.Instance.Data.levelWeapons[(int)theStatsOfThisWeapon.type] = theStatsOfThisWeapon.level;
            // The title becomes the enum name here, and the buttonSetter call at the end replaces
            // it with the WeaponNames name.
            title.text = theStatsOfThisWeapon.type.ToString();

            CalculateFilledSlider();
            CheckMaxLevelWeapon();
            SaveData.Instance.Save();
        }
        else
        {
            //Show Video            
            AdsInShop.UpgradeFreeCallback = purchaseUpgrade;
            AdsInShop.Instance.ShowShopUpgradeWeapongFreeVideoReward();
        }
        // Runs on both paths, so the view is refreshed whether or not the upgrade happened.
        buttonSetter();
    }

    private void CheckMaxLevelWeapon()
    {
        // The check is at-or-above, so a level pushed past maxlevel still counts as capped;
        // nothing in this class shows the button again.
        if (theStatsOfThisWeapon.level >= theStatsOfThisWeapon.maxlevel)
        {
            BuyButton.gameObject.SetActive(false);
            ButtonText.text = "Max Level!";
        }
    }

    /// <summary>
    /// Runs every physics step so the cost or video prompt follows the brain balance even without a
    /// purchase on this entry.
    /// </summary>
    private void FixedUpdate()
    {
        CheckToShowUpgradeFree();
    }
}
