/*
 * Fires a weapon held by the player, enforcing a rate-of-fire cooldown and an ammo count.
 * Projectile weapons launch a pooled projectile from the hand bone; raycast weapons show a
 * per-type effect and cast a ray that damages enemies up to the penetration limit. Attach binds
 * the player and must come before firing, since firing reads the player's facing and bones.
 * Automatic weapons set Firing so Update keeps calling Fire, with the cooldown limiting the actual
 * shots.
 */
using UnityEngine;
using GameScripts.Utilities.ExtensionMethods;
using Spine.Unity;
using System;


public class Weapon : MonoBehaviour
{
	public enum WeaponHand
    {
        Right,
        Left
    }

    public AudioClip FireSound1;
    public AudioClip FireSound2;

    public AudioClip FireSound
    {
        get { return FireSound1; }
        set { FireSound1 = value; }
    }

    [HideInInspector]
    public WeaponTypes WeaponType
    {
        get { return WeaponStats.Type; }
    }

    [Range(0.0f, 1.0f)]
    public float Volume = 1.0F;

    [Header("Targets")]
    public LayerMask EnemyLayerMask = 9;

	public AnimationSet shootAnimation;
    public bool RaycastBased = true;
    public bool debugRayCast = true;

    public ProjectileType ProjectileType;

    public WeaponStats WeaponStats
    {
        get
        {
            // Lazy lookup lets the property work before Start has run; a value set through the
            // setter is kept.
            if (weaponStats == null)
            {
                weaponStats = GetComponent<WeaponStats>();
            }

            return weaponStats;
        }
        set
        {
            weaponStats = value;
        }
    }

    private Vector2 position2d;
    private float rotation;

    private Transform player;
    private PlayerBehaviour playerScript;
    private WeaponStats weaponStats;
    private Spine.Unity.SkeletonAnimation skeleton;
    private Spine.Unity.SkeletonRenderer skeletonRenderer;

    private Vector2 range;

    private Vector2 direction = LEFT;
    private static Vector2 LEFT = new Vector2(-1f, 0f);

    private Vector3 tempVec3 = new Vector3();
	private Vector3 tempVec32 = new Vector3();

	public float plusCassingRightOffset;
	public Vector3 cassingLaunchPoint = new Vector3(0.52f, +1.9f);

	float shotsInSecond;
	public float ammo = 0f;

	public bool Firing = false;
	private float lastShootTime;

	// Use this for initialization
	private void Start()
	{
		weaponStats = GetComponent<WeaponStats>();
    }

	private void Update () {
		if (Firing && weaponStats.automatic){
			Fire(false);
		}
	}

	public void Attach(Transform player)
	{
		this.player = player;
		playerScript = player.gameObject.GetComponent<PlayerBehaviour>();
		Firing = false;
	}

	private Vector2 buildRange()
	{
		// Range lies along x only and is negated when the player faces left; e.g. range 5 gives
		// (-5, 0) facing left.
		range.x = weaponStats.range;
		range.y = 0f;

		if (player.GetComponent<PlayerBehaviour>().lookingLeft)
		{
			range.x *= -1;
		}

		return range;
	}

	void SetSizeOfTheLAzer (float x, float y)
	{
		tempVec32 = Vector3.zero;
		tempVec32 = WeaponController.Get ().RayContained.transform.localScale;
		tempVec32.x = x;
		tempVec32.y = y;
		WeaponController.Get ().RayContained.transform.localScale = tempVec32;
		tempVec32 = WeaponController.Get ().RayContained.transform.position;
	}

	void LaunchLazer()
	{
		tempVec32 = WeaponController.Get ().LaserOfDeathRay.transform.localScale;
		
		// The puff spawns at x=+1 when facing left and at x=-1 when facing right, and the laser's
		// x scale is made negative or positive to match the facing.
		if (playerScript.lookingLeft) {
			tempVec3 = Vector3.zero;
			tempVec3.x+=1;
			tempVec3.y+=0.3f;
			ParticleController.Get ().ShootPartilce (tempVec3,200); //puff particles

			if (tempVec32.x > 0) {
				tempVec32.x = -tempVec32.x;
			}
		
		} else {
			
			tempVec3 = Vector3.zero;
			tempVec3.x-=1;
			tempVec3.y+=0.3f;
			ParticleController.Get ().ShootPartilce (tempVec3,200);//right offset + puff particles
			
			tempVec32.x = Math.Abs(tempVec32.x);
		}
		
		WeaponController.Get ().LaserOfDeathRay.transform.localScale = tempVec32;
		WeaponController.Get ().LaserOfDeathRay.transform.GetChild (0).GetComponent<ColorSwaper> ().fadding = true;

	}

	public void ShootParticle(float offsetX, float offsetY)
	{
		// Offsets are taken from the origin, with offsetX mirrored by facing: positive x when
		// looking left, negative when looking right.
		if (playerScript.lookingLeft) {
			tempVec3 = Vector3.zero;
			tempVec3.x+=offsetX;
			tempVec3.y+=offsetY;
			ParticleController.Get ().ShootPartilce (tempVec3,200);
		} else {
			tempVec3 = Vector3.zero;
			tempVec3.x-=offsetX;
			tempVec3.y+=offsetY;
			ParticleController.Get ().ShootPartilce (tempVec3,200);
		}
	}

	public void SetAmmo(float ammo)
	{
		this.ammo = ammo;

		if(playerScript != null){
			playerScript.InformAmmoChanged (ammo);
		}
	}
		
	public bool Fire(bool doublePistolShot)
	{	
		float time = Time.time;
		// A double pistol shot halves the cooldown; e.g. rateOfFire 0.4 allows one every 0.2
		// seconds.
		float rateOfFire = doublePistolShot? weaponStats.rateOfFire / 2.0f : weaponStats.rateOfFire;
		 
		// Spray ignores ammo, while other types need at least one round; a rejected shot returns
		// false without updating lastShootTime.
		if ((time - lastShootTime < rateOfFire) || (weaponStats.type != WeaponTypes.Spray && ammo < 1))
		{
			return false;
		}

		lastShootTime = time;

		if (weaponStats.type != WeaponTypes.Spray) {
			ammo--;
		}
				
		if (playerScript != null) {
			playerScript.InformAmmoChanged (ammo);
		}
		
		if (!RaycastBased) {
			// Projectile type weapon
			GameObject projectile = GameController.Get().ProjectilePool.Obtain (this.ProjectileType);
			Projectile p = projectile.GetComponent<Projectile> ();
			p.Start ();
			
			Vector3 startingPoint = playerScript.RightShootBones.Bones [(int)weaponStats.Type].transform.position; // Position of the hand bone..
			// The projectile starts 0.15 units above the right hand bone chosen by weapon type.
			startingPoint.y += 0.15f;
			
			projectile.transform.position = startingPoint;
			p.SetDamage (weaponStats.damage);
			p.SetSpeed (player.gameObject);
		} else {
			// Uzi and Rifle get ShootTrail(true), unlisted types get the default trail, and Spray
			// shows nothing here.
			switch(weaponStats.type)
			{
			case WeaponTypes.Shotgun:
				ShootParticle(0.5f,0.1f);
				break;
			case WeaponTypes.Desintegrator:
				LaunchLazer();
				break;
			case WeaponTypes.Uzi:
			case WeaponTypes.Rifle:
				TrailManager.Get().ShootTrail(true);
				break;
			case WeaponTypes.Spray:
				break;
			default:
				TrailManager.Get().ShootTrail();
				break;
			}
			
			if(weaponStats.Type != WeaponTypes.Spray){
				shootRaycast();
			}
			
			
			// Only raycast weapons update Firing; projectile weapons leave it unchanged.
			if (weaponStats.automatic) {
				Firing = true;
			} else {
				Firing = false;
			}
			
			if (weaponStats.spawnsCasings) {
				spawnCasing ();
			}
		}
		
		// The player's fire animation plays only for the main shot, while the shoot animation
		// plays for both, on the left hand bone for a double pistol shot.
		if (!doublePistolShot) {
			playerScript.setFireAnimation();
		}

		playShootAnimation(doublePistolShot);
		
		// Once ammo is exactly 0, CanShoot is cleared; this check also runs for Spray, whose ammo
		// is never decremented.
		if (ammo == 0) {
			playerScript.CanShoot = false;
		}
				
		return true;
	}

    void shootRaycast()
    {
        var col = player.GetComponent<BoxCollider2D>();

        // The ray starts at the collider's centre, pushed 0.4 units toward the facing side, and
        // runs for the weapon's range against the enemy layer mask.
        direction = playerScript.lookingLeft ? LEFT : Vector2.right;

        var bounds = col.bounds;
        position2d.y = bounds.center.y;
        position2d.x = bounds.center.x + (direction.x * 0.4F);

        RaycastHit2D[] hits = Physics2D.RaycastAll(position2d, direction, weaponStats.range, EnemyLayerMask);

        tempVec3 = position2d;
        tempVec3.x += weaponStats.range * direction.x;

        // Only hits tagged Enemy whose EnemyAI is not dying count toward maxPenetration; e.g. with
        // maxPenetration 2 at most two live enemies are damaged, and any other hits are passed
        // over.
        for (int penetratedCount = 0, hitCount = 0; hits.Length > hitCount && penetratedCount < weaponStats.maxPenetration; hitCount++)
        {
            RaycastHit2D hit = hits[hitCount];

            if (hit.transform.CompareTag(Tags.Enemy.ToString()))
            {
                EnemyAI enemy = hit.transform.gameObject.GetComponentInParent<EnemyAI>();

                if (!enemy.IsDying())
                {
                    enemy.TakeDamage(hit.point, weaponStats.damage, weaponStats.type);
                    penetratedCount++;
                }
            }
        }
    }

    private void playShootAnimation(bool doublePistolShot)
    {
        UsableAnimation anim;

        if (doublePistolShot)
        {
            anim = playerScript.LeftShootBones.Get((int)weaponStats.Type).GetComponent<UsableAnimation>();
        }
        else
        {
            anim = playerScript.RightShootBones.Get((int)weaponStats.Type).GetComponent<UsableAnimation>();
        }

        anim.Set(shootAnimation);
        anim.Play();
    }

    private void spawnCasing()
    {
        GameObject casing = CasingPool.Get().Obtain();

		bool looksRight = !playerScript.lookingLeft;

        Casing casingScript = casing.GetComponent<Casing>();

		// Facing left adds the full launch point; facing right adds plusCassingRightOffset to x
		// only, e.g. offset 0.2 gives x +0.72 and y +1.9.
		tempVec3 = GameController.Get ().Player.gameObject.transform.position;

        if (!looksRight)
        {
			tempVec3 += cassingLaunchPoint;
        }
        else
        {
			tempVec3.x += cassingLaunchPoint.x + plusCassingRightOffset;
			tempVec3.y += cassingLaunchPoint.y;
        }

        casingScript.Launch(tempVec3, looksRight, weaponStats.type);
    }
}
