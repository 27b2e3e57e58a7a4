// Stand-in for the phone's Java UnityPlayer and the game's activity: the current activity, its activity handler, and running code on the UI thread.
namespace UnityEngine.Android
{
    public class UnityPlayer
    {
        public static readonly UnityPlayerActivity currentActivity = new UnityPlayerActivity();
    }

    public class UnityPlayerActivity
    {
        public static readonly JavaActivityHandler activityHandler = new JavaActivityHandler();

        public void runOnUiThread(AndroidJavaRunnable runnable) => runnable();
    }
}
