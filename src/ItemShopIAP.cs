/*
 * Sets up one in-app purchase shop entry on Awake from its inspector fields, and starts the
 * purchase of SkuCode when the buy button is clicked. The price text comes from IAPImplementation,
 * and an empty price disables buying.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ItemShopIAP : MonoBehaviour
{
    public string SkuCode;
    public int Amount;
    public int AmountFree;
    public bool isCoin;
    public bool isBestPrice;
    public string Price;
    public Sprite sprItem;
    public GameObject goBestPrice;
    public GameObject imgCoin, imgDiamond;
    public Text txtAmount, txtAmountFree, txtPrice;
    public Image imgItem;
    public Button btnBuy;

    // Use this for initialization
    void Awake()
    {
        goBestPrice.SetActive(isBestPrice);
        imgCoin.SetActive(isCoin);
        imgDiamond.SetActive(!isCoin);
        // The n0 format groups thousands by the current culture. Where that gives commas, 12500
        // becomes 12,500 and then 12.500.
        txtAmount.text = String.Format("{0:n0}", Amount).Replace(",", ".");

        if (AmountFree == 0)
            txtAmountFree.gameObject.SetActive(false);
        else
            txtAmountFree.text = "+ " + AmountFree + " FREE";

        txtPrice.text = IAPImplementation.Instance.getPrice(SkuCode);

        if (String.IsNullOrEmpty(txtPrice.text))
        {
            txtPrice.text = " - ";
            btnBuy.interactable = false;
        }

        imgItem.sprite = sprItem;
        imgItem.SetNativeSize();
    }

    public void btnBuy_click()
    {
        IAPImplementation.Instance.startPurchase(SkuCode);
    }
}
