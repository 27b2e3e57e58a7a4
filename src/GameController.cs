/*
 * Runs one play session. It wires UI buttons to the player and to the counters, loads saved
 * progress at Start, and tracks kills, combo, experience, level and achievement counters during
 * play. It also drives the game-over sequence, which saves progress and raises OnGameEnd. Counter
 * properties raise their change events on every assignment, so state should change through them
 * and not through the backing fields. Game over runs InitGameOver, then ShowDeadPanel, then
 * endGame, through delayed Actions that Update advances with scaled deltaTime. A static instance,
 * set in the constructor and cleared in OnDestroy, is reached through Get(), and Pause and Resume
 * save and restore Time.timeScale.
 */
using GameScripts.Utilities;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour, IGameEvents, IPickupEvents, IUIEvents
{
    private const string TAG = "GameController";
    /// <summary>
    /// Experience per level, used by both GetLevelCap and GetActualLevel; for example, level 4 has
    /// a cap of 4 * 300 = 1200.
    /// </summary>
    public static int ExpFactor = 300;

    public BloodRenderer BloodRenderer { get; private set; }
    public event EventHandler<EventArgs> OnGameEnd;
    public event EventHandler<EventArgs> OnPlayerDeath;
    public event EventHandler<EventArgs> OnSpecialCharacterAbilityActivated;
    public event EventHandler<CounterChangeEventArgs> OnExperienceChanged;
    public event EventHandler<CounterChangeEventArgs> OnLevelChanged;
    public event EventHandler<CounterChangeEventArgs> OnBrainPickedUp;
    public event EventHandler<CounterChangeEventArgs> OnEnemyKillsChanged;
    public event EventHandler<CounterChangeEventArgs> OnAmmoChanged;
    public event EventHandler<EventArgs> OnComboReset;
    public GameObject GameUI;
    public int BigZombieKills { get => bigZombieKills; set => bigZombieKills = value; }

    public int Zombieskilled
    {
        get => zombieskilled;
        set
        {
            // The combo gets the difference, not the new total, so Zombieskilled += 5 adds 5 to
            // the combo; the difference is taken before the field is overwritten.
            int difference = value - zombieskilled; //+1 por lo general 
            incrementCombo(difference);
            zombieskilled = value;

            if (OnEnemyKillsChanged != null)
            {
                OnEnemyKillsChanged(this, makeCounterChangeEvent(zombieskilled));
            }
            // currentRunKills mirrors the total, so the one-run record check in ShowDeadPanel and
            // the one-run achievement see the latest count.
            currentRunKills = zombieskilled;
        }
    }

    public int CurrenctComboAirStrike { get => currenctComboAirStrike; set => currenctComboAirStrike = value; }
    public long Experiencegained { get => experiencegained; set => experiencegained = value; }

    //State

    public AudioClip GameOverMusic;
    public GameObject BloodRendererObject;
    public GameObject GoWeaponController;
    public GameObject GoPoolOfPicups;

    public UIButtonEvents UIEvents;
    public PlayerBehaviour Player;
    public SoundController SoundController;
    public UIController uiController;
    public BackgroundManager BackgroundController;
    public Image healthBar;
    public ProjectilePool ProjectilePool;
    public ContinuePopup continuePopup;

    //PlayerDataValues
    int brains;
    /// <summary>
    /// Each assignment, ++ included, raises OnBrainPickedUp with the shared object from
    /// makeCounterChangeEvent.
    /// </summary>
    public int BrainsPickedUp
    {
        get => brains;
        set
        {
            brains = value;
            if (OnBrainPickedUp != null)
            {
                OnBrainPickedUp(this, makeCounterChangeEvent(brains));
            }
        }
    }

    long experience;

    /// <summary>
    /// Unlike the int counters, this allocates a new CounterChangeEventArgs on every assignment.
    /// </summary>
    public long Experience
    {
        get => experience;
        set
        {
            experience = value;
            if (OnExperienceChanged != null)
            {
                OnExperienceChanged(this, new CounterChangeEventArgs(experience));
            }
        }
    }


    /// <summary>
    /// Never read or written.
    /// </summary>
    int experiencebarlvl;//Potser no s'utilitza. El xp es un valor calculat per nivell
    int playerLevel = 1;
    /// <summary>
    /// Every assignment raises OnLevelChanged, even when the value is unchanged;
    /// UpdatePlayerDataValues relies on this.
    /// </summary>
    public int ActualLevel { get => playerLevel; set
        {
            playerLevel = value;
            if (OnLevelChanged != null)
            {
                OnLevelChanged(this, new CounterChangeEventArgs(playerLevel));
            }
        }
    }
    /// <summary>
    /// Experience threshold for the current level, refreshed by CalculatePlayerLevel and LevelUp.
    /// </summary>
    long LevelCap = 10;
    /// <summary>
    /// Seconds of level time without a combo increment before updateCombo resets the combo.
    /// </summary>
    public float comboDuration = 6;
    public float OnDeathSlowmoScale = 0.5f;
    private bool onGameOver = false;

    private AudioSource audioSource;

    public Action<bool> onPauseStateChanged;

    int bigZombieKills;
    int undamagedKills;
    int nearDeathKills;
    int currentRunKills;
    int oneRunKillRecord;
    int sprayKills;
    int boxPickups;

    /// <summary>
    /// Stops Start from subscribing every handler a second time when WireEvents has already run;
    /// OnDestroy clears it.
    /// </summary>
    private bool eventsWired = false;
    /// <summary>
    /// False until the first Update re-raises the experience and level events; ShowDeadPanel clears
    /// it so they are raised again.
    /// </summary>
    private bool playerDataValuesUpdated = false;
    bool gameStarted = false;
    private float lastTimePausePressed = 0;



    //Instance
    private static GameController instance;

    private SuperAttacksController superAttacksController;
    public bool testing;

    [Space(10)]
    int zombieskilled;
    long experiencegained;
    int currentCombo = 0;
    int currenctComboAirStrike = 0;

    //Private State
    private float savedTimeScale = 1f;
    /// <summary>
    /// Time.timeSinceLevelLoad of the last incrementCombo call.
    /// </summary>
    private float timeSinceLastComboUpdate = 0;
    private static Action<bool> dm;

    //Cached Vars
    private Vector2 tempVec2 = new Vector2(0, 0);
    /// <summary>
    /// makeCounterChangeEvent reuses this for every int counter event, so handlers must read its
    /// value during the call and not keep the object.
    /// </summary>
    private CounterChangeEventArgs tempCounterChangeEvent = new CounterChangeEventArgs(0);

    /// <summary>
    /// Sets the shared instance as soon as Unity constructs the component.
    /// </summary>
    public GameController()
    {
        instance = this;
    }

    /// <summary>
    /// When no instance is stored, as after OnDestroy, it looks up the object tagged with TAG; it
    /// fails with an exception if no such object exists.
    /// </summary>
    public static GameController Get()
    {
        if (instance == null)
        {
            instance = GameObject.FindGameObjectWithTag(TAG).GetComponent<GameController>();
        }
        return instance;
    }

    /// <summary>
    /// Needs Player, UIEvents, uiController and an existing SuperAttacksController instance; a
    /// second call subscribes every handler twice.
    /// </summary>
    public void WireEvents()
    {
        UIEvents.OnLeftButtonPressed += Player.MoveLeft;
        UIEvents.OnRightButtonPressed += Player.MoveRight;
        UIEvents.OnFireButtonPressed += Player.Fire;
        UIEvents.OnPickupButtonPressed += Player.PickItem;
        UIEvents.OnAirStrikeButtonPressed += SuperAttacksController.Get().AirStrike;

        //evens   
        OnEnemyKillsChanged += uiController.KillCounter.UpdateCounter;
        Player.OnAmmoChanged += uiController.AmmoCounter.UpdateCounter;
        Player.OnPickupButtonStateChange += uiController.PickupButton.UpdateButton;

        OnPlayerDeath += UIController.Get().ComboGroup.onPlayerDeath;

        eventsWired = true;
    }


    /// <summary>
    /// Detaches only movement, fire and pickup input; the air strike and counter subscriptions stay
    /// wired.
    /// </summary>
    public void UnwireGameInput()
    {
        UIEvents.OnLeftButtonPressed -= Player.MoveLeft;
        UIEvents.OnRightButtonPressed -= Player.MoveRight;
        UIEvents.OnFireButtonPressed -= Player.Fire;
        UIEvents.OnPickupButtonPressed -= Player.PickItem;
    }

    private void Start()
    {
        // Set before LoadPlayerData below, which reads save data.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        }

        Application.targetFrameRate = 60;

        GameUI.SetActive(true);
        Time.timeScale = 1;

        if (!eventsWired) WireEvents();
        LoadPlayerData();
        InitializationSequence();

        GoWeaponController.GetComponent<WeaponController>().Initialize();

        SkinManager.Instance.SetSkeleton(Player.skeleton);
        SkinManager.Instance.SetSkin(SaveData.Instance.Data.skin);

        if (SessionData.Instance.gameType == SessionData.GameTypes.Story)
        {
            BackgroundController.SetBackground(SaveData.Instance.Data.skin);
        }
        else
        {
            BackgroundController.SetBackground(SessionData.Instance.ActualArea);
        }

        ProjectilePool = GetComponent<ProjectilePool>();
        WeaponController.Get().UpdateWeapons();
        BloodRenderer = BloodRendererObject.GetComponent<BloodRenderer>();

        // This is the first place superAttacksController is set, and incrementCombo dereferences
        // it, so combo changes must come after Start.
        superAttacksController = GetComponent<SuperAttacksController>();
        audioSource = GetComponent<AudioSource>();
        gameStarted = true;

        // This skin hides the super attacks button.
        if (SaveData.Instance.Data.skin == (int)CharacterType.SEASON1_SLP)
        {
            UIController.Get().SuperAttacksButton.SetActive(false);
        }

        Achievements.Instance.Load((success) =>
        {
        });

        continuePopup.gameObject.SetActive(true);
    }

    private void InitializationSequence()
    {
        GoWeaponController.SetActive(true);
        GoPoolOfPicups.SetActive(true);
        Player.gameObject.SetActive(true);
        EnemySpawn.Get().initialize();
    }

    private void Update()
    {

        // Runs on the first frame and again after each ShowDeadPanel, re-raising the experience
        // and level events.
        if (!playerDataValuesUpdated)
        {
            UpdatePlayerDataValues();
            playerDataValuesUpdated = true;
        }

        // Actions is driven by deltaTime, already scaled by timeScale, so delays stop while paused
        // and run slower during slow motion.
        Actions.Update(Time.deltaTime);
        updateCombo();

    }

    public void swichScene(string scene)
    {
        ActivityHandler.HideBanner();

        SceneManager.LoadScene(scene);
    }

    /// <summary>
    /// Unlocks the story level on a win, then stops input and music and hides the game UI at once.
    /// The dead panel follows after 3 seconds of scaled Actions time. Adding ShowDeadPanel's 0.8
    /// and 0.7 second delays, OnGameEnd fires about 4.5 scaled seconds later.
    /// </summary>
    public void InitGameOver(bool win)
    {
        if (win)
        {
            SaveData.Instance.UnlockLevel(SessionData.Instance.ActualStoryLevel);
        }

        if (OnPlayerDeath != null)
        {
            OnPlayerDeath(this, EventArgs.Empty);
        }

        Player.MoveLeft(null, new ButtonEventArgs(false));
        SoundController.StopMusic();
        SoundController.SetSoundPitch(0.5f);

        UnwireGameInput();
        GameUI.SetActive(false);
        UIController.Get().EnemyBossHealthBar.SetActive(false);

        Actions.AddAction(Actions.Sequence(
            Actions.Delay(3),
            Actions.Run(param =>
            {
                // param is overwritten with false, so this path always passes continueGame as
                // false and endGame waits 0.8 seconds.
                param = false;
                ShowDeadPanel(param, win);
            })
        ));
    }

    /// <summary>
    /// param must be a boxed bool, since the cast throws for anything else; true runs endGame at
    /// once instead of after 0.8 seconds.
    /// </summary>
    public void ShowDeadPanel(object param, bool win)
    {
        bool continueGame = (bool)param;
        onGameOver = true;

        // The game over panel and the banner appear only when ActivityHandler invokes this
        // callback.
        ActivityHandler.ShowInstertitialLevelEnd(() =>
        {
            UIController.Get().ShowGameOverPanel(SessionData.Instance.gameType,
            win,
            Zombieskilled,
            BrainsPickedUp,
            Player.health,
            Player.MaxHealth);

            ActivityHandler.ShowBanner();
        });
        playerDataValuesUpdated = false;

        // Run kills are added to the saved total here, once per game over; until then the
        // total-kills achievement adds them itself.
        SaveData.Instance.Data.totalKills += Zombieskilled;

        Action<object> endGame = value =>
        {
            SoundController.Stop();

            if (GameOverMusic != null)
            {
                SoundController.GetFreeAudioSource().PlayOneShot(GameOverMusic);
            }

            Actions.AddAction(
                Actions.Sequence(
                    Actions.Delay(0.7f),
                    Actions.Run(value2 =>
                    {
                        // Resets both the live and the saved scale, so OnGameEnd handlers run at
                        // normal speed and a later Resume does not bring back a slow or zero
                        // scale.
                        savedTimeScale = 1;
                        Time.timeScale = 1;

                        if (OnGameEnd != null)
                        {
                            OnGameEnd(this, EventArgs.Empty);
                        }
                    })
                )
            );
        };
        // Compares against the record read in LoadPlayerData; a new record is written to save data
        // and sent to SocialPlatform.
        if (currentRunKills > oneRunKillRecord)
        {
            SaveData.Instance.Data.oneRunKillRecord = currentRunKills;
            SocialPlatform.Instance.UpdateScore(currentRunKills);
        }


        if (continueGame)
        {
            endGame(null);
        }
        else
        {
            Actions.AddAction(
            Actions.Sequence(
                Actions.Delay(0.8f),
                Actions.Run(endGame)
            ));
        }
        // Runs right away, before the delayed endGame steps.
        SavePlayerData();
    }

    public long GetOneRunKillRecord()
    {
        return oneRunKillRecord;
    }

    public long GetCurrentRunKills()
    {
        return currentRunKills;
    }

    /// <summary>
    /// Enum.Parse throws ArgumentException for a name not in SceneNames; the target index is handed
    /// over before the Loading scene is loaded.
    /// </summary>
    public void ChangeLevel(string level)
    {
        Time.timeScale = 1;
        SceneNames scene = (SceneNames)Enum.Parse(typeof(SceneNames), level);
        SceneManagerCodedByTheWorstProgrammerInTheWorld.GoNextScene((int)scene);
        ActivityHandler.HideBanner();
        Application.LoadLevel(SceneNames.Loading.ToString());
    }

    public void UpdateLifeBar()
    {
        healthBar.fillAmount = Player.health / Player.MaxHealth;
    }

    /// <summary>
    /// Assigns each field to its own property only to raise OnExperienceChanged and OnLevelChanged
    /// with the current values.
    /// </summary>
    private void UpdatePlayerDataValues()
    {
        Experience = experience;
        ActualLevel = playerLevel;
    }

    /// <summary>
    /// The level comes from saved experience, and CalculatePlayerLevel may raise it by one. For
    /// example, 950 gives 950 / 300 = 3, the cap 3 * 300 = 900 is below 950, so the level becomes
    /// 4; at exactly 900 it stays 3.
    /// </summary>
    public void LoadPlayerData()
    {
        Experience = SaveData.Instance.Data.experience;
        ActualLevel = GetActualLevel(experience);

        CalculatePlayerLevel();
        LoadSoundSettings();

        Get().Player.SetSpeed();


        sprayKills = SaveData.Instance.Data.sprayKills;
        bigZombieKills = SaveData.Instance.Data.bigZombieKills;
        boxPickups = SaveData.Instance.Data.boxPickups;
        nearDeathKills = SaveData.Instance.Data.nearDeathKills;
        oneRunKillRecord = SaveData.Instance.Data.oneRunKillRecord;
    }

    /// <summary>
    /// Counts a death on every call, wins included, and writes the run counters back before saving.
    /// </summary>
    public void SavePlayerData()
    {
        SaveData.Instance.Data.experience = Experience;
        SaveData.Instance.Data.deaths = SaveData.Instance.Data.deaths + 1;

        SaveData.Instance.Data.bigZombieKills = bigZombieKills;
        SaveData.Instance.Data.sprayKills = sprayKills;
        SaveData.Instance.Data.boxPickups = boxPickups;
        SaveData.Instance.Data.nearDeathKills = nearDeathKills;
        SaveData.Instance.Data.oneRunKillRecord = SaveData.Instance.Data.oneRunKillRecord;

        SaveData.Instance.Save();
    }

    /// <summary>
    /// Adds straight to the saved brains and saves at once, without touching BrainsPickedUp.
    /// </summary>
    public void AddMoreBrainsAndSavePlayerData(int amount)
    {
        SaveData.Instance.Data.brains += amount;
        SaveData.Instance.Save();
    }

    /// <summary>
    /// Hands out the single AudioSource only while it is idle; if it is playing, this throws
    /// instead of waiting.
    /// </summary>
    public AudioSource GetAudioSource()
    {
        if (!audioSource.isPlaying)
        {
            return audioSource;
        }

        throw new SystemException("GameController: Out of pooled AudioSource instances.");

    }

    /// <summary>
    /// Raises OnExperienceChanged but does not check for a level up; Experiencegained accumulates
    /// only what is added here.
    /// </summary>
    public void AddExperience(int value)
    {
        Experience += value;
        Experiencegained += value;
    }

    /// <summary>
    /// Levels up at most once per call, and only when experience is strictly above the cap.
    /// </summary>
    public void CalculatePlayerLevel()
    {
        LevelCap = GetLevelCap(ActualLevel);
        if (LevelCap < experience)
        {
            LevelUp();
        }
    }
    /// <summary>
    /// LevelCap is taken from the level before the increment.
    /// </summary>
    public void LevelUp()
    {
        LevelCap = GetLevelCap(ActualLevel);
        ActualLevel++;
    }


    public static long GetLevelCap(int level)
    {
        return level * ExpFactor;
    }

    /// <summary>
    /// Uses integer division, so 950 experience gives level 3; zero experience counts as level 1.
    /// </summary>
    public static int GetActualLevel(long exp)
    {
        return (int)(exp == 0 ? 1 : exp / ExpFactor);
    }

    /// <summary>
    /// Clears pending Actions so delayed game-over steps do not run later, and nulls instance so
    /// Get() looks up the next controller.
    /// </summary>
    private void OnDestroy()
    {
        eventsWired = false;
        playerDataValuesUpdated = false;
        Actions.Clear();
        instance = null;
    }

    /// <summary>
    /// Runs every frame. Once more than comboDuration seconds pass since the last increment, the
    /// combo resets and OnComboReset fires on every frame until incrementCombo refreshes the
    /// timestamp. For example, with the last increment at 10 s and comboDuration 6, resets start on
    /// the first frame after 16 s.
    /// </summary>
    private void updateCombo()
    {
        float difference = Time.timeSinceLevelLoad - timeSinceLastComboUpdate;

        if (difference > comboDuration)
        {
            currentCombo = 0;
            currenctComboAirStrike = 0;
            UIController.Get().ComboGroup.SetCombo(0);
            if (OnComboReset != null)
            {
                OnComboReset(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The air-strike combo does not grow while superAttacksController.raining is true; the
    /// timestamp is refreshed last, which restarts the comboDuration window.
    /// </summary>
    public void incrementCombo(int quantity = 1)
    {
        currentCombo += quantity;

        if (!superAttacksController.raining)
        {
            currenctComboAirStrike += quantity;
        }

        UIController.Get().ComboGroup.SetCombo(currentCombo);
        superAttacksController.CheckAirstrike(currenctComboAirStrike);
        Achievements.Instance.CheckAchievement(AchievementCodes.COMBO_ACHIEVEMENT, currentCombo);
        timeSinceLastComboUpdate = Time.timeSinceLevelLoad;
    }

    public bool IsPaused { get; private set; }

    /// <summary>
    /// Saves the current timeScale, so a slow-motion 0.5 comes back on Resume instead of 1; the
    /// IsPaused check stops a second Pause from saving 0.
    /// </summary>
    private void Pause()
    {
        if (!IsPaused)
        {
            IsPaused = true;
            savedTimeScale = Time.timeScale;
            Time.timeScale = 0;
            Get().SoundController.Pause();
            PoolOfPickups.Get().Pause();
            if (onPauseStateChanged != null)
            {
                onPauseStateChanged(true);
            }
        }
    }

    private void Resume()
    {
        if (IsPaused)
        {
            IsPaused = false;
            Time.timeScale = savedTimeScale;
            Get().SoundController.Resume();
            PoolOfPickups.Get().Resume();
            if (onPauseStateChanged != null)
            {
                onPauseStateChanged(false);
            }
        }
    }

    public void TooglePause()
    {
        if (IsPaused)
        {
            Resume();
        }
        else
        {
            Pause();
        }
    }

    /// <summary>
    /// Returns the same object every time, with only value changed.
    /// </summary>
    CounterChangeEventArgs makeCounterChangeEvent(int value)
    {
        tempCounterChangeEvent.value = value;
        return tempCounterChangeEvent;
    }

    /// <summary>
    /// Debug keys; R both refills ammo and switches to the next of 12 weapon types, wrapping 11 to
    /// (11 + 1) % 12 = 0.
    /// </summary>
    void CheckDebugKeyBindings()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            incrementCombo(5);
        }
        if (Input.GetKeyDown(KeyCode.X))
        {
            // Moves the last update back by comboDuration - 1, leaving about one second of the
            // window, then checks for expiry.
            timeSinceLastComboUpdate -= (comboDuration - 1);
            updateCombo();
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            UIController.Get().SuperAttacksButton.SetActive(true);
        }
        if (Input.GetKeyDown(KeyCode.H))
        {
            Player.Heal(10);
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            tempVec2.Set(0, 0);
            // Deals 10 percent of current health.
            Player.TakeDamage(tempVec2, Player.health * 0.1f, WeaponTypes.GameGod);
        }
        if (Input.GetKeyDown(KeyCode.K))
        {
            tempVec2.Set(0, 0);
            Player.TakeDamage(tempVec2, Player.health * 2, WeaponTypes.GameGod);
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            Player.Weapon.SetAmmo(Player.Weapon.WeaponStats.ammo);
        }
        if (Input.GetKeyDown(KeyCode.I))
        {
            Player.Weapon.SetAmmo(int.MaxValue);
            Player.health = int.MaxValue;
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            InitGameOver(true);
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            int next = (int)Player.Weapon.WeaponStats.type;
            int all = 12;
            Player.SetWeapon(WeaponController.Get().GetWeapon((++next) % all).GetComponent<Weapon>());
        }
        if (Input.GetKeyDown(KeyCode.Z))
        {
            Zombieskilled += 5;
            Achievements.Instance.CheckAchievement(AchievementCodes.TOTAL_KILLS_ACHIEVEMENT, SaveData.Instance.Data.totalKills + Zombieskilled);
        }
        if (Input.GetKeyDown(KeyCode.N))
        {
            CharSwap();
        }
    }

    public void DisactivateGO(GameObject GO)
    {
        GO.SetActive(false);
    }

    //Callbacks

    public void OnBrainPickup()
    {
        // Raises the run counter event and adds to the saved total, which is written on the next
        // Save.
        BrainsPickedUp++;
        SaveData.Instance.Data.brains++;
    }

    public void OnDiamondPickup(int amount)
    {
        SaveData.Instance.Data.diamonds += amount;
    }

    public void OnBoxPickup()
    {
        // Pre-increment, so the achievement sees the new count.
        Achievements.Instance.CheckAchievement(AchievementCodes.BOXPICKUP_ACHIEVEMENT, ++boxPickups);
    }

    /// <summary>
    /// The big, spray, near-death and undamaged counters are checked before the kill total.
    /// ++Zombieskilled goes through the setter, so it also adds one to the combo and updates
    /// currentRunKills before the one-run check.
    /// </summary>
    public void OnZombieDeath(EnemyTypes enemyType, WeaponTypes lastDamageCausedBy)
    {
        if (enemyType == EnemyTypes.Big)
        {
            BigZombieKills++;
            Achievements.Instance.CheckAchievement(AchievementCodes.BIGZOMBIE_KILLS_ACHIEVEMENT, bigZombieKills);
        }

        if (lastDamageCausedBy == WeaponTypes.Spray)
        {
            Achievements.Instance.CheckAchievement(AchievementCodes.SPRAY_KILLS_ACHIEVEMENT, ++sprayKills);
        }

        if (Player.isNearDeath)
        {
            Achievements.Instance.CheckAchievement(AchievementCodes.NEARDEATH_KILLS_ACHIEVEMENT, ++nearDeathKills);
        }

        if (Player.isUndamaged)
        {
            Achievements.Instance.CheckAchievement(AchievementCodes.UNDAMAGED_KILLS_ACHIEVEMENT, ++undamagedKills);
        }

        ++Zombieskilled;
        // Saved totalKills only gains this run's kills at game over, so the run count is added
        // here.
        Achievements.Instance.CheckAchievement(AchievementCodes.TOTAL_KILLS_ACHIEVEMENT, SaveData.Instance.Data.totalKills + Zombieskilled);
        Achievements.Instance.CheckAchievement(AchievementCodes.ONERUN_KILLS_ACHIEVEMENT, currentRunKills);
    }

    public void OnAirstrike()
    {
        if (Player.isNearDeath)
        {
            Achievements.Instance.CheckAchievement(AchievementCodes.NEARDEATH_AIRSTRIKE_ACHIEVEMENT);
        }
    }

    /// <summary>
    /// Wraps to the first skin: skin 4 of 5 gives 5 % 5 = 0.
    /// </summary>
    public void CharSwap()
    {
        int skinNum = SaveData.Instance.Data.skin;
        int totalSkins = SkinManager.Instance.skins.Length;
        SkinManager.Instance.ChangeSkin(++skinNum % totalSkins);

        Player.gameObject.GetComponentInChildren<Animator>().SetTrigger("transformation");
        Player.SetAllToSexyState();
    }

    public void OnCharacterSpecialAbilityActivated()
    {
        if (OnSpecialCharacterAbilityActivated != null)
        {
            OnSpecialCharacterAbilityActivated(this, EventArgs.Empty);
        }
    }

    public void SaveSoundSettings(float volume, float music)
    {
        SaveData.SetSoundLevel(volume);
        SaveData.SetMusicLevel(music);
    }

    public void LoadSoundSettings()
    {
        SoundController.AdjustSound(SaveData.GetSoundLevel());
        SoundController.AdjustMusic(SaveData.GetMusicLevel());
    }

    /// <summary>
    /// TooglePause flips the state, so a paused game is resumed and a running one is paused; the
    /// forced death then deals twice the current health.
    /// </summary>
    public void ExitGame()
    {


        TooglePause();
        Player.ForceDeath = true;
        tempVec2.Set(0, 0);
        Player.TakeDamage(tempVec2, Player.health * 2, WeaponTypes.GameGod);
    }
}
