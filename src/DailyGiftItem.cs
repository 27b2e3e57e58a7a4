/*
 * One day cell in the daily gift calendar. It holds the reward type and amount, and switches its
 * look between Today, Next Day, Claimed and a numbered future day when DailyGiftController calls
 * the Set methods.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class DailyGiftItem : MonoBehaviour
{
    public ItemDailyGiftType Type;
    public int Amount;
    public Sprite SprToShow;
    public Image ImgIcon;
    public Text TxtAmount;
    public Text TxtTitle;
    public Image ImgSelected;
    public Color ColorDisable;
    public Color ColorDisableOutline;
    public bool IsCurrency { get { return Type == ItemDailyGiftType.Coins || Type == ItemDailyGiftType.Diamonds; } }
    public Action onUnlockCallback;
    // Use this for initialization

    void Awake()
    {
        // Copying the icon sprite lets DailyGiftUIController show the same image on the claim
        // panel through SprToShow.
        SprToShow = ImgIcon.sprite;
    }
    void Start ()
    {
        // Only coins and diamonds show an amount; for example, Amount 50 shows "+50". Other types
        // leave the text empty.
        if (IsCurrency)
            TxtAmount.text = "+" + Amount;
        else
            TxtAmount.text = string.Empty;
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void SetToday()
    {
        ImgSelected.gameObject.SetActive(true);
        TxtTitle.text = "Today";
    }
    public void SetNextDay()
    {
        ImgSelected.gameObject.SetActive(true);
        TxtTitle.text = "Next Day";
    }
    public void SetConsumed()
    {
        ImgSelected.gameObject.SetActive(false);
        TxtTitle.text = "Claimed";
        TxtTitle.GetComponent<Outline>().effectColor = ColorDisableOutline;
        TxtTitle.color = ColorDisable;
        ImgIcon.color = ColorDisable;
        TxtAmount.color = ColorDisable;
        TxtAmount.GetComponent<Outline>().effectColor = ColorDisableOutline;
    }
    public void SetToConsume(int day)
    {
        ImgSelected.gameObject.SetActive(false);
        TxtTitle.text = "Day " + day;
    }
}
