// Stand-in for the phone's Java activity handler: ads, billing, leaderboard and achievements, remote configuration; what the scripts asked for is recorded and logged.
using System.Collections.Generic;

namespace UnityEngine.Android
{
    public class JavaActivityHandler
    {
        /// <summary>Every call that asks the phone to do something, as "method arg…" (price and remote value queries are not listed).</summary>
        public static readonly List<string> Calls = new List<string>();
        /// <summary>Ad placements loaded and not shown yet; the placements shown, in order.</summary>
        public static readonly HashSet<string> LoadedAds = new HashSet<string>();
        public static readonly List<string> ShownAds = new List<string>();
        /// <summary>Setting: a rewarded video is declined instead of watched to the end.</summary>
        public static bool DeclineRewarded;
        /// <summary>Setting: the store's price for each SKU (none by default).</summary>
        public static readonly Dictionary<string, string> Prices = new Dictionary<string, string>();
        /// <summary>Purchases started and not paid.</summary>
        public static readonly List<string> Purchases = new List<string>();
        /// <summary>The defaults given to initRemoteConfig; setting: values the remote configuration answers instead.</summary>
        public static readonly Dictionary<string, string> RemoteDefaults = new Dictionary<string, string>();
        public static readonly Dictionary<string, string> RemoteOverrides = new Dictionary<string, string>();

        static JavaActivityHandler() => Engine.OnReset += () =>
        {
            Calls.Clear();
            LoadedAds.Clear();
            ShownAds.Clear();
            DeclineRewarded = false;
            Prices.Clear();
            Purchases.Clear();
            RemoteDefaults.Clear();
            RemoteOverrides.Clear();
        };

        static void Record(params object[] call)
        {
            Calls.Add(string.Join(" ", call));
            Debug.Log("JavaActivityHandler: " + Calls[Calls.Count - 1]);
        }

        public void activateSDKs() => Record("activateSDKs");

        public void logLevelEnded(int level) => Record("logLevelEnded", level);

        // ---- ads ----

        public void createBanner(string placement, bool flag) => Record("createBanner", placement, flag);

        public void showBanner(string placement) => Record("showBanner", placement);

        public void hideBanner() => Record("hideBanner");

        public void loadInsterstitial(string placement) => Load("loadInsterstitial", placement);

        public void loadRewardedVideoAd(string placement) => Load("loadRewardedVideoAd", placement);

        void Load(string method, string placement)
        {
            Record(method, placement);
            LoadedAds.Add(placement);
        }

        /// <summary>A loaded ad is shown once; either way the flow goes on when it is closed.</summary>
        bool Show(string method, string placement)
        {
            Record(method, placement);
            if (!LoadedAds.Remove(placement)) return false;
            ShownAds.Add(placement);
            return true;
        }

        public void showInsterstitial(string placement, AndroidJavaProxy callback)
        {
            Show("showInsterstitial", placement);
            callback.Invoke("OnContinueWithFlow");
        }

        /// <summary>A video not loaded fails to show, which the callback hears as declined.</summary>
        public void showRewardedVideoAd(string placement, AndroidJavaProxy callback)
        {
            bool shown = Show("showRewardedVideoAd", placement);
            callback.Invoke(shown && !DeclineRewarded ? "OnRewardedEarned" : "OnRewardedDeclined");
            callback.Invoke("OnContinueWithFlow");
        }

        // ---- billing ----

        public string getSkuItemPrice(string sku) => Prices.GetValueOrDefault(sku, "");

        public void startPurchase(string sku)
        {
            Record("startPurchase", sku);
            Purchases.Add(sku);
        }

        /// <summary>For tests: the store completes a started purchase, and the Java side tells the game; false when none was started.</summary>
        public static bool CompletePurchase(string sku)
        {
            if (!Purchases.Remove(sku)) return false;
            Engine.SendMessage("IAPImplementation", "GrantPurchase", sku);
            return true;
        }

        // ---- leaderboard and achievements ----

        public void showLeaderboards() => Record("showLeaderboards");

        public void showAchievements() => Record("showAchievements");

        public void sendScoreToLeaderboard(string leaderboardId, long score) => Record("sendScoreToLeaderboard", leaderboardId, score);

        public void unlockAchievement(string achievementId) => Record("unlockAchievement", achievementId);

        // ---- remote configuration ----

        /// <summary>Keeps the defaults, and answers at once as if the fetch had ended.</summary>
        public void initRemoteConfig(HashMap defaults)
        {
            Record("initRemoteConfig");
            foreach (KeyValuePair<string, string> entry in defaults.map) RemoteDefaults[entry.Key] = entry.Value;
            Engine.SendMessage("RemoteConfig", "OnRemoteValuesFetched", "");
        }

        public string getRemoteValue(string key) => RemoteOverrides.GetValueOrDefault(key) ?? RemoteDefaults.GetValueOrDefault(key);
    }
}
