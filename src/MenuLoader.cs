/*
 * Runs the shop menu scene. Start loads weapon data, fills the weapon and character scroll shops,
 * applies the saved sound and music volumes, starts the music and opens the shop tab stored in
 * save data. One slider is shown at a time, and each switch shows a loading overlay for one
 * second. Escape closes the top open popup or, with none open, returns to the main menu.
 * Destroying the menu saves the data.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuLoader : MonoBehaviour
{
	public GameObject WeaponSlider;
	public GameObject CharacterSlider;
	
	public GameObject WeaponButton;
	public GameObject CharacterButton;

	public GameObject darkPanel;

	public GameObject WeaponStatsPrefabs;

	public GameObject PanelOfScrolls;
	public GameObject BlockPanel;

	public GameObject GoWeaponController;
	public float sfxVolume = 0.0f;
	public float musicVolume = 0.0f;

	public AudioSource purchaseSound;
	public AudioSource buttonsSound;
	public AudioSource unlockedCharacterSound;
	public AudioSource music;

	[Space(2)]
	[Header ("Popups")]
	public GameObject ErrorPopUP;
	public GameObject defaultPopup;
	public GameObject serialPanel;
	public GameObject congratulationPopup;
	public GameObject codePanelPopup;

	[Space(2)]
	[Header ("Variables")]
	public Text codeinput;
	public Sprite[] weaponSprites = new Sprite[12];
	/// <summary>
	/// Minimum seconds between two handled Escape presses.
	/// </summary>
	private float delayForBackButton = 0.2f;

	public GameObject SerialPanel {
		get {
			return serialPanel;
		}
		set {
			serialPanel = value;
		}
	}
	
	/// <summary>
	/// Set in the constructor and in Awake and cleared in OnDestroy, so Get returns null once the
	/// menu is destroyed.
	/// </summary>
	private static MenuLoader instance;
	/// <summary>
	/// Dark panel state for turnOnOffSliders; starting false, the first call shows the panel.
	/// </summary>
	private bool panelOnOff = false;
	public Text txBrains;
	public Slider slider;
	/// <summary>
	/// Time of the last handled Escape press, in seconds since the scene loaded.
	/// </summary>
	private float lastTimePausePressed = 0;

	[Header("LoadingScreen")]
	public GameObject loadingPanel;
	public Text loadingFont;
	
	public static MenuLoader Get()
	{
		return instance;
	}

	public MenuLoader()
	{
		instance = this;
	}

	void Awake ()
	{
		instance = this;
	}

	public void EnableCodePanel()
	{
		CodePanel.Get().gameObject.SetActive(true);
	}

	private void DisableThings()
	{
		defaultPopup.SetActive(false);
	}

	void Start ()
	{
		DisableThings ();

		Application.targetFrameRate = 60;
		Time.timeScale = 1;

		if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
			// Set only on iPhone, before the player data is loaded.
			System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
		}
		
		LoadPlayerData();

		loadingFont.text = "Reiniciar";
		initialize();

		// Runs after initialize has activated GoWeaponController.
		WeaponController.Get().Initialize();

		PanelOfScrolls.SetActive(true);

		// Each slider is briefly activated because GetComponentInChildren skips inactive objects
		// by default; both end hidden until loadSelectedPanel opens one.
		CharacterSlider.SetActive(true);
		CharacterSlider.GetComponentInChildren<ScrollShopFiller>().load();
		CharacterSlider.SetActive(false);

		WeaponSlider.SetActive(true);
		WeaponSlider.GetComponentInChildren<ScrollShopFiller>().load();
		WeaponSlider.SetActive(false);

		sfxVolume = SaveData.GetSoundLevel();
		musicVolume = SaveData.GetMusicLevel();

		purchaseSound.volume = sfxVolume;
		buttonsSound.volume = sfxVolume;
		unlockedCharacterSound.volume = sfxVolume;
		music.volume = musicVolume;
		
		music.Play();

		loadSelectedPanel ();
	}

	public void PurchaseSound()
	{
		purchaseSound.Play ();
	}

	private void initialize()
	{
		GoWeaponController.SetActive (true);
	}
	
	void Update()
    {
		if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Presses within 0.2 s of the last handled one are ignored, so a quick double press
            // closes one layer, not two.
            if (Time.timeSinceLevelLoad - lastTimePausePressed > delayForBackButton)
            {
                lastTimePausePressed = Time.timeSinceLevelLoad;

                // Popups are checked in order: error, congratulation, code panel, default. Only
                // the first active one is handled, and with none open the main menu loads.
                if (ErrorPopUP.activeSelf)
                {
                    ErrorPopUP.SetActive(false);
                    darkPanel.SetActive(false);
                    defaultPopup.SetActive(false);
                }
                else if (congratulationPopup.activeSelf)
                {
                    codePanelPopup.SetActive(false);
                    darkPanel.SetActive(false);
                    BlockPanel.SetActive(false);
                }
                else if (codePanelPopup.activeSelf)
                {
                    codePanelPopup.SetActive(false);
                    defaultPopup.SetActive(false);
                    darkPanel.SetActive(false);
                    BlockPanel.SetActive(false);
                }
                else if (defaultPopup.activeSelf)
                {
                    defaultPopup.SetActive(false);
                    darkPanel.SetActive(false);
                }
                else
                {
                    Application.LoadLevel("MainMenu");
                }
            }
		}
	}
	
	void loadSelectedPanel()
	{
		// Option 0 opens weapons and 1 opens characters; any other value leaves both sliders
		// hidden as Start left them.
		if (SaveData.Instance.Data.shopOption == 0)
        {
			ShowWeaponPanel ();
		} else if (SaveData.Instance.Data.shopOption == 1)
        {
			ShowCharacterPanel ();
		}
	}
	
	public void LoadPlayerData()
	{
		WeaponController.Get().UpdateWeapons();
	}


	void OnDestroy()
	{
		// Saves whenever the menu is destroyed, including when Escape loads the main menu.
		SaveData.Instance.Save();
		instance = null;
	}
	//-----------------------------------------------------------------
	public void turnOnOffSliders()
	{
		// Each slider's horizontal scrolling flips on its own, and the dark panel follows
		// panelOnOff, not the scroll state.
		WeaponSlider.GetComponent<ScrollRect>().horizontal = !WeaponSlider.GetComponent<ScrollRect>().horizontal;
		CharacterSlider.GetComponent<ScrollRect>().horizontal = !CharacterSlider.GetComponent<ScrollRect>().horizontal;

		panelOnOff = !panelOnOff;
		darkPanel.SetActive (panelOnOff);
	}
	//-----------------------------------------------------------------

	public void ShowCharacterPanel()
	{
		// Returning early keeps the loading overlay from showing again for a tab that is already
		// open.
		if (CharacterSlider.activeSelf)
        {
			return;
		}

		loadingPanel.SetActive(true);
		loadingFont.text = "Loading Characters";

		// Invoke calls disactivateLoadgingPanel by name after one second to hide the overlay.
		Invoke("disactivateLoadgingPanel",1);

		WeaponButton.SetActive (true);
		CharacterButton.SetActive (false);
		CharacterSlider.SetActive(true);
		WeaponSlider.SetActive(false);
		// Position 0 puts the list back at its left end.
		CharacterSlider.GetComponent<ScrollRect>().horizontalNormalizedPosition = 0.0f;
	}
	
	public void ShowWeaponPanel()
	{
		if (WeaponSlider.activeSelf)
			return;

		loadingPanel.SetActive(true);
		loadingFont.text = "Loading Weapons";

		Invoke("disactivateLoadgingPanel",1);

		WeaponButton.SetActive (false);
		CharacterButton.SetActive (true);
		CharacterSlider.SetActive(false);
		WeaponSlider.SetActive(true);
		WeaponSlider.GetComponent<ScrollRect>().horizontalNormalizedPosition = 0.0f;
	}

	private void disactivateLoadgingPanel()
	{
		loadingPanel.SetActive(false);
	}

	public void OpenPop(GameObject pop)
	{
		pop.SetActive (true);
	}
	
	public void ClosePop(GameObject pop)
	{
		pop.SetActive (false);
	}

	public void OpenDefaultPop()
	{
		// A missing reference is looked up by object name and kept in the field for later calls.
		if (defaultPopup != null) {
			defaultPopup.SetActive (true);
		} else {
			defaultPopup = GameObject.Find("DefaultPopUp");
			defaultPopup.SetActive (true);
		}

		if (darkPanel != null) {
			darkPanel.SetActive (true);
		} else {
			darkPanel = GameObject.Find("BlockPanel1");
			darkPanel.SetActive (true);
		}
	}
	
	public void CloseDefaultPop()
	{
		defaultPopup.SetActive (false);

		if (darkPanel != null) {
			darkPanel.SetActive (false);
		} else {
			darkPanel = GameObject.Find("BlockPanel1");
			darkPanel.SetActive (false);
		}
	}

	public void ActivateBlockPanel () {
		BlockPanel.SetActive (true);
	}
}
