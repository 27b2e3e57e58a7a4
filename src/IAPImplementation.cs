/*
 * Singleton bridge to the native billing code. getPrice and startPurchase call the activity
 * handler with a SKU code, and GrantPurchase adds the purchased currency to SaveData and saves it,
 * with the SKU string alone deciding what is granted.
 */
using UnityEngine;


public class IAPImplementation : MonoBehaviour {

    /// <summary>
    /// SKU strings shared with the native store; GrantPurchase switches on these exact values.
    /// </summary>
    public class SkuCodes
    {
        public const string Coins_2000 = "coins_2000";
        public const string Coins_4000 = "coins_4000";
        public const string Coins_10000 = "coins_10000";
        public const string Coins_20000 = "coins_20000";
        public const string Diamonds_100 = "diamonds_100";
        public const string Diamonds_200 = "diamonds_200";
        public const string Diamonds_500 = "diamonds_500";
        public const string Diamonds_1000 = "diamonds_1000";
    }

    public static IAPImplementation Instance;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

        }
        else
        {
            Destroy(gameObject);
        }
    }

    public string getPrice(string skuCode)
    {
        AndroidJavaObject activityHandler = GetActivityHandler();
        // Returns whatever price string the native side gives for the SKU.
        return activityHandler.Call<string>("getSkuItemPrice", skuCode);
    }

    public void startPurchase(string skuCode)
    {
        AndroidJavaObject activityHandler = GetActivityHandler();
        activityHandler.Call("startPurchase", skuCode);
    }

    /// <summary>
    /// Larger packs grant more than the SKU name states: diamonds_200 adds 240, diamonds_500 adds
    /// 600 and diamonds_1000 adds 1200. Coin packs add to brains, so coins_4000, for example, adds
    /// 4800. An unknown SKU changes nothing and saves nothing.
    /// </summary>
    public void GrantPurchase(string sku)
    {
        switch (sku)
        {
            case SkuCodes.Diamonds_100:
                SaveData.Instance.Data.diamonds += 100;
                SaveData.Instance.Save();
                break;
            case SkuCodes.Diamonds_200:
                SaveData.Instance.Data.diamonds += 240;
                SaveData.Instance.Save();
                break;
            case SkuCodes.Diamonds_500:
                SaveData.Instance.Data.diamonds += 600;
                SaveData.Instance.Save();
                break;
            case SkuCodes.Diamonds_1000:
                SaveData.Instance.Data.diamonds += 1200;
                SaveData.Instance.Save();
                break;
            case SkuCodes.Coins_2000:
                SaveData.Instance.Data.brains += 2000;
                SaveData.Instance.Save();
                break;
            case SkuCodes.Coins_4000:
                SaveData.Instance.Data.brains += 4800;
                SaveData.Instance.Save();
                break;
            case SkuCodes.Coins_10000:
                SaveData.Instance.Data.brains += 12000;
                SaveData.Instance.Save();
                break;
            case SkuCodes.Coins_20000:
                SaveData.Instance.Data.brains += 24000;
                SaveData.Instance.Save();
                break;
        }
    }

    private static AndroidJavaObject GetActivityHandler()
    {
        AndroidJavaClass forName = new AndroidJavaClass("com.bravelin.zombie.infection.UnityPlayerActivity");
        AndroidJavaObject activityHandler = forName.GetStatic<AndroidJavaObject>("activityHandler");
        return activityHandler;
    }
}
