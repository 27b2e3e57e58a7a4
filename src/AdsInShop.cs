/*
 * Rewarded-video hook for the shop. Start preloads the shop unit. When that unit is shown, its
 * success callback adds 300 brains and then runs UpgradeFreeCallback if other code has set it.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdsInShop : MonoBehaviour
{
    public static AdsInShop Instance;
    /// <summary>
    /// Static so another script can set it; it runs after the brains are credited, and a null value
    /// is skipped.
    /// </summary>
    public static Action UpgradeFreeCallback;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if(AdsImplementation.Instance != null)
        {
            AdsImplementation.Instance.LoadRewarded("YOUR_SHOP_REWARDED_AD_UNIT_ID");
        }
    }

    public void ShowShopMoreBrainsVideoReward()
    {        
       
    }

    public void ShowShopUpgradeWeapongFreeVideoReward()
    {
        if (AdsImplementation.Instance != null)
        {
            AdsImplementation.Instance.ShowRewarded("YOUR_SHOP_REWARDED_AD_UNIT_ID",
                () => {

                    //collect reward here
                    SaveData.Instance.Data.brains += 300;

                    if (UpgradeFreeCallback != null)
                    {
                        UpgradeFreeCallback.Invoke();
                    }
                },
                () => {
                    //do nothing in this case
                });
        }
    }     
}
