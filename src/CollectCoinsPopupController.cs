/*
 * Popup showing a coin amount; both collect buttons, the double one included, only hide the popup
 * here.
 */
using Quasadex.Framework.Popups;
using UnityEngine;
using UnityEngine.UI;

public class CollectCoinsPopupController : SimplePopup
{
    public Button btnCollect;
    public Button btnCollectX2;
    public Text txtCoins;

    void Awake()
    {
        btnCollect.onClick.AddListener(Hide);
        btnCollectX2.onClick.AddListener(Hide);
    }

    public void SetCoins(int coins)
    {
        txtCoins.text = coins.ToString();
    }
}
