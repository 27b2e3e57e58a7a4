/*
 * Owns the claim panels of the daily gift scene and forwards its buttons to
 * DailyGiftController.Instance. Awake hides every panel and preloads a rewarded ad. The plain
 * collect button grants the reward once. The doubled and next-day buttons first show that ad and
 * call ConsumeDouble or ConsumeNext only from its first callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyGiftUIController : MonoBehaviour
{
    public static DailyGiftUIController Instance;

    public Text txtDay;
    public Text txtRewardAmount;
    public Image imgPrice;
    public GameObject PanelCurrencyCollect;
    public GameObject PanelItemCollect;
    public GameObject PanelNextDayCollect;
    void Awake()
    {
        Instance = this;
        DisableAllPanels();
       // Hiding the panels in Awake runs before DailyGiftController.Start, which may then reopen
       // one through UpdateClaimPanelUI.
       if(AdsImplementation.Instance != null) AdsImplementation.Instance.LoadRewarded("YOUR_DAILY_GIFT_REWARDED_AD_UNIT_ID");
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void btnCollect_clicked()
    {
        DailyGiftController.Instance.Consume(1);
    }

    public void btnCollectX2_clicked()
    {
        // With no ad service instance, the button does nothing. The empty second callback also
        // leaves the gift unclaimed.
        if (AdsImplementation.Instance != null)
            AdsImplementation.Instance.ShowRewarded("YOUR_DAILY_GIFT_REWARDED_AD_UNIT_ID", () =>
            {
                DailyGiftController.Instance.ConsumeDouble();
            }, () => { });
    }

    public void btnCollectNext_clicked()
    {
        if (AdsImplementation.Instance != null)
            AdsImplementation.Instance.ShowRewarded("YOUR_DAILY_GIFT_REWARDED_AD_UNIT_ID", () =>
            {
                DailyGiftController.Instance.ConsumeNext();
            }, () => { });
    }

    /// <summary>
    /// Opens the currency panel, with "+Amount", for coins and diamonds, and the item panel for
    /// anything else. The other panel is not closed here, so this relies on DisableAllPanels having
    /// run first.
    /// </summary>
    public void UpdateClaimPanelUI(int day, DailyGiftItem item)
    {
        txtDay.text = "Day " + day;
        if (item.IsCurrency)
        {
            txtRewardAmount.text = "+" + item.Amount;
            PanelCurrencyCollect.SetActive(true);
        }
        else
        {
            txtRewardAmount.text = string.Empty;
            PanelItemCollect.SetActive(true);
        }
        imgPrice.sprite = item.SprToShow;
    }

    /// <summary>
    /// In the next day there has only one option to collect
    /// </summary>
    public void ActivateNextDayNow(int day, DailyGiftItem item)
    {
        PanelItemCollect.SetActive(false);
        PanelCurrencyCollect.SetActive(false);
        PanelNextDayCollect.SetActive(true);
        txtRewardAmount.text = "+" + item.Amount;
        txtDay.text = "Day " + day;

        imgPrice.sprite = item.SprToShow;
    }

    public void DisableAllPanels()
    {
        PanelItemCollect.SetActive(false);
        PanelCurrencyCollect.SetActive(false);
        PanelNextDayCollect.SetActive(false);
    }
    public void DisableCollectInformation()
    {
        txtDay.gameObject.SetActive(false);
        imgPrice.gameObject.SetActive(false);
        txtRewardAmount.gameObject.SetActive(false);
    }
}
