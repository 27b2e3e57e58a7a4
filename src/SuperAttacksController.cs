/*
 * Runs the player's super attacks: an airstrike unlocked by combos and a special power for each
 * character. CheckAirstrike raises the unlocked airstrike level as combos grow. AirStrike spends
 * that level by launching the rain object and a screen flash, and onComboReset clears the level
 * once no strike is pending. activateSpecialAttack, reached directly or after a rewarded ad, picks
 * a power from the saved skin and schedules disTransform by name with Invoke to undo it, while
 * MeleeAttack deals the transformed characters' close-range damage. Start must run first: it sets
 * the static instance and replaces several prefab references with live instances.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using GameScripts.Utilities;
using System.Collections.Generic;

public class SuperAttacksController : MonoBehaviour {

    /// <summary>
    /// The scene object used for positions; the PlayerBehaviour used for stats and animation comes
    /// from GameController in Start.
    /// </summary>
    public GameObject Player;
    private PlayerBehaviour player;

	public float AudioPitch = 2.2f;


     [Header("Airstrike")]
    public float AirstrikeDelay;
    /// <summary>
    /// -1 means no airstrike is unlocked; any other value indexes AirstrikeRange, AirstrikeDamage
    /// and airstrikeConsumed.
    /// </summary>
    private int airstrikeCurrentLevel = -1;
    /// <summary>
    /// Combo thresholds, one per level; AirstrikeRange and AirstrikeDamage must hold at least as
    /// many entries.
    /// </summary>
    public int[] AirstrikeLevel;
    public float[] AirstrikeRange;
    public float[] AirstrikeDamage;
    public AudioClip AirstrikeStormSound;
    public AudioClip AirstrikeRainSound;
    /// <summary>
    /// Three flags, indexed by level in AirStrike and onComboReset, so AirstrikeLevel may have at
    /// most three entries.
    /// </summary>
    private bool[] airstrikeConsumed = new bool[3];

    public GameObject rain;
    public float RainDuration;

    public GameObject FlashPanel;

    public LayerMask EnemyLayerMask;

    private float airstrikeRange;
    private float airstrikeDamage;
    private Vector3 airstrikePosition;

    /// <summary>
    /// True from unlock until AirStrike; while it is true, onComboReset keeps the unlocked level.
    /// </summary>
    private bool airstrikeButtonEnabled;

    

    public bool raining = false;
    private static SuperAttacksController instance;

    private GameScripts.Utilities.Action fadeOutPanelAction;




    private int savedSkin;
    private int savedSpeed;


    public GameObject FireButton;
    public GameObject SpecialAttackButton;
    public GameObject BtnBuySpecialAttack;
    public GameObject OclusionPanel;
    public GameObject Moon;


    private Vector2 temp = new Vector2();
    /// <summary>
    /// A scratch vector reused by setMinions and the werewolf moon scaling; each of them sets only
    /// the components it needs.
    /// </summary>
    private Vector3 tempVec3 = new Vector3();
    /// <summary>
    /// A half turn around Y, used to face a minion left.
    /// </summary>
    Quaternion QuaternionLeftFlip = Quaternion.Euler(0, 180, 0);
    static readonly Vector2 LEFT = new Vector2(-1f, 0f);

    private HashSet<RaycastHit2D> previousHits = new HashSet<RaycastHit2D>();

    /// <summary>
    /// One melee cooldown clock shared by every character branch in MeleeAttack, in Time.time
    /// seconds.
    /// </summary>
    private float lastTimeDamageProvoked;

    private float RepeatDamageTime = 2f;

    /// <summary>
    /// Overwritten with the active character's damage when a power starts.
    /// </summary>
    public float transformedDamage = 30f;


    [Header("Mummy Special Attack")]
    //Mummy Special
    public GameObject SandStorm;
    private float sandStormDamage;

    #region Dracula Special Attack Vars
    [Header("Dracula Special Attack")]
    public GameObject BatManager;
    /// <summary>
    /// Values for each bat, indexed like VampireHelper, so each array needs at least as many
    /// entries.
    /// </summary>
    public float[] rotationSpeed;
    public float[] rotationRange;
    public float velocityOfBats;
    public float transformedDraculaDamage;
    #endregion

    #region Werewolve Special Attack Vars
    [Header("Werewolve Special Attack")]
    public float transformedWereWolveDamage;
    public Color oclusionWerewolve;
    private float maxhoriztonalspeedSave;
    /// <summary>
    /// The speed and animation time scale saved by WereWolveSpecialAttack and restored by
    /// disTransform.
    /// </summary>
    private float horizontalSpeedSave;
    private float animationsTimeScaleSave;
    #endregion

    #region Skeleton Special Attack Vars
    [Header("Skeleton Special Attack")]
    public float transformedSkeletonDamage;
    #endregion

    #region Frankenstein Special Attack Vars
    [Header("Frankenstein Special Attack")]
    public GameObject cloud;
    #endregion

    /// <summary>
    /// Set in Time.timeSinceLevelLoad seconds when an airstrike launches; Update measures the
    /// rain's lifetime from it.
    /// </summary>
    private float activatedTime;
    private float startedRainingTime;

    /// <summary>
    /// ////////////////Sonidos///////////////
    /// </summary>

    public AudioClip zombieShout;
    public AudioClip mummySandstormSound;

    public AudioClip skeletonLought;
    public AudioClip wereWolveTransformationSound;
    public AudioClip[] wereWolveMeleeSounds;


    /// <summary>
    /// The timeout check is skipped while the rain is hidden.
    /// </summary>
    void Update() {
        if (rain.activeSelf) {
            CheckAirStrikeDesactivation();
        }
    }

    private void CheckAirStrikeDesactivation() {
        float currentTime = Time.timeSinceLevelLoad;

        // With RainDuration 10 and a launch at 20 s, the rain is hidden on the first frame after
        // 31 s. A later launch moves activatedTime and so pushes this back.
        if ((currentTime - activatedTime) > (RainDuration + 1f)) {
            rain.SetActive (false);
        }
    }



    #region Zombie Special Atatck
    [Header("Zombieff Special Attack")]
    public GameObject[] ZombiesJr = new GameObject[4];
    public float ZombiesJrDuration = 30f;
    public float damage = 80f;
    public float atkSpeed = 2f;
    public float speed = 1.5f;
    public int HP = 400;
    public float minionScale = 0.25f;

    /// <summary>
    /// Configures every minion with this component's stats, places it near the player, activates it
    /// and calls Reset(i + 1) on it.
    /// </summary>
    private void setMinions() {
        bool Yaflip = false;
        for (int i = 0; i < ZombiesJr.Length; i++) {
            MobAi minion = ZombiesJr[i].GetComponent<MobAi>();

            minion.Damage = damage;
            minion.RepeatDamageTime = atkSpeed;
            minion.Size = minionScale;
            minion.Life = HP;
            minion.savedLife = HP;
            minion.rexpawned = true;

            // The configured speed, 20% either way: 10 gives a speed from 8 to 12, the same at
            // every use.
            minion.speed = UnityEngine.Random.Range(speed - speed * 20 / 100, speed + speed * 20 / 100);
            // Replaces the Size set above with a random value from minionScale to minionScale +
            // 0.10.
            minion.Size = UnityEngine.Random.Range(minionScale, minionScale + 0.10f);

            tempVec3 = GameController.Get().Player.transform.position;
            float actualX = tempVec3.x;
            //deviation
            tempVec3.x = UnityEngine.Random.Range(actualX - 1f, actualX + 1f);

            // The player's position with x moved up to one unit either way; y and z are the
            // player's.
            minion.gameObject.transform.position = tempVec3;

            // Toggled before use, so even indices face left and odd ones face right.
            Yaflip = !Yaflip;

            minion.gameObject.GetComponent<MobAi>().lookingLeft = Yaflip;

            if(Yaflip == true) {
                minion.gameObject.transform.rotation = QuaternionLeftFlip;
            } else {
                minion.gameObject.transform.rotation = Quaternion.identity;
            }

            minion.gameObject.SetActive(true);
            minion.gameObject.GetComponent<MobAi>().Reset(i + 1);
            minion.rexpawned = true;
        }
    }
    #endregion

    #region Dracula Special Attack

    /// <summary>
    /// sandStormFallingDamage and sandStormKnockUpPhysicForce go to the SandStorm component;
    /// sandStormDuration is the delay before disTransform hides the storm.
    /// </summary>
    public float sandStormFallingDamage = 500f;
    public float sandStormDuration = 30f;
    public float sandStormSpeed = 5f;
    public float sandStormKnockUpPhysicForce = 60f;

    public GameObject[] VampireHelper = new GameObject[4];
    public float VampireHelperDruation = 60f;
    public float draculTransformationDuration = 30f;

    public float attackSpeed = 0.5f;

    //werewolve vars
    public float WolveTransformationDuration = 30f;
    //esqueleto
    public float SkeletonTransformationDuration = 3000f;
    //frankenstein
    public float cloudDruation = 30f;
    public float cloudDamage = 150f;

    /// <summary>
    /// Runs once from Start. Each VampireHelper entry is replaced by an instance at the player,
    /// wired to BatManager with the speed and range at its index, stored in BatManager.Bats at the
    /// same index, and hidden. DraculaSpecialAttack shows the bats and disTransform hides them
    /// again.
    /// </summary>
    void SetBats() {

        BatManager batManager = BatManager.GetComponent<BatManager>();

        for (int i = 0; i < VampireHelper.Length; i++) {
            VampireHelper[i] = Instantiate(VampireHelper[i], Player.transform.position, Quaternion.identity);
            DraculaSpecialProjectile batScript = VampireHelper[i].GetComponent<DraculaSpecialProjectile>();
            VampireHelper[i].GetComponent<DraculaSpecialProjectile>().batManager = batManager;
            batScript.speed = velocityOfBats;
            batScript.rotatingSpeed = rotationSpeed[i];
            batScript.MinimalPlayerDistance = rotationRange[i];
            batManager.Bats[i] = VampireHelper[i];
            VampireHelper[i].SetActive(false);
        }

        // The manager starts hidden too; only the Dracula power turns it on.
        BatManager.SetActive(false);
    }

    #endregion

    /// <summary>
    /// The static instance is set first so Get works for later callers. SetBats runs before player
    /// is assigned, because it needs only the Player object.
    /// </summary>
    void Start () {

        instance = this;

        GameController.Get().OnComboReset += onComboReset;

        SetBats();

        // From here on, rain refers to a scene instance parented to this object, not the prefab.
        rain = Instantiate(rain);
        rain.transform.parent = transform;
        rain.SetActive(false);

        player = GameController.Get().Player;

        for (int i = 0; i < ZombiesJr.Length; i++) {
            // Slot 0 is replaced first, so the slots from 1 on are copied from that inactive
            // clone.
            ZombiesJr[i] = Instantiate(ZombiesJr[0]);
            ZombiesJr[i].SetActive(false);
        }

        BtnBuySpecialAttack.SetActive(false);
        SpecialAttackButton.SetActive(true);
    }

    /// <summary>
    /// Returns null until Start has run.
    /// </summary>
    public static SuperAttacksController Get() {
        return instance;
    }

    public void CheckAirstrike (int combo) {

        if (SessionData.Instance.gameType == SessionData.GameTypes.Arena) {
            return;
        }

        // Keeps the last index whose threshold the combo meets and that is above the current
        // level. Thresholds 10, 25, 50 with level -1 and combo 30 give 1. A later combo of 60
        // gives 2, while a combo of 30 again gives nothing.
        int airstrikeLevel = -1;
        bool levelFound = false;

        for (int i = 0; i < AirstrikeLevel.Length; i++) {
            if (combo >= AirstrikeLevel[i] && airstrikeCurrentLevel < i) {
                levelFound = true;
                airstrikeLevel = i;
            }
        }

        if (levelFound && airstrikeLevel > airstrikeCurrentLevel) {
            UIController.Get().AirstrikeButton.SetActive (true);
            airstrikeButtonEnabled = true;
            
            airstrikeCurrentLevel = airstrikeLevel;
            airstrikeRange = AirstrikeRange[airstrikeCurrentLevel];
            airstrikeDamage = AirstrikeDamage[airstrikeCurrentLevel];

            // The button's sprite follows the level index.
            UIController.Get().AirstrikeButton.GetComponent<SpriteSwaper>().SwitchTo(airstrikeLevel);
        }

    }

    /// <summary>
    /// Always uses the last range and damage entries, and leaves the unlock state, the button and
    /// the consumed flags unchanged.
    /// </summary>
    public void AirStrikeToContinue() {

        airstrikePosition = Player.transform.position;
        GameController.Get().SoundController.PlayOneShot(AirstrikeStormSound, AudioPitch);

        launchAirstrike(AirstrikeRange[AirstrikeRange.Length - 1], AirstrikeDamage[AirstrikeDamage.Length - 1]);
    }

    public void AirStrike(object source, ButtonEventArgs args) {

        // Needs a level unlocked by CheckAirstrike; at -1 this index is out of range.
        airstrikeConsumed[airstrikeCurrentLevel] = true;

        airstrikePosition = Player.transform.position;

        UIController.Get().AirstrikeButton.SetActive(false);

        GameController.Get().OnAirstrike();

        GameController.Get().SoundController.PlayOneShot(AirstrikeStormSound, AudioPitch);
        

        // Clearing this lets the next combo reset drop the spent level; until then, CheckAirstrike
        // cannot unlock the same level again.
        airstrikeButtonEnabled = false;

        launchAirstrike(airstrikeRange, airstrikeDamage);

    }

    /// <summary>
    /// Shows the flash panel at full opacity; the visible fade is left to ColorSwapperPool.DoAFade
    /// with 0.1.
    /// </summary>
    private void showFlash () {

        FlashPanel.SetActive (true);

        Image image = FlashPanel.GetComponent <Image> ();
        Color color = image.color;
        color.a = 1f;
        image.color = color;

        // The callback for the sequence's Run step, which hides the panel.
        Action<object> actionD = delegate (object value) {
            FlashPanel.SetActive (false);
        };

        fadeOutPanelAction = GameScripts.Utilities.Actions.Sequence (
             GameScripts.Utilities.Actions.FadeOut (image, 0.4f),
             GameScripts.Utilities.Actions.Run (actionD)
         );
         
        ColorSwapperPool.Get().DoAFade(FlashPanel.GetComponent<Image> (), 0.1f);
    }

    /// <summary>
    /// Hides the panel and zeroes its alpha, and does nothing when the panel is already hidden.
    /// </summary>
    private void DisactivatePanel () {

        if (FlashPanel.activeSelf) {

            FlashPanel.SetActive (false);

            Image image = FlashPanel.GetComponent <Image> ();
            Color color = image.color;
            color.a = 0f;
            image.color = color;
        }

    }

    

    /// <summary>
    /// The parameters shadow the fields of the same names, so AirStrikeToContinue can pass the top
    /// level's values.
    /// </summary>
    private void launchAirstrike(float airstrikeRange, float airstrikeDamage) {

        showFlash ();

        rain.SetActive (true);

        var _rainScript = rain.GetComponent<RainScript>();
        // Rain that is already running gets the new values. Otherwise the rain sound starts and
        // its audio source is handed to RainScript.
        if (_rainScript.IsActive)
        {
            _rainScript.UpdateRain(RainDuration, airstrikeRange, airstrikeDamage);
        }
        else
        {
            var _source = GameController.Get().SoundController.PlayOneShot(AirstrikeRainSound, false);
            rain.GetComponent<RainScript>().Activate(RainDuration, airstrikeRange, airstrikeDamage, _source);
        }

        // Restarts the timer that Update uses to hide the rain.
        activatedTime = Time.timeSinceLevelLoad;
    }

    #region  - Boton Comprar Ataque Especial

    public void btnBuySpecialAttack_clicked() {
        // Without an ads instance the click does nothing, and if the ad fails the buy button stays
        // as it is.
        if (AdsImplementation.Instance != null) {

            AdsImplementation.Instance.ShowRewarded("YOUR_REWARDED_AD_UNIT_ID",
                () => {
                    activateSpecialAttack();
                    GameController.Get().OnCharacterSpecialAbilityActivated();
                    BtnBuySpecialAttack.SetActive(false);
                    // Brings the buy button back after 40 seconds; activateSpecialAttack schedules
                    // the same call outside Arena.
                    Invoke("ActivateBuySpecialAttack", 40f);
                },

                () => {
                // Called when the ad failed to show
                });
        }
    }

    #endregion


    /// <summary>
    /// Called only by name through Invoke, so renaming it silently stops those calls.
    /// </summary>
    void ActivateBuySpecialAttack() {
        BtnBuySpecialAttack.SetActive(true);
    }

    public void activateSpecialAttack() {

        SpecialAttackButton.SetActive(false);

        // Outside Arena, the buy button comes back 40 seconds after any activation.
        if (SessionData.Instance.gameType != SessionData.GameTypes.Arena) {
            Invoke("ActivateBuySpecialAttack", 40f);
        }

        // The skin index picks the entry at that position in Enum.GetValues, which lists values in
        // ascending order. An index past the end throws, and a type with no case does nothing.
        switch (((CharacterType)Enum.GetValues(typeof(CharacterType)).GetValue(SaveData.Instance.Data.skin))) {

            case CharacterType.Zombie:
                ZombieSpecialAttack();
                break;
            case CharacterType.Mummy:
                MummySpecialAttack();
                break;
            case CharacterType.Vampire:
                DraculaSpecialAttack();
                break;
            case CharacterType.Werewolve:
                WereWolveSpecialAttack();
                break;
            case CharacterType.Skeleton:
                SkeletonSpecialAttack();
                break;
            case CharacterType.Frankenstein:
                FrankensteinSpecialAttack();
                break;
        }
    }

    #region Personajes Especial Functs

    public void ZombieSpecialAttack() {

        setMinions();

        GameController.Get().SoundController.PlayOneShot(zombieShout);

        // disTransform is found by name; the delay is how long the minions stay.
        Invoke("disTransform", ZombiesJrDuration);
    }

    public void MummySpecialAttack() {

        SandStorm.SetActive(true);

        SandStorm.GetComponent<SandStorm>().damage = sandStormDamage;
        SandStorm.GetComponent<SandStorm>().fallingDamage = sandStormFallingDamage;
        // The storm component gets a duration of 1, separate from the sandStormDuration delay
        // before disTransform hides it.
        SandStorm.GetComponent<SandStorm>().duration = 1f;
        SandStorm.GetComponent<SandStorm>().knockedUpForce = sandStormKnockUpPhysicForce;

        GameController.Get().SoundController.PlayOneShot(mummySandstormSound);

        Invoke("disTransform", sandStormDuration);
    }

    public void FrankensteinSpecialAttack() {

        // The cloud's SpaceShip gets the same duration that delays disTransform, which hides the
        // cloud.
        cloud.SetActive(true);
        cloud.GetComponent<SpaceShip>().damageOfRay = cloudDamage;
        cloud.GetComponent<SpaceShip>().duration = cloudDruation;

        Invoke("disTransform", cloudDruation);
    }

    public void DraculaSpecialAttack() {

        // The fire button stays hidden until disTransform shows it again.
        FireButton.SetActive(false);
        SkinManager.Instance.SetSpecialSkin();
        player.Transform();
        GameController.Get().Player.transformed = true;
        transformedDamage = transformedDraculaDamage;

        BatManager.SetActive(true);

        // The bats were created and wired in SetBats; this only shows them.
        for (int i = 0; i < VampireHelper.Length; i++) {
            VampireHelper[i].SetActive(true);
        }


        Invoke("disTransform", draculTransformationDuration);
    }

    public void WereWolveSpecialAttack() {

        FireButton.SetActive(false);
        // Saved before changing so disTransform can restore them; a second activation before
        // disTransform runs would save the doubled speed.
        horizontalSpeedSave = GameController.Get().Player.Speed;
        animationsTimeScaleSave = GameController.Get().Player.skeleton.state.TimeScale;

        // Doubles the speed, for example from 3 to 6, and plays animations 1.6 times as fast.
        player.Speed = player.Speed * 2;
        player.skeleton.state.TimeScale = 1.6f;

        SkinManager.Instance.SetSpecialSkin();
        transformedDamage = transformedWereWolveDamage;
        player.Transform();

        OclusionPanel.SetActive(true);
        Image image = OclusionPanel.GetComponent<Image>();

        tempVec3.x = 4f;
        tempVec3.y = 4f;

        // The moon is shown at four times its scale; disTransform sets it back to 1.
        Moon.transform.localScale = tempVec3;

        Color c = image.color;
        c.a = 0.1f;
        image.color = c;

        GameController.Get().SoundController.PlayOneShot(wereWolveTransformationSound);

        Invoke("disTransform", WolveTransformationDuration);
    }

    public void SkeletonSpecialAttack() {

        FireButton.SetActive(false);
        SkinManager.Instance.SetSpecialSkin();
        player.transformed = true;
        transformedDamage = transformedSkeletonDamage;

        // Empties the left weapon slot and fills the right one with the special attachment;
        // disTransform calls SwitchToDefaultWeapon for this skin.
        GameController.Get().Player.skeleton.skeleton.SetAttachment("socaloArmaIzquierda", null);
        GameController.Get().Player.skeleton.skeleton.SetAttachment("socaloArmaDerecha", "Esqueleto/especial/guadaña");
        player.eyeBlink.Reset();

        GameController.Get().SoundController.PlayOneShot(skeletonLought);

        // At its default of 3000 seconds, this power lasts far longer than the others' 30.
        Invoke("disTransform", SkeletonTransformationDuration);
    }

    #endregion

    /// <summary>
    /// Ends every power. The per-character cleanup is chosen by the skin index read as a
    /// CharacterType, as when the power was activated.
    /// </summary>
    void disTransform() {

        // These shared steps run for every skin. The checks below add the cleanup for the skin
        // saved now, so if the skin changed since activation, the new skin's branch runs.
        player.transformed = false;
        PoolOfPickups.Get().OnSpecialCharacterAbilityFinished (); 

        SkinManager.Instance.SetSkin(SaveData.Instance.Data.skin);
        FireButton.SetActive(true);

        //Zombie
        if (SaveData.Instance.Data.skin == (int)CharacterType.Zombie) {
            for (int i = 0; i < ZombiesJr.Length; i++) {
                // Each minion is ended through its own death handling rather than just hidden.
                ZombiesJr[i].GetComponent<MobAi>().OnDeath();
            }
        }
        //Mummy
        if (SaveData.Instance.Data.skin == (int)CharacterType.Mummy) {
            SandStorm.SetActive(false);
        }

        //frankenstein
        if (SaveData.Instance.Data.skin == (int)CharacterType.Frankenstein) {
            cloud.SetActive(false);
        }

        //Wolve
        if (SaveData.Instance.Data.skin == (int)CharacterType.Werewolve) {
            // Restores the speed and time scale saved at activation, then sets the moon back to a
            // scale of 1.
            player.Speed = horizontalSpeedSave;
            player.skeleton.state.TimeScale = animationsTimeScaleSave;

            tempVec3.x = 1f;
            tempVec3.y = 1f;

            Moon.transform.localScale = tempVec3;

            FireButton.SetActive(true);

            OclusionPanel.SetActive(false);
            player.SwitchToDefaultWeapon();
        }
        //Skeleton
        if (SaveData.Instance.Data.skin == (int)CharacterType.Skeleton) {
            FireButton.SetActive(true);
            player.SwitchToDefaultWeapon();
        }

        //vampiro
        if (SaveData.Instance.Data.skin == (int)CharacterType.Vampire) {
            FireButton.SetActive(true);
            for (int i = 0; i < VampireHelper.Length; i++) {
                VampireHelper[i].SetActive(false);
            }

            BatManager.SetActive(false);
            player.transformed = false;
            player.skeleton.state.ClearTrack(5);
            player.SwitchToDefaultWeapon();
        }

        // Eye blinking is reset for every skin, after the skin swap.
        player.eyeBlink.Reset();
    }

   
    public void MeleeAttack(Collider2D col) {

        float actualTimeDamageProvoked = Time.time;

        // Only colliders in front of the player count: to its left when it looks left and to its
        // right otherwise. A collider at the same x is never hit.
        if ((col.gameObject.transform.position.x < GameController.Get().Player.gameObject.transform.position.x && GameController.Get().Player.lookingLeft == true)
           || (col.gameObject.transform.position.x > GameController.Get().Player.gameObject.transform.position.x && GameController.Get().Player.lookingLeft == false)) {

            //wolve
            if (actualTimeDamageProvoked >= lastTimeDamageProvoked + attackSpeed && SaveData.Instance.Data.skin == (int)CharacterType.Werewolve) {
                // Werewolf: at most one hit per attackSpeed seconds, 0.5 by default, so a hit at
                // 10.0 blocks others until 10.5.
                GameController.Get().SoundController.PlayRandomClip(1f, wereWolveMeleeSounds);
                lastTimeDamageProvoked = actualTimeDamageProvoked;
                player.setAnimation(3, "ataque", false);
                player.skeleton.state.SetAnimation(0, "ataque", false);

                col.gameObject.GetComponentInParent<EnemyAI>().TakeDamage(this.transform.position, transformedDamage, WeaponTypes.WerewolveTransformed);
            } else {
                //vampiro
                if (actualTimeDamageProvoked >= lastTimeDamageProvoked + RepeatDamageTime && savedSkin == (int)CharacterType.Vampire) {
                    lastTimeDamageProvoked = actualTimeDamageProvoked;
                    player.skeleton.state.SetAnimation(0, "ataque", false);

                    col.gameObject.GetComponentInParent<EnemyAI>().TakeDamage(this.transform.position, transformedDamage, WeaponTypes.VampireTransformed);
                } else {
                    //Skeleton
                    if (SaveData.Instance.Data.skin == (int)CharacterType.Skeleton) {
                        // Skeleton: no cooldown, and a fixed 666 damage on every call.
                        lastTimeDamageProvoked = actualTimeDamageProvoked;
                        player.setAnimation(3, "ataque guadaña", false);
                        col.gameObject.GetComponentInParent<EnemyAI>().TakeDamage(this.transform.position, 666f, WeaponTypes.SkeletonTransformed);
                        col.gameObject.GetComponentInParent<EnemyAI>().skeleton.skeleton.g = 100;
                    }  else if (SaveData.Instance.Data.skin == (int)CharacterType.Vampire && actualTimeDamageProvoked >= lastTimeDamageProvoked + RepeatDamageTime) {
                        // Vampire: one hit per RepeatDamageTime, 2 seconds by default, dealing
                        // transformedDraculaDamage.
                        lastTimeDamageProvoked = actualTimeDamageProvoked;
                        player.setAnimation(3, "ataque", false);
                        col.gameObject.GetComponentInParent<EnemyAI>().TakeDamage(this.transform.position, transformedDraculaDamage, WeaponTypes.VampireTransformed);
                        col.gameObject.GetComponentInParent<EnemyAI>().skeleton.skeleton.r = 300;
                    }
                }
            }
        }
    }



    /// <summary>
    /// Runs on GameController's combo reset. When no strike is pending, the button is hidden and
    /// the level and consumed flags start over; an unlocked but unspent strike survives the reset.
    /// With no levels configured, nothing changes.
    /// </summary>
    public void onComboReset(object source, EventArgs args) {
        if (!airstrikeButtonEnabled) {
            for (int i = 0; i < AirstrikeLevel.Length; i++) {
                UIController.Get().AirstrikeButton.SetActive(false);
                airstrikeConsumed[i] = false;
                airstrikeCurrentLevel = -1;
            }
        }
    }
    
    
}
