/*
 * Access point to the gameplay HUD and its panels. It hides the level-end and pause panels at
 * start, shows the pause panel on each GameController pause change, and maps Escape to pause while
 * the player lives. ShowGameOverPanel fills the game-over panel with kills for endless or stars
 * for story, shows the coin panel and shop button, then lets SharePanel decide on its popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour {

	static UIController instance;

    public AnimatedCounter KillCounter;

    public PickButton PickupButton;

	public GameObject AirstrikeButton;
	public GameObject SuperAttacksButton;
	public GameObject scorePanel;

    public ComboScript ComboGroup;

    public AmmoCounter AmmoCounter;

    public GameObject EnemyBossHealthBar;

    public GameOverPanelController GameOverPanel;
    public CollectCoinsPopupController CollectCoinsPanel;
    
    public PausePanel PausePanel;

    public SharePanel SharePanel;

    public CurrencyBar currencyBar;

    public UIController()
    {
        instance = this;
    }

    private void Awake()
    {
        // Subscribing in Awake makes the pause panel follow every change raised after this object
        // wakes.
        GameController.Get().onPauseStateChanged += onPauseStateChanged;
    }

    private void Start()
    {
        GameOverPanel.Hide();
        CollectCoinsPanel.Hide();
        SharePanel.Hide();        
        PausePanel.Hide();
    }

    private void onPauseStateChanged(bool paused)
    {
        PausePanel.Show(paused);
    }
	
	/// <summary>
	/// With no instance set, for example after OnDestroy cleared it, the object tagged UIController
	/// is looked up.
	/// </summary>
	public static UIController Get()
    {
		if (instance == null)
        {
			instance = GameObject.FindGameObjectWithTag("UIController").GetComponent<UIController>();
		}
		return instance;
	}

	public void ActivateGameObject(GameObject Go)
    {
		Go.SetActive (true);
	}

	public void DesactivateGameObject(GameObject Go)
    {
		Go.SetActive (false);
	}

    public bool CanShowPause()
    {
        return !GameController.Get().Player.dead;
    }

    void OnDestroy()
    {
        instance = null;
    }
	
    // Update is called once per frame
    void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Once the player is dead, Escape only hides the share popup, and only while the
            // game-over panel is visible.
            if ( CanShowPause() )
            {
                GameController.Get().TooglePause();
            }else if (GameOverPanel.IsVisible)
            {
                SharePanel.Hide();
            }
		}
	}

    public void ShowGameOverPanel(SessionData.GameTypes gameType, bool win, int kills, int coins , float health, float maxHealth)
    {
        if (gameType == SessionData.GameTypes.Endless)
        {
            GameOverPanel.SetLevelEndEndlessMode(kills);
        }else
        {
            //Calculo numero de estrellas;
            int stars = 0;
            if (win)
            {
                stars = 1;
                if (coins >= kills * 0.9f)
                {
                    stars++;
                }
                if (health >= maxHealth * 0.9f)
                {
                    stars++;
                }

                // Saved only on a win, so a loss keeps the level's previous entry.
                SaveData.Instance.Data.lstStarstInLevels[SessionData.Instance.ActualStoryLevel] = stars;
                SaveData.Instance.Save();
            }
            GameOverPanel.SetLevelEndStoryMode(win, kills, stars);
        }
        GameOverPanel.Show();
        CollectCoinsPanel.SetCoins(coins);
        CollectCoinsPanel.Show();        
        currencyBar.ShowBtnShopIAP(true);
        SharePanel.EvaluateAndShow();
    }
     
    public void btnShare_click()
    {
        SharePanel.Show();
    }
}
