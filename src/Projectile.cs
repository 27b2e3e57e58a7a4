/*
 * Moves a pooled shot after it is fired and applies its damage on contact or when its lifetime
 * ends. ProjectilePool lends out an inactive instance, SetDamage and SetSpeed prepare it, and a
 * trigger hit damages enemies either directly or through two horizontal raycasts, plays the impact
 * effects and schedules selfDestruct. selfDestruct returns the object to its SpawnSource, whose
 * Free calls Reset, or destroys it when it has no pool.
 */
using System.Collections.Generic;
using GameScripts.Utilities;
using UnityEngine;

public class Projectile : MonoBehaviour {
    /// <summary>
    /// Direction of the second, leftward raycast in damageRaycastTargets.
    /// </summary>
    static readonly Vector2 LEFT = new Vector2 (-1f, 0);
    #region Hacks

    public ProjectilePool SpawnSource;
    public ProjectileType Type = ProjectileType.Bubble;
    public WeaponTypes WeaponType;
    public LayerMask Targets;

    public int proyectilePoolIndex;
    /// <summary>
    /// Pool index set by ProjectilePool when it creates the instance; Free uses it to put this
    /// object back into the same list.
    /// </summary>
    public int projIndex;
    public bool forceBased;

    #endregion

    #region Behavior parameters

    [Header ("Behavior parameters")]
    public float speed = 20f;
    public Vector2 force = new Vector2 (100f, 120f);

    #endregion

    #region Explosion Damage

    [Space (10)]
    [Header ("Explosion Damage")]
    public bool RaycastBased;
    public float ExplosionRange;
    public float ExplosionY;
    
    #endregion

    #region Life parameters
    public bool Life;
    [Space (10)]
    [Header ("Life parameters")]
    public float DurationAfterImpact = 0.2f;
    /// <summary>
    /// Only counted by Update when Life is true.
    /// </summary>
    public float LifeDuration = 0.2f;
    public GameObject explosionAnimation;

    #endregion

    #region Animations
    public GameObject Trail;
    #endregion

    #region Audio
    public AudioClip explosionSound;
    #endregion

    /// <summary>
    /// startingScale is captured in Start and gravityScale in SetSpeed, so Reset can put both back
    /// after an impact changes them.
    /// </summary>
    private Vector3 startingScale;
    private float damage;
    private float timeAlive;
    private bool alive;
    private float gravityScale;
    private bool fired;

    private Vector2 tempVec = default (Vector2);
    private Vector3 tempVec3 = Vector3.zero;
    private Quaternion QuaternionLeftFlip = Quaternion.Euler (0f, 180f, 0f);

    public void SetDamage (float damage) {
        this.damage = damage;
    }

    /// <summary>
    /// Activates the shot and sets its motion from the shooter, whose GameObject must carry
    /// PlayerBehaviour and Rigidbody2D; direction is -1 when the player looks left, else 1.
    /// </summary>
    public void SetSpeed (GameObject player) {
        gameObject.SetActive (true);
        fired = true;
        if (Trail != null) {
            Trail.SetActive (false);
        }
        PlayerBehaviour p = player.GetComponent<PlayerBehaviour> ();
        gravityScale = GetComponent<Rigidbody2D> ().gravityScale;

        float vx = player.GetComponent<Rigidbody2D> ().velocity.x;
        int direction = (p.lookingLeft) ? -1 : 1;

        if (forceBased) {
            tempVec.Set (vx, 0);
            GetComponent<Rigidbody2D> ().velocity = tempVec;

            tempVec.Set (force.x * direction, force.y);
            GetComponent<Rigidbody2D> ().AddForce (tempVec);

            // The spin is drawn around its current value and mirrored by direction; from 10 it
            // lands between -10 and 30, and a left shot negates that.
            rotationSpeed = Random.Range (rotationSpeed - 20, rotationSpeed + 20);
            rotationSpeed *= direction;
            GetComponent<Rigidbody2D> ().angularVelocity = rotationSpeed;
        } else {

            // The shooter's horizontal speed is added, so speed 20 fired left while moving at 3
            // gives -17.
            tempVec.Set (speed * direction + vx, 0);
            GetComponent<Rigidbody2D> ().velocity = tempVec;
            // The sprite keeps its own orientation for left shots and is turned 180 degrees about
            // Y for right shots.
            if (p.lookingLeft) {
                transform.localRotation = Quaternion.identity;
            } else {
                transform.localRotation = QuaternionLeftFlip;
            }

        }

        // Special shots get a random starting Z angle (the int overload gives 0 to 359) and spin
        // at rotationSpeed, unless the Vampire skin is saved.
        if (Type == ProjectileType.Special) {
            if (SaveData.Instance.Data.skin != (int)CharacterType.Vampire) {
                Rigidbody2D rb = this.GetComponent<Rigidbody2D> ();

                tempVec3.Set(0, 0, Random.Range (0, 360));
                if (Type != ProjectileType.Grenade) {
                    transform.Rotate (tempVec3);
                }
                rb.angularVelocity = rotationSpeed;
            }

        }
        alive = true;

    }

    /// <summary>
    /// Stops the shot, deals damage once, starts the impact effects and clears alive so Update
    /// stops counting lifetime; selfDestruct then runs DurationAfterImpact seconds later unless
    /// Reset cancels it first.
    /// </summary>
    public void fakeOnTriggerEnter2D (Collider2D col) {
        GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
        if (RaycastBased) {
            damageRaycastTargets ();
        } else if (col.gameObject.CompareTag (Tags.Enemy.ToString ())) {
            col.gameObject.GetComponentInParent<EnemyAI> ().TakeDamage (Vector2.zero, damage, WeaponType);
        }
        DisableEffects ();
        alive = false;

        Invoke ("selfDestruct", DurationAfterImpact);
    }

    // Use this for initialization
    public void Start () {
        if (Trail != null) {
            Trail.SetActive (true);
        }
        // Start runs once, on first activation, so this is the scale the instance had then and the
        // one Reset restores.
        startingScale = transform.localScale;

        GetComponent<SpriteRenderer> ().sortingLayerName = "Foreground";

        setAnimationScale ();
    }

    /// <summary>
    /// Casts two rays of length ExplosionRange from the collider's centre x at height ExplosionY,
    /// right then left, filtered by Targets; enemies already dying are skipped.
    /// </summary>
    private void damageRaycastTargets () {
        Vector2 origin, dir;
        Bounds colBounds = GetComponent<CircleCollider2D> ().bounds;
        origin.y = ExplosionY;
        dir = Vector2.right;

        origin.x = colBounds.center.x;
        RaycastHit2D[] hits = Physics2D.RaycastAll (origin, dir, ExplosionRange, Targets);

        // An enemy hit by both rays, such as one at the origin, is damaged only once because the
        // leftward pass skips objects recorded here.
        HashSet<GameObject> hitEnemies = new HashSet<GameObject> ();

        foreach (var hit in hits) {
            if (hit.transform.CompareTag (Tags.Enemy.ToString ())) {
                EnemyAI _enemyAI = hit.transform.gameObject.GetComponentInParent<EnemyAI> ();
                if (!_enemyAI.IsDying ()) {
                    _enemyAI.TakeDamage (hit.point, damage, WeaponType);
                    hitEnemies.Add (hit.transform.gameObject);
                }
            }
        }

        dir = LEFT;

        hits = Physics2D.RaycastAll (origin, dir, ExplosionRange, Targets);
        foreach (var hit in hits) {
            if (!hitEnemies.Contains (hit.transform.gameObject)) {
                if (hit.transform.CompareTag (Tags.Enemy.ToString ())) {
                    EnemyAI _enemyAI = hit.transform.gameObject.GetComponentInParent<EnemyAI> ();
                    if (!_enemyAI.IsDying ()) {
                        _enemyAI.TakeDamage (hit.point, damage, WeaponType);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The explosion is sized to range plus scale plus one; ExplosionRange 2 and scale 1 give an
    /// explosion of 4 by 4.
    /// </summary>
    private void setAnimationScale () {
        if (explosionAnimation != null) {

            tempVec3 = Vector3.zero;
            float currentSize = this.gameObject.transform.localScale.x + 1f;
            tempVec3.x = ExplosionRange + currentSize;
            tempVec3.y = ExplosionRange + currentSize;
            explosionAnimation.transform.localScale = tempVec3;
        }
    }

    private void DisableEffects () {
        if (Trail != null) {
            Trail.SetActive (false);
        }
        Animator animator = this.gameObject.GetComponent<Animator> ();
        if (animator != null) {
            animator.SetTrigger ("explode");
        }

        if (explosionAnimation != null) {
            explosionAnimation.SetActive (true);
        }
        SpriteRenderer sprite = this.GetComponent<SpriteRenderer> ();
        if (sprite != null) {
            sprite.enabled = false;
        }
        ParticleSystem particleSystem = this.GetComponent<ParticleSystem> ();
        if (particleSystem != null) {
            particleSystem.Stop ();
        }
        // Zero gravity keeps a grenade in place while its explosion plays; Reset restores the
        // value stored in SetSpeed.
        if (Type == ProjectileType.Grenade) {
            GetComponent<Rigidbody2D> ().gravityScale = 0;
        }

        if (explosionSound != null) {
            GameController.Get ().SoundController.PlayOneShot (explosionSound);
        }

    }

    // Update is called once per frame
    private void Update () {
        // Lifetime expiry only applies to shots marked Life that are still in flight; when it
        // passes LifeDuration the shot plays its effects and returns at once, with no impact
        // damage.
        if (!alive || !Life) {
            return;
        }
        timeAlive += Time.deltaTime;

        if (timeAlive > LifeDuration) {
            DisableEffects ();
            selfDestruct ();
        }
    }

    public float rotationSpeed = 10f;
    Quaternion rotation = new Quaternion (0, 0, 360, 0);
    private void Rotation () {
        rotation.z += 20;
        if (rotation.z > 360) {
            rotation.z = 0;
        }
        transform.rotation = Quaternion.Lerp(transform.rotation, rotation, (10f * Time.deltaTime));
    }

    void OnTriggerEnter2D (Collider2D col) {
        fakeOnTriggerEnter2D (col);
    }

    /// <summary>
    /// With a pool, Free resets the shot and appends it to its list; the object is deactivated and
    /// stopped right after.
    /// </summary>
    void selfDestruct () {
        if (explosionAnimation != null) {
            explosionAnimation.SetActive (false);
        }
        if (SpawnSource != null) {
            SpawnSource.Free (this);
        } else {
            Debug.Log ("Destroying Projectile:" + Type.ToString ());
            Destroy (gameObject);
        }

        gameObject.SetActive (false); // go back to the pool
        GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
    }

    /// <summary>
    /// Cancels a pending selfDestruct so it cannot fire after the instance is reused, and restores
    /// speed, scale, visibility and, for grenades, gravity.
    /// </summary>
    public void Reset () {
        CancelInvoke ();
        timeAlive = 0;
        GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
        alive = false;
        SpriteRenderer sr = GetComponent<SpriteRenderer> ();
        transform.localScale = startingScale;
        if (Type == ProjectileType.Grenade) {
            GetComponent<Rigidbody2D> ().gravityScale = gravityScale;
        }
        if (sr != null) {
            sr.enabled = true;
        }
    }

}
