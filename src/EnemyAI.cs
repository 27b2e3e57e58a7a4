/*
 * Drives one pooled 2D enemy: it walks toward the player, attacks the player or mobs it touches,
 * takes damage, dies, drops a pickup and hands itself back to its spawn source. Start hooks up the
 * Spine animation callbacks and rolls health and speed, and Update moves the body, turns it to
 * face the player, triggers attacks and kills it if it falls out of the level. Animations use
 * separate Spine tracks (0 for walk, idle and hurt, 2 for attack, 3 for death), and the start and
 * complete callbacks clear lower tracks and reset the attack and hurt flags. A Basic enemy may
 * turn into the Special variant instead of dying, and Reset and OnEnable restore state when the
 * object is reused.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using GameScripts.Utilities;
using System;

public class EnemyAI : MonoBehaviour, IEntity, IHealthEvents
{
    /// <summary>
    /// Raised only from lifeBar for the Ultra type, with the damage given as a fraction of
    /// savedLife rather than in health points.
    /// </summary>
    public event UpdateHpBarEvent OnTakeDamageHPBar;
    public delegate void UpdateHpBarEvent(float damage);

    public EnemySpawn SpawnSource;

    [Header("Stats")]
    public int ExperienceDrop;
    public bool bossEnemy;
    /// <summary>
    /// Set when the attack animation starts on track 2 and cleared when it completes, on death or
    /// on transformation; while set, Update does not move the body and setAnimation queues nothing
    /// new.
    /// </summary>
    bool inAttackState;
    bool inIdleState;

    //Special zombie attributes
    [Header("Special Zombie (if type Basic)")]
    public int SpecialZombieExperienceDrop;
    /// <summary>
    /// Filled in Start so that DisTransformSuperZombie can restore the values that
    /// TransformIntoSuperZombie overwrites.
    /// </summary>
    int savedExperienceDrop;
    /// <summary>
    /// Compared in OnDeath against Random.Range(0, 1); with 0.25, about a quarter of Basic deaths
    /// become a transformation instead.
    /// </summary>
    public float SpecialZombieProbability;
    public float SpecialZombieHealth;
    public float SpecialZombieDamage;
    float savedZombieDamage;
    public Vector2 SpecialZombieBrainDrop;


    [Header("Sounds")]
    public AudioClip DieSound;
    public AudioClip GotHitSound;
    public AudioClip Attacking;
    public AudioClip Attacking2;
    public AudioClip Walking;
    public AudioClip Walking2;

    /// <summary>
    /// Default animation names, used by Basic and Special enemies; SetBigAnimations overwrites them
    /// with the B or U set, and setAnimation compares against these fields to pick a track.
    /// </summary>
    string WalkingAnimation = "caminata";
    string DeathAnimation = "muerte";
    string AttackAnimation = "ataque";
    string HurtAnimation = "daño";
    string IdleAnimation = "quieto";

    string BWalkingAnimation = "enemigo caminata";
    string BDeathAnimation = "enemigo muerte";
    string BAttackAnimation = "enemigo ataque";
    string BHurtAnimation = "enemigo daño ultra";
    string BIdleAnimation = "quieto";

    string UWalkingAnimation = "enemigo caminata";
    string UDeathAnimation = "enemigo muerte";
    string UAttackAnimation = "enemigo ataque ultra";
    string UHurtAnimation = "enemigo daño";
    string UIdleAnimation = "quieto";

    /// <summary>
    /// Minimum seconds between two attacks, checked in Attack against Time.time.
    /// </summary>
    public float RepeatDamageTime = 2f;
    public float DamageProvoked = 5f;
    public float Speed = 1f;
    public float SpeedBase = 1f;
    public float SpeedVariation = 0.25f;
    /// <summary>
    /// Start rolls the real health from these two values: 100 with a variation of 0.25 gives a
    /// value between 75 and 125.
    /// </summary>
    public float StartingHealth = 100f;
    public float StartingHealthVariation = 0.25f;
    public int amountOfBrainsToDrop = 1;
    public EnemyTypes EnemyType = EnemyTypes.Ultra;
    public Vector2 brainDropPlace = new Vector2(0,0);
    /// <summary>
    /// Taken from enemyBody in Start and put back by DisTransformSuperZombie.
    /// </summary>
    private Vector3 savedSize = new Vector3(1,1,1);
    /// <summary>
    /// Scratch vectors reused for velocity and scale writes.
    /// </summary>
    Vector2 vecSpeed = Vector2.zero;
    Vector3 tempVec3 = new Vector3(0,0,0);
    [Header("Attachments")]
    public GameObject enemyBody;
    public GameObject HpBar;
    public GameObject transformAnimationObject;
    public SkeletonAnimation skeleton;
    public SpriteRenderer hpBarSpriterenderer;

    //Falling for flip attributes
    public float fallingDamage = 200f;
    /// <summary>
    /// A 180 degree turn about Y mirrors the body so that it faces left.
    /// </summary>
    Quaternion QuaternionLeftFlip = Quaternion.Euler(0, 180, 0);

    //Share of getted damage
    public event EventHandler<System.EventArgs> OnGameEnd;
    public event EventHandler<HealthEventArgs> OnDamageTaken;
    public event EventHandler<HealthEventArgs> OnHealed;

    /// <summary>
    /// True from Knockup until the enemy lands on a Floor-tagged collider.
    /// </summary>
    public bool KnockedUp 
    {
        get {
            return knockedUp;
        }
    }

    Rigidbody2D body;
    GameObject Player;
    GameObject self;
    GameObject EnemyBossHpBar;
    WeaponTypes LastDamageCausedBy;

    SkeletonRenderer skeletonRenderer;
    string currentAnimation;

    GameScripts.Utilities.Action action;
    /// <summary>
    /// The health rolled in Start; OnEnable restores health to it, and lifeBar divides damage by
    /// it.
    /// </summary>
    float savedLife;
    public float health;
    float lastTimeDamageProvoked;
    /// <summary>
    /// Signed horizontal velocity: Flip negates it when facing changes, and onPlayerDeath scales
    /// it.
    /// </summary>
    float currentSpeed;
    BoxCollider2D collider;

    /// <summary>
    /// disabled is set in OnDeath and cleared in Reset; it is what IsDying reports, and it blocks
    /// damage, mob checks and trigger exits.
    /// </summary>
    bool disabled,  receivingDamage, soundDisabled, fadding;
    public bool dead, touchingPlayer, rotating;

    Spine.Animation anim;
    Clock ultraFootStepClock;
    AudioSource footstepAudioSource;
    Spine.AnimationState spineAnimationState;
    bool knockedUp;
    public bool lookingLeft;
    /// <summary>
    /// Scene bounds read in Start; spawnBrain drops a pickup only strictly between them.
    /// </summary>
    Vector3 leftLimit;
    Vector3 rightLimit;

    public float Health
    {
        get {
            return health;
        }
        set
        {
            health = value;
        }
    }
    public bool isDead
    {
        get
        {
            return dead;
        }
        set
        {
            dead=value;
        }
    }
    public SkeletonAnimation Skeleton
    {
        get
        {
            return skeleton;
        }
        set
        {
            skeleton = value;
        }
    }


    void Start()
    {
        GameController.Get().OnGameEnd += onGameEnd;
        GameController.Get().OnPlayerDeath += onPlayerDeath;

        // Component initialization
        skeleton = GetComponentInChildren<SkeletonAnimation>();
        skeletonRenderer = GetComponentInChildren<SkeletonRenderer>();

        // These three callbacks clear lower tracks, end attack and hurt states, and spawn the
        // brain when the death animation completes.
        skeleton.state.Complete += CurrentAnimationCompleted;
        skeleton.state.Start += CurrenAnimationStart;
        skeleton.state.Event += AnimationEvent;

        Player = GameController.Get().Player.gameObject;
        body = GetComponent<Rigidbody2D>();
        collider = GetComponent<BoxCollider2D>();
        health = StartingHealth + StartingHealth * UnityEngine.Random.Range(-StartingHealthVariation, StartingHealthVariation);
        savedLife = health;

        // Speed also becomes the animation TimeScale, so with SpeedBase 1 and a variation of 0.25
        // both the movement and the walk cycle run at 0.75 to 1.25 times.
        Speed = SpeedBase + SpeedBase * UnityEngine.Random.Range(-SpeedVariation, SpeedVariation);
        currentSpeed = Speed;
        setAnimation(WalkingAnimation, true);
        skeleton.state.TimeScale = Speed;

        // currentSpeed starts positive (rightward), so if the player is to the left, Flip negates
        // it and turns the body.
        Flip();

        //Only boss enemies show an HP bar
        if(bossEnemy == false){
            HpBar.SetActive(false);
        }
        // Both named objects must exist in the scene; otherwise Find returns null and the
        // .transform access throws.
        leftLimit = GameObject.Find("PlayerLimitLeft").transform.position;
        rightLimit = GameObject.Find("PlayerLimitRight").transform.position;

        savedExperienceDrop = ExperienceDrop;
        savedZombieDamage = DamageProvoked;

        savedSize = enemyBody.transform.localScale;
        GetComponent<Rigidbody2D>().fixedAngle = false;

        SetBigAnimations();
    }
    void Update()
    {
        // The Ultra footstep clock advances only while the body moves faster than 0.1
        // horizontally; once it stands still, a footstep clip that is still playing is stopped.
        if (EnemyType == EnemyTypes.Ultra)
        {
            if (Math.Abs(GetComponent<Rigidbody2D>().velocity.x) > 0.1f)
            {
                ultraFootStepClock.Update(Time.deltaTime * Time.timeScale);
            }
            else if (footstepAudioSource != null)
            {
                if (footstepAudioSource.clip == Walking || footstepAudioSource.clip == Walking2)
                {
                    footstepAudioSource.Stop();
                }
            }
        }
        // Walking resumes only when no hurt, contact, death, knockup or attack state holds, and
        // the walk animation is restarted if something else replaced it.
        if (!receivingDamage && !touchingPlayer && !dead && !knockedUp && !inAttackState)
        {
            vecSpeed.Set(currentSpeed, 0);
            body.velocity = vecSpeed;
            if (currentAnimation != WalkingAnimation)
            {
                setAnimation(WalkingAnimation, true);
            }
        }

        //Check Lookings

        if (!knockedUp)
        {
            Flip();
        }

        // fadding is set by ForceFree; once the skeleton alpha reaches exactly 0, the enemy is
        // handed back to its spawn source.
        if (fadding)
        {
            if (skeleton.skeleton.GetColor().a == 0)
            {
                Free(null);
            }
        }
        if (touchingPlayer && !IsDying())
        {
            Attack(Player);
        }
        // Falling below y = -8 kills the enemy through the normal damage path with 999 damage.
        if (GetComponent<Rigidbody2D>().transform.position.y < -8)
            TakeDamage(transform.position, 999, WeaponTypes.GameGod);

        if (IsDying())
        {
            transform.rotation = Quaternion.identity;
        }

        updateRotation();
    }

    void PlayRandomFootstep()
    {
        // Plays one of the two walking clips at random, passing the current animation time scale.
        footstepAudioSource = GameController.Get().SoundController.PlayRandomClip(skeleton.state.TimeScale, new AudioClip[] { Walking, Walking2 });
    }

    /// <summary>
    /// Brings a tilted enemy back upright: while falling with rotating set, it stops the spin and
    /// eases toward identity, clearing rotating once it is reached; while resting vertically with
    /// rotating clear, it keeps easing toward identity. Nothing happens while dying.
    /// </summary>
    void updateRotation()
    {
        if ((body.velocity.y < 0) && rotating && transform.rotation !=Quaternion.identity &&(!IsDying())){
            if(body.angularVelocity!=0)
                if ((body.velocity.y< 0))
                    body.angularVelocity = 0;
            // t = 5 * deltaTime is about 0.083 at 60 frames per second, so each frame covers
            // roughly 8% of the remaining angle; Unity's quaternion == tolerates a tiny
            // difference, so the later check can succeed.
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.identity, 5f*Time.deltaTime);
            if(transform.rotation == Quaternion.identity){
                rotating = false;
            }
        }
        if(!rotating){
            if((body.velocity.y == 0)&&(transform.rotation !=Quaternion.identity) &&(!IsDying())){
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.identity, 5f*Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// Only Big and Ultra swap names; the other types keep the defaults.
    /// </summary>
    public void SetBigAnimations()
    {
        if(EnemyType == EnemyTypes.Big)
        {
            WalkingAnimation = BWalkingAnimation;
            DeathAnimation = BDeathAnimation;
            AttackAnimation = BAttackAnimation;
            HurtAnimation = BHurtAnimation;
            IdleAnimation = BIdleAnimation;
        } else if(EnemyType == EnemyTypes.Ultra)
        {
            WalkingAnimation = UWalkingAnimation;
            DeathAnimation = UDeathAnimation;
            AttackAnimation = UAttackAnimation;
            HurtAnimation = UHurtAnimation;
            IdleAnimation = UIdleAnimation;
        }
    }

    /// <summary>
    /// Every Spine event deals damage to the player while in contact; this is how Ultra attacks hit
    /// the player, since Attack does no direct player damage for that type.
    /// </summary>
    void AnimationEvent(TrackEntry trackEntry, global::Spine.Event e)
    {
        if (touchingPlayer)
        {
            GameController.Get().Player.TakeDamage(transform.position, DamageProvoked, WeaponTypes.UltraZombieChain);
        }
    }
    /// <summary>
    /// Gives later tracks priority: starting the attack on track 2 clears tracks 0 and 1, and
    /// starting the death on track 3 clears tracks 0 to 2, so the new track plays alone.
    /// </summary>
    void CurrenAnimationStart(TrackEntry trackEntry)
    {
        if (trackEntry.trackIndex == 2)
        {
            skeleton.state.ClearTrack(0);
            skeleton.state.ClearTrack(1);
        }
        if (trackEntry.trackIndex == 3)
        {
            skeleton.state.ClearTrack(0);
            skeleton.state.ClearTrack(1);
            skeleton.state.ClearTrack(2);
        }
    }
    /// <summary>
    /// Any track completing clears receivingDamage. An attack completion ends the attack state and
    /// falls back to idle, except after death; the death completion drops the pickup; a hurt
    /// completion on a living Big enemy resets its slots.
    /// </summary>
    void CurrentAnimationCompleted(TrackEntry trackEntry)
    {
        receivingDamage = false;
        if (trackEntry.trackIndex == 2 && dead)
        {
            return;
        }
        if (trackEntry.trackIndex == 2)
        {
            inAttackState = false;
            setAnimation(IdleAnimation, false);
            // Clearing the recorded name keeps setAnimation's duplicate check from blocking the
            // next request.
            currentAnimation = null;
        }
        if (trackEntry.trackIndex == 3)
        {
            spawnBrain();
        }
        if (currentAnimation == HurtAnimation)
        {

            if ((EnemyType == EnemyTypes.Big)&&(!dead))
            {
                skeleton.skeleton.SetSlotsToSetupPose();
            }
            receivingDamage = false;
            currentAnimation = null;
        }
    }

    /// <summary>
    /// A name equal to currentAnimation is ignored. Death goes to track 3 without clearing tracks
    /// and returns before being recorded. Any other name resets the bones, clears all tracks,
    /// starts only if no attack is running, and is then recorded even if nothing was started or the
    /// name matches no case.
    /// </summary>
    void setAnimation(string name, bool loop)
    {
        if ((name == null) || (name != null && name != currentAnimation))
        {
            spineAnimationState = skeleton.state;
            anim = spineAnimationState.Data.SkeletonData.FindAnimation(name);
            if (name == DeathAnimation)
            {
                inAttackState = false;
                receivingDamage = false;
                skeleton.state.SetAnimation(3, name, false);
                return;
            }
            else
            {
                // The bones are reset to the setup pose so that the next animation does not start
                // from the previous pose.
                skeleton.skeleton.SetBonesToSetupPose();
                skeleton.state.ClearTracks();
                if (!inAttackState)
                {
                    if (name == AttackAnimation)
                    {
                        inAttackState = true;
                        skeleton.state.SetAnimation(2, name, loop);
                        currentAnimation = name;
                    }
                    else if (name == IdleAnimation)
                    {
                        skeleton.state.SetAnimation(0, name, loop);
                    }
                    else if (name == WalkingAnimation)
                    {
                        skeleton.state.SetAnimation(0, name, loop);
                    }
                    else if ((name == HurtAnimation)&&(!dead))
                    {
                        skeleton.state.SetAnimation(0, name, loop);
                    }
                }
            }
            currentAnimation = name;
        }
    }

    //Recover after falling to the ground
    void RestoreAfterKnockup()
    {
        // Runs on landing: it stops the body, locks rotation, turns toward the player, and only
        // then applies fallingDamage before clearing knockedUp.
        rotating = false;
        GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        GetComponent<Rigidbody2D>().fixedAngle = true;
        Flip();
        TakeDamage(Vector3.zero, fallingDamage, WeaponTypes.SandStorm);
        knockedUp = false;
    }

    /// <summary>
    /// Touching the player marks contact, except during a knockup; any other collider goes to the
    /// mob check.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject == Player && !knockedUp)
        {
            touchingPlayer = true;
        }
        else
        {
            CheckMobCollision(coll);
        }
    }

    /// <summary>
    /// Only a Floor-tagged contact ends a knockup.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (knockedUp)
        {
            if (coll.gameObject.tag == Tags.Floor.ToString())
            {
                RestoreAfterKnockup();
            }
        }

    }

    /// <summary>
    /// Attacks only active mobs whose rexpawned flag is set; OnTriggerStay calls this every physics
    /// step, so the cooldown in Attack sets the actual rate.
    /// </summary>
    void CheckMobCollision(Collider2D coll)
    {
        if (disabled)
        {
            return;
        }
        // Detect collision with mob
        if (coll.tag == "Mob" && coll.gameObject.activeSelf && coll.gameObject.GetComponent<MobAi>().rexpawned == true && !knockedUp)
        {
            Attack(coll.gameObject);
        }
    }

    void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.gameObject == Player && !knockedUp)
        {
            touchingPlayer = true;
        }
        else
        {
            CheckMobCollision(coll);
        }
    }

    /// <summary>
    /// Leaving either the player or a mob clears the same contact flag and turns the enemy again.
    /// </summary>
    void OnTriggerExit2D(Collider2D coll)
    {
        if (disabled)
            return;
        if (coll.gameObject == Player)
        {
            touchingPlayer = false;
            Flip();
        }
        if (coll.gameObject.tag == "Mob")
        {
            touchingPlayer = false;
            Flip();
        }
    }
    /// <summary>
    /// An Ultra never restarts an attack already in progress. Once the cooldown passes and the
    /// enemy is not hurt, it plays the attack and stops. Other types damage the player directly,
    /// while an Ultra kills a mob outright. A mob left with no life clears contact, so walking
    /// resumes.
    /// </summary>
    void Attack(GameObject target)
    {
        if (inAttackState && EnemyType == EnemyTypes.Ultra)
            return;
        float time = Time.time;
        if (time<lastTimeDamageProvoked + RepeatDamageTime)
        {
            return;
        }
        // The timestamp moves even when receivingDamage blocks the swing, so RepeatDamageTime 2
        // with a try at t = 10 allows the next one at t = 12.
        lastTimeDamageProvoked=time;
        if (!receivingDamage)
        {
            setAnimation(AttackAnimation, false);
            body.velocity = Vector2.zero;
            if (target.gameObject.CompareTag(Tags.Player.ToString()))
            {
                if (EnemyType != EnemyTypes.Ultra)
                {
                    //Enemies attack the player
                    target.GetComponent<PlayerBehaviour>().TakeDamage(target.transform.position, DamageProvoked, WeaponTypes.ZombieAttack);
                }

                GameController.Get().SoundController.PlayRandomClip(skeleton.state.TimeScale, new AudioClip[] { Attacking, Attacking2 });
            }
            if (target.gameObject.tag == "Mob")
            {
                //Enemies attack mobs
                if (EnemyType != EnemyTypes.Ultra)
                {
                    target.GetComponent<MobAi>().TakeDamage((int)DamageProvoked);
                }
                else {
                    target.GetComponent<MobAi>().OnDeath();
                }
                if (target.GetComponent<MobAi>().Life <= 0)
                {
                    touchingPlayer = false;
                }
            }
        }
    }
    // Ultrazombie related behaviour

    public void GetOverHere()
    {
        // Setting receivingDamage stops Update from walking until an animation completes.
        receivingDamage = true;
        setAnimation("comehere", false);
    }

    public void Knockup(Vector2 location, float damage)
    {
        knockedUp = true;
    }
    /// <summary>
    /// Ignored when dead, disabled or without a collider. The weapon is recorded for OnZombieDeath,
    /// damage is adjusted, blood spawns on the hit side, boss bars update, non-Ultra enemies
    /// flinch, health drops, and OnDeath runs at zero or below.
    /// </summary>
    public void TakeDamage(Vector2 location, float damage, WeaponTypes weapon)
    {
        if (disabled || dead || collider == null)
            return;
        LastDamageCausedBy = weapon;
        //Amplify the damage according to character upgrades
        if (weapon <= WeaponTypes.SpecialWeapon)
        {
            // Weapons at or below SpecialWeapon in enum order scale with the character's attack:
            // attack 5 turns 10 damage into 15.
            damage += damage * CharacterController.Instance.GetStatsOfSelectedCharacter().attack / 10f;
        }
        //Ultrazombie is resistant to acid rain
        if (EnemyType == EnemyTypes.Ultra && weapon == WeaponTypes.AcidRain)
        {
            // The Ultra cannot be taken below half of savedLife by acid rain: with savedLife 200
            // and health 120, a 50-point hit is cut to 20, and at health 100 or less the damage is
            // 0.
            float ckeckHealth = savedLife * 0.5f;
            if (health - damage < ckeckHealth)
            {
                damage = health - ckeckHealth;
            }
            if (health <= ckeckHealth)
            {
                damage = 0;
            }
        }
        Bounds bounds = collider.bounds;

        // The blood spot is placed at a random x in the half of the collider facing the hit, and
        // at a height within the middle 40% of the collider.
        location.x = location.x < bounds.center.x
            ? UnityEngine.Random.Range(bounds.min.x, bounds.center.x)
            : UnityEngine.Random.Range(bounds.center.x, bounds.max.x);
        location.y = UnityEngine.Random.Range(bounds.min.y + bounds.size.y * .3f, bounds.max.y - bounds.size.y * .3f);

        GameController.Get().BloodRenderer.SpawnSpotBlood(location, lookingLeft ? -1 : 1);
        if (bossEnemy==true){
            lifeBar(damage);
        }
        // An Ultra never enters the hurt state, and a running attack is not interrupted by the
        // hurt animation.
        if (EnemyType != EnemyTypes.Ultra)
        {
            receivingDamage = true;
            if (currentAnimation != AttackAnimation)
            {
                setAnimation(HurtAnimation, false);
            }
        }
        health-= damage;
        //Playing hit sound
        GameController.Get().SoundController.PlayRandomClip(skeleton.state.TimeScale, new AudioClip[] { GotHitSound });

        if (health <= 0)
        {
            OnDeath();
        }
    }

    public void Heal(float quantity)
    {
        if (disabled || dead)
            return;
    }

    public void SetWeapon(Weapon weapon)
    {
    }
    /// <summary>
    /// A dead zone of half the collider width avoids rapid flipping: with width 2 and the enemy at
    /// x = 5, it turns left only when the player is below 4 and right only above 6. Negating
    /// currentSpeed keeps it walking toward the player.
    /// </summary>
    public void Flip()
    {
        if (Player == null
            || dead)
            return;
        if ((Player.transform.position.x < transform.position.x - collider.bounds.size.x * .5f)&& !lookingLeft)
            {
                currentSpeed *= -1;
                enemyBody.transform.rotation = QuaternionLeftFlip;

                lookingLeft = true;
            }
        else if ((Player.transform.position.x > transform.position.x + collider.bounds.size.x * .5f) && lookingLeft)
            {
                currentSpeed *= -1;
                enemyBody.transform.localRotation = Quaternion.identity;

                lookingLeft = false;
            }
    }
    /// <summary>
    /// Called when the death animation on track 3 completes. The pickup lands behind the enemy, 2
    /// units away (3.5 for an Ultra), at a fixed height.
    /// </summary>
    void spawnBrain()
    {
        brainDropPlace.x = 2.0f;
        brainDropPlace.y = -2.241f;
        if((EnemyType == EnemyTypes.Ultra))
        {
            brainDropPlace.x = 3.5f;
            brainDropPlace.y = -2.241f;
        }
        Bone brainBone = skeletonRenderer.skeleton.FindBone("cerebro");
        // This zombie's brain bone and attachment are hidden so the body no longer shows the brain
        // being dropped; the setup pose shows it again when the zombie is reused.
        brainBone.scaleX = 0.0f;
        brainBone.scaleY = 0.0f;
        skeleton.skeleton.SetAttachment("cerebro", null);
        Vector2 brainSpawnPosition = Vector2.zero;
        brainSpawnPosition.y = brainDropPlace.y;
        // Facing left puts the drop to the right: an enemy at x = 1 drops at x = 3.
        brainSpawnPosition.x = transform.position.x + (lookingLeft ? +brainDropPlace.x : -brainDropPlace.x);
        if ((brainSpawnPosition.x > leftLimit.x)&&(brainSpawnPosition.x < rightLimit.x)){
            if (EnemyType != EnemyTypes.Ultra)
            {
                // Non-Ultra enemies drop brains, and the Ultra drops a remotely configured number
                // of diamonds.
                PoolOfPickups.Get().SpawnBrain(brainSpawnPosition, .2f, amountOfBrainsToDrop);
            }
            else
            {
                PoolOfPickups.Get().SpawnDiamond(brainSpawnPosition, .5f, RemoteConfig.Instance.DiamondsToDropEnemyUltra_Remote);
            }
        }
    }
    /// <summary>
    /// Goes through TakeDamage so that death follows the usual path; does nothing once dead or
    /// disabled.
    /// </summary>
    public void Kill()
    {
        TakeDamage(transform.position, health, WeaponTypes.GameGod);
    }

    void OnEnable()
    {
        // Restores the rolled health on each reuse; on the first activation savedLife is still 0
        // here, and Start then sets the real value.
        health = savedLife;
        if ((HpBar!=null)&&(EnemyType==EnemyTypes.Big)){
            HpBar.SetActive(true);
        }
        // An Ultra lazily creates a 0.4-second footstep clock, shows the shared boss health bar,
        // subscribes itself to it and hides its own bar.
        if ((EnemyType == EnemyTypes.Ultra)&&( UIController.Get()!=null)){
            if (ultraFootStepClock == null)
            {
                ultraFootStepClock = new Clock(0.4f, PlayRandomFootstep);
            }
            ultraFootStepClock.Start();
            EnemyBossHpBar = UIController.Get().EnemyBossHealthBar;
            EnemyBossHpBar.SetActive(true);
            EnemyBossHpBar.GetComponent<EnemyBossHealthBarScript>().Subscribe(this);
            HpBar.SetActive(false);
        }
    }

    void OnDisable()
    {
        // A Big boss has its bar scale reset to full and its bar hidden, ready for reuse; an Ultra
        // leaves the shared boss bar.
        if (bossEnemy == true)
        {
            tempVec3.x = 1;
            tempVec3.y = 1;
            tempVec3.z = 1;
            if (EnemyType == EnemyTypes.Big)
            {
                if(hpBarSpriterenderer!=null)
                    hpBarSpriterenderer.gameObject.transform.localScale = tempVec3;
                if(HpBar!= null)
                    HpBar.SetActive(false);
            }
        }
        if (EnemyType == EnemyTypes.Ultra)
        {
            if (EnemyBossHpBar != null)
            {
                EnemyBossHealthBarScript hpBarScript = EnemyBossHpBar.GetComponent<EnemyBossHealthBarScript>();
                if (hpBarScript != null)
                {
                    hpBarScript.UnSubscribe(this);
                }
            }
        }
    }

    /// <summary>
    /// Used by OnDeath in place of dying: the enemy becomes Special with fresh health, damage and
    /// experience values, so it keeps fighting and no death is recorded yet.
    /// </summary>
    void TransformIntoSuperZombie()
    {
        transformAnimationObject.SetActive(true);
        GetComponentInChildren<Animator>().SetTrigger("transform");
        EnemyType = EnemyTypes.Special;
        health = SpecialZombieHealth;
        DamageProvoked = SpecialZombieDamage;
        brainDropPlace = SpecialZombieBrainDrop;
        ExperienceDrop = SpecialZombieExperienceDrop;
        inAttackState = false;
    }
    /// <summary>
    /// Reverses TransformIntoSuperZombie from the saved values; Reset calls it for Special enemies.
    /// </summary>
    void DisTransformSuperZombie()
    {
        transformAnimationObject.SetActive(false);
        EnemyType = EnemyTypes.Basic;
        health = StartingHealth;
        DamageProvoked = savedZombieDamage;
        brainDropPlace = SpecialZombieBrainDrop;
        ExperienceDrop = savedExperienceDrop;
        skeleton.skeleton.SetSkin("zombie 1");
        enemyBody.transform.localScale = savedSize;
    }

    public void OnDeath()
    {
        if (EnemyType == EnemyTypes.Ultra)
        {
            ultraFootStepClock.Reset();
            ultraFootStepClock.Pause();
        }

        // The transformation roll happens before any death bookkeeping, so a transformed enemy
        // gives no experience and no death event.
        if (EnemyType == EnemyTypes.Basic && UnityEngine.Random.Range(0f, 1f) <= SpecialZombieProbability)
        {
            TransformIntoSuperZombie();
            return;
        }
        transform.rotation = Quaternion.identity;
        HpBar.SetActive(false);
        skeleton.state.TimeScale = 1f;

        GameController.Get().OnZombieDeath(EnemyType, LastDamageCausedBy);
        GameController.Get().SoundController.PlayOneShot(DieSound);


        gameObject.layer = LayerMask.NameToLayer("DeadBody");

        // dead is set before the death animation so that an attack completing on track 2 is
        // ignored by CurrentAnimationCompleted.
        dead = true;
        setAnimation(DeathAnimation, false);
        inAttackState = false;
        if (body != null)
        {
            body.velocity = Vector2.zero;
        }

        receivingDamage = true;

        GameController.Get().AddExperience(ExperienceDrop);
        // The collider stops being a trigger, so the body stays as a solid object, and disabled
        // blocks further damage and mob checks.
        collider.isTrigger = false;
        disabled = true;


        receivingDamage = false;
        tempVec3.Set(.4f, .4f, 1);
        gameObject.transform.localScale = tempVec3;
        // After 3 seconds ForceFree starts the fade, and Update frees the enemy once it is
        // transparent.
        Invoke("ForceFree", 3);
    }

    void FadeOutBody()
    {
        // Waits 1 second, fades the skeleton over 1 second, then frees the enemy; the sequence is
        // kept in action so that Reset can stop it.
        action = Actions.Sequence(
            Actions.Delay(1),
            Actions.FadeOut(skeleton, 1),
            Actions.Run(Free, null)
        );

        Actions.AddAction(action);
    }
    /// <summary>
    /// Returns the enemy to the spawner that owns it; with no spawner, nothing happens.
    /// </summary>
    public void Free(object param)
    {
        if (SpawnSource != null)
        {
            SpawnSource.Free(this);
        }
    }

    public void Revive ()
    {
        // Emptying the recorded name lets setAnimation accept the walk request.
        currentAnimation = string.Empty;
        skeleton.state.ClearTracks ();
        skeleton.skeleton.SetToSetupPose();
        setAnimation (WalkingAnimation, true);
    }

    /// <summary>
    /// Prepares a pooled enemy for reuse: stops a pending fade, restores the layer, health, flags,
    /// opaque white color, pose, rotation and scale, and reverts a Special enemy to Basic.
    /// </summary>
    public void Reset()
    {
        if (action != null)
        {
            action.Stop();
        }

        gameObject.layer = LayerMask.NameToLayer("Enemies");

        action = null;
        health = StartingHealth;

        dead = false;
        setAnimation(WalkingAnimation, true);
        skeleton.skeleton.SetColor(Color.white);
        skeleton.skeleton.SetToSetupPose();
        transform.rotation = Quaternion.identity;
        body.transform.rotation = Quaternion.identity;
        disabled = false;
        receivingDamage = false;
        touchingPlayer = false;

        tempVec3.x = .4f;
        tempVec3.y = .4f;
        tempVec3.z = 1;
        gameObject.transform.localScale = tempVec3;

        if (EnemyType == EnemyTypes.Special)
        {
            DisTransformSuperZombie();
        }
    }

    /// <summary>
    /// True from OnDeath until Reset.
    /// </summary>
    public bool IsDying()
    {
        return disabled;
    }

    /// <summary>
    /// For an Ultra, raises the damage as a fraction of savedLife; for other types, shrinks the
    /// bar's x scale by that fraction, so savedLife 200 and damage 50 take a full bar from 1 to
    /// 0.75.
    /// </summary>
    public void lifeBar(float damage){
        float per;
        if (EnemyType == EnemyTypes.Ultra)
        {
            if (OnTakeDamageHPBar != null)
            {
                per = damage / savedLife;
                OnTakeDamageHPBar(per);
            }
        }
        else {
            tempVec3 = hpBarSpriterenderer.gameObject.transform.localScale;
            per = damage / savedLife;
            tempVec3.x -= per;
            hpBarSpriterenderer.gameObject.transform.localScale = tempVec3;
        }
    }
    /// <summary>
    /// Starts the pooled fade only while the object is still active.
    /// </summary>
    void ForceFree()
    {
        if (this.gameObject.activeSelf)
        {
            fadding = true;
            ColorSwapperPool.Get().DoAFade(skeleton);
        }
    }

    void onGameEnd(System.Object source, System.EventArgs args)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Slows both animation and movement by the controller's slow-motion factor and sets
    /// soundDisabled.
    /// </summary>
    void onPlayerDeath(System.Object source, System.EventArgs args)
    {
        skeleton.state.TimeScale *= GameController.Get().OnDeathSlowmoScale;
        currentSpeed *= GameController.Get().OnDeathSlowmoScale;
        soundDisabled = true;
    }
}
