/*
 * Level-end share popup. EvaluateAndShow compares the run's kills with the one-run record, labels
 * the result and always shows the SharePanelPlayer panel. For a new record or near-record run
 * outside story mode it opens this popup a second later. Sharing asks for write permission and
 * takes a screenshot with the buttons hidden. Show and Hide also swap the ad banner.
 */
using UnityEngine;
using UnityEngine.UI;

public class SharePanel : Quasadex.Framework.Popups.SimplePopup {


    private static readonly string NewKillsRecordText = "New Highscore!";
    private static readonly string GoodKillsScoreText = "Good Score!";
    private static readonly string MyScore = "My Score!";

    public GameObject sharePanelPlayer;

    public Text killScoreTag;
    public Text bestScore;
    public Text txtKills;

    public GameObject btnBack;
    public GameObject btnShare;

    public GameObject MyBestContainer;

    /// <summary>
    /// First callback of the screenshot request; hides both buttons, which showUI restores.
    /// </summary>
    private void hideUI()
    {
        btnBack.SetActive(false);
        btnShare.SetActive(false);

    }

    /// <summary>
    /// Callback after the screenshot is taken; shares the saved screenshot with empty text fields
    /// only when it was taken.
    /// </summary>
    private void showUI(bool taked)
    {
        btnBack.SetActive(true);
        btnShare.SetActive(true);
        if (taked)
            Dorvodor.SimpleShareDataImageNative(ScreenShootManager.Instance.GetLastScreenshotPath(), string.Empty, string.Empty);
    }

    public void btnShare_click()
    {
        // On rejection nothing happens; only onPermissionGranted takes the screenshot.
        Dorvodor.RequestWritePermission(onPermissionGranted, onPermissionRejected);
        Debug.Log("Shared!");
        
    }

    private void onPermissionGranted()
    {
        ScreenShootManager.Instance.TakeScreenShootButtonClicked(hideUI, showUI);
    }

    private void onPermissionRejected()
    {

    }

    public void EvaluateAndShow()
    {
        long record = GameController.Get().GetOneRunKillRecord();
        long runKills = GameController.Get().GetCurrentRunKills();
        txtKills.text = runKills.ToString();
        bool showPanel = false;

        // Beating the record hides the separate best-score box.
        if (runKills > record)
        {
            showPanel = true;
            killScoreTag.text = NewKillsRecordText;
            MyBestContainer.SetActive(false);
        }
        else
        {
            // Good means at least 90% of the record: with record 100, 90 kills qualify and 89 do
            // not, and zero kills never do.
            if (runKills > 0 && (record * 0.9f <= runKills))
            {
                showPanel = true;
                killScoreTag.text = GoodKillsScoreText;
            }
            else
            {
                killScoreTag.text = MyScore;
                ActivityHandler.ShowBanner();
                showPanel = false;
            }
        }

        // Story mode never opens the popup, whatever the score.
        if (SessionData.Instance.gameType == SessionData.GameTypes.Story)
        {
            showPanel = false;
        }

        // A record of 0 hides the best-score box instead of showing 0.
        if (GameController.Get().GetOneRunKillRecord() != 0)
        {
            bestScore.text = GameController.Get().GetOneRunKillRecord().ToString();
        }
        else
        {
            MyBestContainer.SetActive(false);
        }

        sharePanelPlayer.SetActive(true);
        sharePanelPlayer.GetComponent<SharePanelPlayer>().Show();

        if (showPanel)
        {
            // Show runs by name one second later, while the player panel appeared at once.
            Invoke("Show", 1.0f);
        }
    }

    public void Show()
    {
        // The banner stays hidden while the popup is open, until Hide shows it.
        ActivityHandler.HideBanner();
        base.Show();
    }

    public void Hide()
    {
        base.Hide();
        ActivityHandler.ShowBanner();
    }

}
