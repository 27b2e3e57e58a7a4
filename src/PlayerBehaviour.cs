using UnityEngine;
using Spine.Unity;
using Spine;
using System;
using UnityEngine.SceneManagement;

/// <summary>
/// Player behaviour.
/// </summary>
public class PlayerBehaviour : MonoBehaviour, IEntity, IHealthEvents
{

#region Properties
	[Header ("Stats")][Space (5)]
	public float health;
	public float MaxHealth;
	public float NearDeathValue;
	private float healthbase;
	[HideInInspector]
    public bool isUndamaged
    {
        get
        {
            return undamaged;
        }
    }
    [HideInInspector]
    public bool isNearDeath
    {
        get
        {
            return health <= NearDeathValue;
        }
    }
    [HideInInspector]
    public Weapon Weapon
    {
        get
        {
            return weapon;
        }
    }
    public bool CanShoot
    {
        get
        {
            return canShoot;
        }
        set
        {
            canShoot = value;
        }
    }
	Rigidbody2D body;
	private WeaponTypes LastDamageCausedBy_;
	private Weapon weapon;
	public event EventHandler<HealthEventArgs> OnDamageTaken;
	public event EventHandler<HealthEventArgs> OnHealed;
    public event EventHandler<PickupButtonChangeEventArgs> OnPickupButtonStateChange;
    public event EventHandler<CounterChangeEventArgs> OnAmmoChanged;

    Collider2D currentPickupCollided;
    public SkeletonAnimation skeleton;
    private AnimationState spineAnimationState;
    public EyeBlink eyeBlink;
    public bool dead;
    bool horizontalMovement;
    bool undamaged;
    public bool transformed;
    public bool isDummyPlayer;

	[Header ("Sounds")]
	public AudioClip DieSound;
	public AudioClip GrabPickupSound;
    public AudioClip ReloadSound;
	public BoneSwitcher RightShootBones;
	public BoneSwitcher LeftShootBones;
	/// <summary>
	/// The continue popup flag.
	/// There are two forms of showing the continue popup: recording at first, and showing the "continue" popup again if he always can't record after 3 seconds.
	/// </summary>
	private bool showingContinue;
    //flag to use the firt frame
    private bool firstFrameFlag = true;
    //We save the animation to improve the performance
    string currentAnimation = string.Empty;
    #endregion

    #region Movement
    [Header ("Movement")]
	//Our speed
	public float Speed = 0.06f;
	//This is for the physics, we don't have to create a new container for each frame
	Vector2 horizontalSpeed = new Vector2();
	Vector2 temp = new Vector2();
    //Whether we're looking to left
    public bool lookingLeft = true;

    #endregion

    #region Shots
	bool canShoot = true;
    //The default weapon that the player will use
    public WeaponTypes DefaultWeapon = WeaponTypes.Water;
	#endregion

	#region Continue Popup
	/// <summary>
	/// The time acumulated after pushing "continue button".
	/// </summary>
	private float timeAcumUntouchable;
	/// <summary>
	/// The untouchable false when timeAcumUntouchable is >= 3.
	/// This flag is necesary to change in the update, in first instance i used a courrutine but having the context of the monoBehaviour damaged, i was unable to use it
	/// </summary>
	private bool untouchable;
    /// <summary>
    /// The flag that says continue popup was shown
    /// </summary>
    public bool VideoOffered;
    /// <summary>
    /// For tutorial purposes. Set in CInstructions
    /// </summary>
    public bool ForceDeath;
    #endregion

  //Initialization------------------------------------------------------
        //Execute only once

    // Use this for initialization
	void Start ()
    {
        // The starting health is stored so Heal can treat its amounts as percentages of it. If
        // Speed or MaxHealth change later, heals still scale from this value.
        healthbase = health;
        undamaged = true;
		//Make sure everything is off
		body = GetComponent<Rigidbody2D>();
		skeleton = GetComponent<SkeletonAnimation> ();
		// Layer 0 keeps this call clear of the track 4 weapon checks in setAnimation. Those checks
		// would need a weapon, and none is set until the first Update.
		setAnimation (0, PlayerAnimations.Idle, true);
		spineAnimationState = skeleton.state;
		// These handlers drive the grenade throw, the weapon drop on empty ammo, the scythe timing
		// and the finger attachment. Each one reads the current weapon.
		spineAnimationState.Complete += CurrentAnimationCompleted;
		spineAnimationState.Event += AnimationEvent;
		spineAnimationState.Start += CurrenAnimationStart;
		if (lookingLeft) {
			skeleton.skeleton.FlipX = true;
		} else {
			skeleton.skeleton.FlipX = false;
		}

        eyeBlink = GetComponent<EyeBlink>();

        // A dummy player never subscribes to game end and never receives a weapon in Update.
        if     (!isDummyPlayer)
        {
            //Set our controller to read the buttons of the screen
            //Events events events
            GameController.Get().OnGameEnd += onGameEnd;
            //Events events events
        }
        //We need an aditional feature for one event, for now is the easiest way without breaking the game
        InvokeRepeating("LowRateChecks", 0.5f, 0.5f);

    }


    //Uppdating-----------------------------------------
            //Execute once per frame
    void Update()
    {

        //Timer to "give back" the control after pushing 'continue''
        if (untouchable)
        {
            // This timer runs on scaled time. The continue path resets the time scale to 1 before
            // setting untouchable, so the window lasts about 3 real seconds.
            timeAcumUntouchable += Time.deltaTime;
            if (timeAcumUntouchable >= 3)
            {
                untouchable = false;
            }
        }

        //If a pickup was destroyed as I was walking to it but haven't changed position, a bug appares because it was
        //telling the game that the button had to appear even if it hadn't to do
        //If atached to update, huge manageability problem with events
        //Well yeah is executed repeatedly, but it's only doing a no-memory-used simple check grom time to time
        if (currentPickupCollided != null)
        {
            // A pickup disabled by the pool while the player overlaps it never raises
            // OnTriggerExit2D, so the stale reference is dropped here.
            if (!currentPickupCollided.gameObject.activeSelf)
                currentPickupCollided = null;
        }
        //Check if we are not colliding wth anything, just to make another little check, preventing another bug
        if (currentPickupCollided == null)
            if (OnPickupButtonStateChange != null)
            {
                // This is raised every frame while nothing is overlapped, so listeners must
                // tolerate repeated false values.
                OnPickupButtonStateChange(this, new PickupButtonChangeEventArgs(false));
            }

        //fist frame flag to give the player a weapon
        if (firstFrameFlag)
        {
            // For a dummy player firstFrameFlag stays true, so this block is checked every frame
            // but never does anything.
            if (!isDummyPlayer)
            {


                SetWeapon(WeaponController.Get().GetWeapon(DefaultWeapon).GetComponent<Weapon>());

                // Skin 0 cannot hold the special weapon, so the player falls back to Spray.
                // SwitchToDefaultWeapon uses Spray, not DefaultWeapon.
                if (SaveData.Instance.Data.skin == (int)CharacterType.SEASON1_SLP && DefaultWeapon == WeaponTypes.SpecialWeapon)
                    SwitchToDefaultWeapon();

                firstFrameFlag = false;
            }
        }
        //----------------------------------------

        if (dead)
            return;

        //Setting the animation - think we have to change the first condition
        if (horizontalMovement)
        {
            // Once dead, the code above still runs but the animation and keyboard handling below
            // stop. setAnimation drops a name that is already current, so these per-frame calls
            // only switch animation when the state changes. A transformed player on skin 3 always
            // flies on track 5.
            spineAnimationState = skeleton.state;
            spineAnimationState.ClearTrack(0);
            spineAnimationState.ClearTrack(2);
            if (transformed)
            {
                if (SaveData.Instance.Data.skin == (int)CharacterType.Vampire)
                {
                    setAnimation(5, PlayerAnimations.Fly, true);
                }
                else
                    setAnimation(1, PlayerAnimations.Run, true);
            }
            else
                setAnimation(1, PlayerAnimations.Run, true);

        }
        else
        {
            spineAnimationState = skeleton.state;
            spineAnimationState.ClearTrack(2);
            spineAnimationState.ClearTrack(1);
            // Bones are reset so the running pose does not stay on the idle body.
            skeleton.skeleton.SetBonesToSetupPose();
            if (transformed)
            {
                if (SaveData.Instance.Data.skin == (int)CharacterType.Vampire)
                {
                    setAnimation(5, PlayerAnimations.Fly, true);
                }
                else
                    setAnimation(0, PlayerAnimations.Idle, true);
            }
            else
                setAnimation(0, PlayerAnimations.Idle, true);
        }
        KeyBoard(); //Used to implement the functions with our keyboard key to test the game

    }
    //-----------------------------------------------------------------

    #region Shots

    private void KeyBoard()  //For computer use
	{
        if (Input.GetKeyDown(KeyCode.A))
        {
            Fire(this, new ButtonEventArgs(true));
        }
        else if (Input.GetKeyUp(KeyCode.A))
        {
            weapon.Firing = false;
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            moveLeft();
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            moveRight();
        }

        // Releasing either arrow stops movement, even while the other arrow is still held.
        if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow) )
        {
            horizontalMovement = false;
        }

        if ((Input.GetKeyDown(KeyCode.UpArrow)) && currentPickupCollided != null)
        {
            PickItem(currentPickupCollided, new ButtonEventArgs(true));
        }

    }

    public void setAnimation(int layer, string animation, bool loop)
    {
        spineAnimationState = skeleton.state;
        // FindAnimation returns null when the name is not in the skeleton data.
        Spine.Animation TrackAnim = spineAnimationState.Data.SkeletonData.FindAnimation(animation);
        // This check ignores the layer. A name that is already current is dropped on every track,
        // including its duration overrides.
        if (currentAnimation == animation)
            return;
        // Track 4 is the fire track. Its length is set to rateOfFire so one play lasts one shot
        // interval. Rifle keeps its authored length.
        if (layer == 4 && this.Weapon.WeaponStats.type != WeaponTypes.DoublePistol && this.Weapon.WeaponStats.type != WeaponTypes.Rifle)
        {
            if (TrackAnim != null)
                TrackAnim.duration = weapon.WeaponStats.rateOfFire;
        }
        else if (layer == 4 && this.Weapon.WeaponStats.type == WeaponTypes.DoublePistol)
        {
            // The double pistol shot and its sound come from a delayed action at 60% of the
            // animation. For example, a rateOfFire of 0.5 fires at 0.3 s.
            TrackAnim.duration = weapon.WeaponStats.rateOfFire;
            GameScripts.Utilities.Actions.AddAction(GameScripts.Utilities.Actions.Sequence(
                GameScripts.Utilities.Actions.Delay(TrackAnim.duration * 0.6f),
                GameScripts.Utilities.Actions.Run((dummy) => {
                    GameController.Get().SoundController.PlayRandomClip(skeleton.state.TimeScale, weapon.FireSound1, weapon.FireSound2);
                    weapon.Fire(weapon.WeaponType == WeaponTypes.DoublePistol);
                })
                ));
        }
        if (animation == PlayerAnimations.Pickup)
        {
            // These durations are written onto shared skeleton data, so they stay in effect for
            // every later play of the animation.
            TrackAnim.duration = 0.45f;
        }
        if (animation == PlayerAnimations.DropWeapon)
        {
            TrackAnim.duration = 1;
        }
        currentAnimation = animation;
        spineAnimationState.SetAnimation(layer, animation, loop);
    }

    /// <summary>
    /// This queues the animation after the current entry on the track, with no extra delay.
    /// </summary>
    private void addAnimation(int layer, string animation, bool loop)
    {
        spineAnimationState = skeleton.state;
        spineAnimationState.AddAnimation(layer, animation, loop, 0f);
    }

    /// <summary>
    /// Velocity is assigned directly every physics step. Both vectors keep y at 0, so vertical
    /// velocity is also zeroed.
    /// </summary>
    void FixedUpdate()
    {
        if (dead)
        {
            horizontalMovement = false;
            return;
        }
        if (horizontalMovement)
        {
            body.velocity = horizontalSpeed;
        }
        else
        {
            horizontalSpeed.x = 0;
            temp.x = 0;
            body.velocity = temp;
        }

    }

    /// <summary>
    /// Releasing the button stops firing. Pressing with zero ammo turns canShoot off until a pickup
    /// or the drop event turns it back on.
    /// </summary>
    public void Fire(object source, ButtonEventArgs args)
    {
        if (weapon == null)
            return;

        if (!args.pressed)
        {
            weapon.Firing = false;
        }
        else if (args.pressed) //This will prevent the tap effect
        {
            //Our gun will be performing the action of shooting only if we are able to shoot
            //So i just need to set the animations, but in any case it won't shoot
            if (weapon.ammo == 0)
                canShoot = false;
            if (canShoot)
                weapon.Fire(false);
            // Attachments are refreshed even when no shot happens, so the arms still match the
            // held weapon.
            setupAttachments();
        }
    }

    private void reloadGun()
    {
        canShoot = true;
    }
    #endregion

    #region setters
    /// <summary>
    /// Sets the speed of the character according to the save you saved.
    /// </summary>
    public void SetSpeed()
    {
        // The stat is added as a fraction of the current speed: 0.06 with a stat of 5 becomes
        // 0.09. Each call compounds, so a second call gives 0.135.
        Speed += Speed*CharacterController.Instance.GetStatsOfSelectedCharacter().speed/10f;
    }
    #endregion

    #region Animation
    /// <summary>
    /// Nothing happens while transformed, because a transformed player has no weapon slots shown.
    /// </summary>
    public void SwitchToDefaultWeapon()
	{
        if (transformed)
            return;

		if (weapon != null)
		{
			weapon.gameObject.SetActive(false);
		}
		skeleton.skeleton.SetBonesToSetupPose();
        GameController.Get().SoundController.PlayRandomClip(skeleton.state.TimeScale, ReloadSound);
        SetWeapon(WeaponController.Get().GetWeapon(WeaponTypes.Spray).gameObject.GetComponent<Weapon>());
	}

	/// <summary>
	/// Starts the correspondant shoot animation.
	/// </summary>
	public void setFireAnimation()
	{
		// The Fire array is indexed by the WeaponTypes enum value, so its entries must follow the
		// enum order.
		setAnimation(4,WeaponAnimations.Fire[(int)weapon.WeaponType],false);
        GameController.Get().SoundController.PlayRandomClip(skeleton.state.TimeScale, weapon.FireSound1, weapon.FireSound2);
    }
    //It's called when a super attack transformation ends, to update the arm attachments
    public void Transform()
    {
        // This opens both hands and empties the weapon and finger slots. setupAttachments returns
        // early while transformed, so this look persists.
        transformed = true;
        skeleton.skeleton.SetAttachment("socaloManoDerecha","manoAbierta");
        skeleton.skeleton.SetAttachment("socaloManoIzquierda", "manoAbierta");
        skeleton.skeleton.SetAttachment("dedo", null);
        skeleton.skeleton.SetAttachment("socaloArmaDerecha", null);
        skeleton.skeleton.SetAttachment("socaloArmaIzquierda", null);
        eyeBlink.Reset();
    }

    /// <summary>
    /// Sets the attachments up after the gun is switched.
    /// USE enum to set in inspector proper weapons.
    /// </summary>
	public void setupAttachments()
	{
        if (weapon == null)
            return;
        //We dont need to set the guns to rest pose and we need the set the animations for some weapon cases.
        //so the solution is set the weapons of the guns according the selected weapon,
        //pause every animation in the tracks so we prevent conflicts

        if (transformed)
            return;

            // wI indexes every WeaponAnimations array in parallel, in enum order.
            int wI = (int)weapon.WeaponType;
        if (weapon.WeaponType != WeaponTypes.SpecialWeapon)
        {
            skeleton.skeleton.SetAttachment("socaloArmaDerecha", WeaponAnimations.Attachments[wI]);
            skeleton.skeleton.SetAttachment("socaloArmaIzquierda", WeaponAnimations.AttachmentsSlot2[wI]);
        }
        else
        {
            // The special weapon's attachment is picked by skin index. Only the right slot is set,
            // so the left slot keeps its previous attachment.
            string specialWeaponSpineName = WeaponAnimations.SpineSpecialWeaponNames[SaveData.Instance.Data.skin];
            skeleton.skeleton.SetAttachment("socaloArmaDerecha", specialWeaponSpineName);
        }

        
        skeleton.skeleton.SetAttachment("dedo", WeaponAnimations.FingerAttachments[wI]);
        skeleton.skeleton.SetAttachment("socaloManoDerecha", WeaponAnimations.RightHandAttachments[wI]);
        skeleton.skeleton.SetAttachment("socaloManoIzquierda", WeaponAnimations.LeftHandAttachments[wI]);

    }
        


    void AnimationEvent(Spine.TrackEntry trackEntry, Spine.Event e)
	{
        // The grenade leaves the hand on this animation event, not from the Fire button.
        if (e.Data.name == "grenadeThrow" && weapon.WeaponType == WeaponTypes.Grenade)
        {
            GameController.Get().SoundController.PlayRandomClip(skeleton.state.TimeScale, weapon.FireSound1, weapon.FireSound2);
            weapon.Fire(false);
        }
        // The drop event re-enables shooting and hands over the Spray.
        if(e.Data.name == PlayerAnimations.DropWeapon)
        {
            canShoot = true;
            SwitchToDefaultWeapon();
        }
    }
	void CurrentAnimationCompleted (Spine.TrackEntry trackEntry) {
		if (trackEntry.trackIndex == 5) {
            if (this.Weapon.WeaponStats.type == WeaponTypes.Spray)
            {
                skeleton.skeleton.SetAttachment("dedo", "dedo");
            }
        }
        if (trackEntry.animation.name == PlayerAnimations.Pickup )
        {
            //Setting the animation back to rest.
            skeleton.skeleton.SetBonesToSetupPose();

        }
        // Clearing track 3 stops the pickup or scythe pose from holding its last frame.
        if (trackEntry.trackIndex == 3)
            spineAnimationState.ClearTrack(3);
        // This runs on any track's completion. The name check in setAnimation stops repeated
        // completions from restarting the drop on track 6.
        if (weapon != null && this.Weapon.ammo == 0)
            setAnimation(6, PlayerAnimations.DropWeapon, false);
    }

	void CurrenAnimationStart (Spine.TrackEntry trackEntry) {
		if (trackEntry.animation.name == "ataque guadaña") {
			// The scythe attack plays 1.4 times faster on track 3, with the right weapon bone set
			// to -25.
			skeleton.state.GetCurrent (3).TimeScale = 1.4f;
			Bone bone = skeleton.skeleton.FindBone("huesoArmaDerecha");
			bone.rotation = -25;
		}
		if (trackEntry.trackIndex == 5 && this.Weapon.WeaponStats.type == WeaponTypes.Spray) {
			skeleton.skeleton.SetAttachment("dedo", "dedo");
		}

	}
    #endregion

    #region collisions and triggers
    //Low checks at rate of 0,5 secs
    private void LowRateChecks()
    {
        //If a pickup was destroyed as I was walking to it but haven't changed position, a bug appares because it was
        //telling the game that the button had to appear even if it hadn't to do
        if (currentPickupCollided == null || !currentPickupCollided.gameObject.activeSelf)
            {
            // This also catches a pickup disabled by the pool without a trigger exit.
            currentPickupCollided = null;
            //another check to avoid flickering
            if (OnPickupButtonStateChange != null)
            {
                OnPickupButtonStateChange(this, new PickupButtonChangeEventArgs(false));
            }
        }
    }
    void OnCollisionEnter2D(Collision2D coll)  //Used for walls collision
    {
        // Hitting a wall stops movement until the next move input.
        if (coll.gameObject.CompareTag(Tags.Wall.ToString()))
        {
            horizontalSpeed.Set(0, 0);
            body.velocity = horizontalSpeed;
            body.velocity = Vector3.zero;
            horizontalMovement = false;
        }
    }

	void OnTriggerStay2D(Collider2D coll)  //----------Used for pickups
	{
		// This runs every physics step while overlapping, so the button event repeats.
		if (coll.gameObject.tag == Tags.WeaponPickup.ToString() && coll.gameObject.activeSelf)
		{
			currentPickupCollided = coll;
            //Just to be checked every update, the pickup has to animate and check for the player not to be on the warzone
			if (OnPickupButtonStateChange != null)
				OnPickupButtonStateChange(this, new PickupButtonChangeEventArgs(true));
		}
		else if (coll.gameObject.CompareTag(Tags.HealthPickup.ToString()) && health < MaxHealth)
		{
			// Health pickups overlapped on Stay are consumed without the pickup sound.
			HealthCase healthCase = coll.gameObject.GetComponent<HealthCase>();
			Heal(healthCase.Health);
			healthCase.InmediateFree();
		}
		else if (coll.gameObject.tag == Tags.CharacterPickup.ToString() && coll.gameObject.activeSelf)
		{
            // A transformed player cannot take a character pickup, so the button is hidden.
            if(!transformed)
            {
                currentPickupCollided = coll;
                //Just to be checked every update, the pickup has to animate and check for the player not to be on the warzone
                if (OnPickupButtonStateChange != null)
                    OnPickupButtonStateChange(this, new PickupButtonChangeEventArgs(true));
            }
            else
            {
                if (OnPickupButtonStateChange != null)
                    OnPickupButtonStateChange(this, new PickupButtonChangeEventArgs(false));
            }
			
		}
        else if (coll.gameObject.CompareTag(Tags.Enemy.ToString())
            && !coll.gameObject.GetComponentInParent<EnemyAI>().IsDying()
            && transformed)
        {
            // A transformed player keeps hitting a living enemy on every physics step of overlap.
            SuperAttacksController.Get().MeleeAttack(coll);
        }
    }


	void DetectWeaponPickup(Collider2D pickup)
	{
        bool enable = false;
        // A disabled pickup or a transformed player sends false and leaves currentPickupCollided
        // unchanged.
        if (pickup.gameObject.GetComponent<WeaponCase>().PickupEnabled && !transformed) //If no the button will appear even if the pickup disappears
		{
            enable = true;
            currentPickupCollided = pickup;
		}
		if (OnPickupButtonStateChange != null)
			OnPickupButtonStateChange(this, new PickupButtonChangeEventArgs(enable));
	}

	void DetectCharacterPickup(Collider2D pickup)
	{
	    bool enable = false;
	    if (pickup.gameObject.GetComponent<CharacterCase>().PickupEnabled)
		{
            enable = true;
            currentPickupCollided = pickup;
        }
	    if (OnPickupButtonStateChange != null)
			OnPickupButtonStateChange(this, new PickupButtonChangeEventArgs(enable));
	}


    void OnTriggerExit2D(Collider2D coll)  //This is used to check collition against pickups
	{
		// Only the tracked pickup clears the button, so leaving some other trigger has no effect.
		if (coll == currentPickupCollided)
		{
			currentPickupCollided = null;
			if (OnPickupButtonStateChange != null)
				OnPickupButtonStateChange(this, new PickupButtonChangeEventArgs(false));
		}
	}
	void OnTriggerEnter2D(Collider2D coll)
	{
		// Entering a health pickup at full health leaves it in place.
		if (coll.gameObject.CompareTag(Tags.HealthPickup.ToString()) && health < MaxHealth)
		{
			HealthCase healthCase = coll.gameObject.GetComponent<HealthCase>();
			Heal(healthCase.Health);
            GameController.Get().SoundController.PlayRandomClip(skeleton.state.TimeScale, GrabPickupSound);
            healthCase.InmediateFree();
		}
        else if (coll.gameObject.CompareTag(Tags.Brain.ToString()))
        {
            GameController.Get().OnBrainPickup();
            GameController.Get().SoundController.PlayRandomClip(skeleton.state.TimeScale, GrabPickupSound);
            coll.gameObject.GetComponent<BrainCase>().InmediateFree(); //InmediateFree takes the PickupEnabled variable out so it cannot be picked more than once
        }
        else if (coll.gameObject.CompareTag(Tags.DiamondPickUp.ToString()))
        {
            DiamondCase diamondCase = coll.gameObject.GetComponent<DiamondCase>();
            GameController.Get().OnDiamondPickup(diamondCase.Diamond);
            GameController.Get().SoundController.PlayRandomClip(skeleton.state.TimeScale, GrabPickupSound);
            diamondCase.InmediateFree();
        }
		//Enemy trigger if transformed
		if (coll.gameObject.CompareTag(Tags.Enemy.ToString()) && transformed && !coll.gameObject.GetComponentInParent<EnemyAI>().IsDying())
        {
            // This is a separate if, so it is also checked when a pickup branch above matched.
            SuperAttacksController.Get().MeleeAttack(coll);
        }
    }
	#endregion

	//This function is either called from a weapon pickup or from a weapon pickup reposition reset.
    //Inner logic states border agreed with the design to be this the entry for the weapon logic...
    public void SetWeaponFromPickUp(Collider2D coll)
    {

        GameController.Get().OnBoxPickup();

        //Bug with the spray only when the slp skin is selected
        if (coll.gameObject.GetComponent<WeaponCase>().WeaponInside.WeaponStats.type == WeaponTypes.SpecialWeapon && SaveData.Instance.Data.skin == (int)CharacterType.SEASON1_SLP)
        {
            // Skin 0 gets the Spray instead of the special weapon from the box.
            SetWeapon(WeaponController.Get().GetWeapon(WeaponTypes.Spray).gameObject.GetComponent<Weapon>());

        }
        else setWp(coll.gameObject.GetComponent<WeaponCase>());

        GameController.Get().SoundController.PlayRandomClip(skeleton.state.TimeScale, GrabPickupSound);
        // After the weapon is taken, track 6 is cleared and canShoot is restored. A drop already
        // in progress then cannot switch the new weapon back.
        PoolOfPickups.Get().Free(coll.gameObject, PickupTypes.Weapon);
		skeleton.skeleton.SetBonesToSetupPose ();
        spineAnimationState.ClearTrack (6);
        canShoot = true;
    }
	public void SetCharacterFromPickUp(Collider2D coll)
	{
        GameController.Get().OnBoxPickup();
        SkinManager.Instance.ChangeSkin(coll.GetComponent<CharacterCase>().characterInside);
        GameController.Get().SoundController.PlayRandomClip(skeleton.state.TimeScale, GrabPickupSound);
        if (coll.GetComponent<CharacterCase>().characterInside != (int)CharacterType.SEASON1_SLP)
        {
            UIController.Get().SuperAttacksButton.SetActive(true);
        }
        else
        {
            UIController.Get().SuperAttacksButton.SetActive(false);
        }
        if (coll.GetComponent<CharacterCase>().characterInside == (int)CharacterType.SEASON1_SLP && Weapon.WeaponStats.type == WeaponTypes.SpecialWeapon)
            SwitchToDefaultWeapon();
        PoolOfPickups.Get().Free(coll.gameObject, PickupTypes.Character);
        // The transformation animation is started through the child Animator's trigger.
        GetComponentInChildren<Animator>().SetTrigger("transformation");
    }

    public void setWp(WeaponCase wp)
    {
        SetWeapon(wp.WeaponInside);
    }
    public void SetWeapon(Weapon weap)
    {
        // The old weapon is only deactivated. Its ammo is refilled from its stats the next time it
        // is set.
        if (weapon != null)
        {
            weapon.gameObject.SetActive(false);
        }
        weapon = weap;
        // weapon must be assigned before setupAttachments, which reads its type.
        weapon.SetAmmo(weapon.WeaponStats.ammo);
        setupAttachments();
        weapon.gameObject.SetActive(true);
        weapon.Attach(this.transform);
        InformAmmoChanged(weapon.ammo);
    }

    #region Heal and damage
    public void TakeDamage(Vector2 location, float damage, WeaponTypes lastDamageCausedBy)
	{
        // Hits are ignored while untouchable, while dead, or while transformed on skin 4 or 5.
        if (untouchable || dead || ((transformed) && SaveData.Instance.Data.skin == (int)CharacterType.Werewolve || (transformed) && SaveData.Instance.Data.skin == (int)CharacterType.Skeleton))
            return;
        //CHARACTER ATTACK RESISTANCE ROUTINE
        damage -= damage * CharacterController.Instance.GetStatsOfSelectedCharacter().resistance / 10;
        // Damage is already reduced by resistance as a tenth per point: 20 damage at resistance 3
        // becomes 14.
        LastDamageCausedBy_ = lastDamageCausedBy;

        // Nothing sets this back to true after Start.
        if (undamaged && damage > 0)
		{
			undamaged = false;
		}
		// Hits at zero health or below change nothing, so OnDeath fires from at most one hit.
		if (health > 0)
		{
			health -= damage;
			setAnimation (5, PlayerAnimations.Hurt, false);

            GameController.Get().UpdateLifeBar();

            //Bad solution
            if (health <= 0)
			{
                // OnDeath runs before OnDamageTaken, so listeners already see health at or below
                // zero.
                OnDeath();
            }

			if (OnDamageTaken != null)
				OnDamageTaken (this, new HealthEventArgs (damage, health));
        }
	}

    //Also called by the heal power
    public void Heal(float amount)
	{
        if (dead)
            return;
        // Amount is a percentage of the starting health. For example, a base of 200 with amount 25
        // heals 50.
        float realAmount = healthbase * amount / 100;
        var nearDeath = isNearDeath;
		health += realAmount;
        // The achievement fires only when this heal lifts health above NearDeathValue.
        if (!isNearDeath && nearDeath)
            Achievements.Instance.CheckAchievement(AchievementCodes.NEARDEATH_RECOVERY_ACHIEVEMENT);

        GameController.Get().UpdateLifeBar();

        // The event carries the health actually restored: when clamped, without the part above
        // MaxHealth.
        if (health > MaxHealth)
		{
			realAmount -= health - MaxHealth;
			health = MaxHealth;
		}
		if(OnHealed != null)
			OnHealed (this, new HealthEventArgs (realAmount, health));
	}
	#endregion

	#region movementCallbacks
	void moveLeft()
	{
		horizontalMovement = true;
		horizontalSpeed.x = -Speed;
		skeleton.skeleton.FlipX = true;
		lookingLeft = true;
	}

	void moveRight()
	{
		
		horizontalMovement = true;
		horizontalSpeed.x = Speed;
		skeleton.skeleton.FlipX = false;
		lookingLeft = false;
	}
			
	public void MoveLeft(object source, ButtonEventArgs args)
	{
		//If pressed we start moving
		if (args.pressed)
			moveLeft();
		else //else we stop
		{
			horizontalMovement = false;
		}
	}

	public void MoveRight(object source, ButtonEventArgs args)
	{
		//If pressed we start moving
		if (args.pressed)
			moveRight();
		else
		{
			horizontalMovement = false;
		}
	}
	#endregion

	#region PickUps callbacks
	public void PickItem(object source, ButtonEventArgs args)
	{
        
		// The pickup must still be active and enabled. A disabled pickup leaves the tracked
		// reference in place.
		if (currentPickupCollided != null && currentPickupCollided.gameObject.activeSelf 
            && currentPickupCollided.gameObject.GetComponent<Pickup>().PickupEnabled) //If no the button will appear even if the pickup disappears
		{
			setAnimation (3, "pickup", false);
			if (currentPickupCollided.CompareTag (Tags.WeaponPickup.ToString ())) {
                //This can cause a verry probable bug of null pointer exception because its called at the end of the game when eentosdo0 foda
                SetWeaponFromPickUp(currentPickupCollided);
			}
			else if (currentPickupCollided.CompareTag (Tags.CharacterPickup.ToString()))
				SetCharacterFromPickUp(currentPickupCollided);
			currentPickupCollided = null;
			if(OnPickupButtonStateChange != null)
				OnPickupButtonStateChange(this, new PickupButtonChangeEventArgs(false));
		}
        else
        {
            
        }
        // The pose is reset whether or not anything was picked.
        SetAllToSexyState();
	}

	//This function sets every element in the normal way, in its pos, with its normal expresions and an updated weapon pose
	//I do it every page change so if something goes wrong, the character go back to properly, avoiding the bad vibes of the
	//messed up character in the new page
	public void SetAllToSexyState()
	{
		//Setting the weapon on top of everything

		skeleton.skeleton.SetSlotsToSetupPose ();
		eyeBlink.Reset ();
        setupAttachments ();
	}
    #endregion

    #region Continue Popup
    public void InformAmmoChanged(float ammo)
    {
        if (OnAmmoChanged != null)
            OnAmmoChanged(this, new CounterChangeEventArgs(ammo));
    }
    /// <summary>
    /// Sets the eye attachments.
    /// </summary>
    /// <param name="leftEye">Left eye.</param>
    /// <param name="rightEye">Right eye.</param>
    public void setEyeAttachments(string leftEye , string rightEye)
	{
		skeleton.skeleton.SetAttachment(PlayerAnimations.LeftEye, leftEye);
		skeleton.skeleton.SetAttachment(PlayerAnimations.RightEye, rightEye);
	}


    #endregion

    public void OnDeath()
	{
        // Extra lethal hits while the popup is open, or after death, do nothing.
        if (dead || showingContinue)
            return;
		// The game is frozen while the continue popup decides.
		Time.timeScale = 0f;
		showingContinue = true;
		GameController.Get().GameUI.SetActive(false);

        GameController.Get().SoundController.SetSoundPitch(0.5f);
		// The video continue is offered once per component. After that, and in the forced tutorial
		// death, the player dies at once.
		if (VideoOffered || ForceDeath) {
			onContinuePopupCanceled ();
		}
		else
		{
			VideoOffered = true;
			GameController.Get().continuePopup.Show(onContinuePopupCanceled, onContinuePopupSuccess);
		}
	}

	private void onContinuePopupCanceled()
	{
		// Normal time is restored first, then only the Spine state is slowed for the death
		// animation.
		Time.timeScale = 1f;

		GameController.Get().SoundController.SetSoundPitch(1f);

		// The SEASON1_SLP skin keeps its eyes as they are.
		if (SaveData.Instance.Data.skin != (int)CharacterType.SEASON1_SLP && eyeBlink != null ){
			eyeBlink.Blinking = false;
			skeleton.skeleton.SetAttachment(PlayerAnimations.LeftEye, "ojo cerrado");
			skeleton.skeleton.SetAttachment(PlayerAnimations.RightEye, "ojo cerrado");
		}
		dead = true;
		temp.Set(0, 0);
		body.velocity = temp;
		// All tracks are cleared so only the death animation plays.
		spineAnimationState.ClearTracks ();
		setAnimation(0,PlayerAnimations.Death,false);
		spineAnimationState.TimeScale = GameController.Get().OnDeathSlowmoScale;

		GameController.Get().InitGameOver(false);
		showingContinue = false;
	}
    /// <summary>
    /// CALLBACK if the video was succesfully seen and the continue can be applied
    /// </summary>
    private void onContinuePopupSuccess()
	{
        
        if (AdsImplementation.Instance != null)
            AdsImplementation.Instance.ShowRewarded("YOUR_REWARDED_AD_UNIT_ID", () =>
            {
                GameController.Get().SoundController.SetSoundPitch(1f);
                // The reward restores control: 3 seconds without damage, full health, the UI shown
                // again and an air strike.
                timeAcumUntouchable = 0f;
                untouchable = true;
                Time.timeScale = 1f;
                health = MaxHealth;
                GameController.Get().GameUI.SetActive(true);
                GameController.Get().UpdateLifeBar();
                SuperAttacksController.Get().AirStrikeToContinue();
                showingContinue = false;
            }, () =>
            {
                // Failing or skipping the ad ends the run the same way as cancelling.
                onContinuePopupCanceled();
            }
            );
        else
            // Without the ads service no video can be shown, so the run ends as when it fails.
            onContinuePopupCanceled();
    }

    //an event could be used
    public void OnSkinChanged()
    {
        // The SEASON1_SLP skin never blinks.
        if (SaveData.Instance.Data.skin == (int)CharacterType.SEASON1_SLP)
        {
            eyeBlink.Blinking = false;
            return;
        }
        skeleton.skeleton.SetSlotsToSetupPose();
        eyeBlink.Set();
        eyeBlink.Blinking = true;
    }

    public void onGameEnd(object source, EventArgs args)
    {
        gameObject.SetActive(false);
        // Unsubscribing stops a pooled or reloaded player from receiving a later game end.
        GameController.Get().OnGameEnd -= onGameEnd;
    }
}
