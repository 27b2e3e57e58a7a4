/*
 * Drives a bat that orbits the player, chases an enemy, flies back to the player, or carries
 * picked-up items to the player. The mode lives in public bool flags, which each State method sets
 * so that exactly one is true, and Update runs the movement for each set flag. BatManager and this
 * bat's own trigger both switch it to attacking. Losing the target sends it back to following, and
 * reaching the player's x while following switches it to orbiting. Start also schedules the
 * object's deactivation after timeToDisable seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class DraculaSpecialProjectile : MonoBehaviour
{
    #region Variables

    public WeaponTypes WeaponType = WeaponTypes.SpecialWeapon;

    private Vector3 tempVec3 = Vector3.zero;

    public Transform folllowingTarget;

    public float MinimalPlayerDistance = 0.15f;

    public float speed = 6f;
    public float rotatingSpeed = 180f;
    public float rotatingRadius = 1.9f;

    /// <summary>
    /// When set, the trigger never picks a target.
    /// </summary>
    public bool isThisDeliveryBat;

    public bool orbitPlayer;
    public bool attacking;
    public bool delivery;

    public bool followPlayer;
    public bool serchingItems;

    public bool dropItems;

    public Transform targetPos;
    public EnemyAI enemyTarget;

    public float damage = 150f;

    public List<GameObject> pickedUpItems = new List<GameObject>();

    public float timeToDisable = 60f;

    public BatManager batManager;

    public bool lookingLeft;

    public GameObject body;
    public AudioClip[] ShriekSounds;

    public float lastTimeTargeted;

    float tim;

    private float delayToResetTarget = 2f;

    Quaternion QuaternionLeftFlip = Quaternion.Euler(0, 180, 0);

    #endregion

    #region Properties

    /// <summary>
    /// These properties wrap the same flags but skip the resets of the other flags that the State
    /// methods perform.
    /// </summary>
    public bool OrbitingPlayer { get { return orbitPlayer; } set { orbitPlayer = value; } }

    public bool Attacking { get { return attacking; } set { attacking = value; } }

    #endregion

    #region CORE

    void Start()
    {
        folllowingTarget = GameController.Get().Player.transform;
        // Start runs once per component, so deactivating and re-enabling the object does not
        // schedule this again.
        Invoke("Disable", timeToDisable);

        OrbitingingState();
    }

    void Awake()
    {
        // Awake precedes Start, and both select orbiting, so Start overrides any state set in
        // between.
        OrbitingingState();
    }

    void Disable()
    {
        gameObject.SetActive(false);
    }

    void Update()
    {
        // A dead or deactivated target is dropped and the bat returns toward the player; the
        // second check re-tests for null because the first may already have cleared it.
        if (enemyTarget != null)
        {
            if (enemyTarget.dead)
            {
                enemyTarget = null;
                targetPos = null;
                FollowingState();
            }

            if (enemyTarget != null && !enemyTarget.gameObject.activeSelf)
            {
                enemyTarget = null;
                targetPos = null;
                FollowingState();
            }
        }

        if (followPlayer)
        {
            FollowPlayer();
        }
        if (orbitPlayer)
        {
            OrbitPlayer();
        }
        if (delivery)
        {
            MoveCrates();
            Delivery();
        }
        if (attacking)
        {
            AttackEnemy();
        }

        // Facing is left alone while following.
        if (!followPlayer)
        {
            WhereLookAt();
        }
    }

    void WhereLookAt()
    {
        if (!attacking)
        {
            // Orbiting faces with the player: identity when the player looks left, and a 180
            // degree turn about y otherwise.
            if (GameController.Get().Player.lookingLeft)
            {
                body.transform.localRotation = Quaternion.identity;
            }
            else
            {
                body.transform.localRotation = QuaternionLeftFlip;
            }
        }
        else
        {
            // Attacking mirrors that rule relative to the enemy and needs an EnemyAI on the very
            // object that targetPos belongs to.
            if (targetPos.gameObject.GetComponent<EnemyAI>().lookingLeft)
            {
                body.transform.localRotation = QuaternionLeftFlip;
            }
            else
            {
                body.transform.localRotation = Quaternion.identity;
            }
        }
    }

    void OrbitPlayer()
    {
        // Translate to circle movement
        tempVec3 = folllowingTarget.position;
        // The bat is first pushed onto the circle of rotatingRadius around the player along its
        // current direction; if it sits exactly on the player, the zero direction leaves it there.
        tempVec3 = folllowingTarget.position + (transform.position - tempVec3).normalized * rotatingRadius;
        transform.position = tempVec3;
        // It then turns about the player on the z axis: at 180 degrees per second and 60 frames
        // per second that is 3 degrees a frame, a full lap every 2 seconds.
        transform.RotateAround(folllowingTarget.position, Vector3.forward, rotatingSpeed * Time.deltaTime);
        // RotateAround also spins the object itself, so its rotation is set back upright.
        transform.rotation = Quaternion.identity;

        //Evitate Z distance
        tempVec3 = transform.position;
        tempVec3.z = 0;
        transform.position = tempVec3;
    }

    void FollowPlayer()
    {
        float step = speed * Time.deltaTime;
        tempVec3 = GameController.Get().Player.gameObject.transform.position;
        // Height is pinned to a fixed world y and z to 0, whatever the player's height.
        tempVec3.y = -0.4539378f;
        tempVec3.z = 0;

        transform.position = Vector3.MoveTowards(transform.position, tempVec3, step);
        // MoveTowards returns the target exactly once it is within one step, so this exact
        // comparison is reached; it can also hold earlier if only y differs.
        if (transform.position.x == tempVec3.x)
        {
            OrbitingingState();
        }
    }

    void RemoveDyingTargets()
    {
        for (int i = 0; i < batManager.Targets.Count; i++)
        {
            if (batManager.Targets[i].GetComponent<EnemyAI>().IsDying())
            {
                batManager.Targets.RemoveAt(i);
                // Stepping back keeps the element that shifted into slot i from being skipped.
                i--;
            }
        }
    }

    void AttackEnemy()
    {
        if (targetPos == (null))
        {
            FollowingState();
            return;
        }

        float step = speed * Time.deltaTime;

        Vector3 tempPos = transform.position;

        // Only the bat's own z is flattened; the target position is used as is.
        tempPos.z = 0f;

        tempPos = Vector3.MoveTowards(tempPos, targetPos.position, step);

        // Approaching the enemy is all this method does; it applies no damage.
        transform.position = tempPos;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Only a non-delivery bat that is orbiting reacts. The enemy must pass the same checks as
        // in BatManager's trigger and already be in its Targets list, and it stays in that list.
        if (isThisDeliveryBat == false)
        {
            if (orbitPlayer)
            {
                if (col.gameObject.tag == Tags.Enemy.ToString()
                && col.GetComponentInParent<EnemyAI>().IsDying() == false
                && col.gameObject.name == "Enemy")
                {
                    if (col.gameObject.transform.position.x
                   > GameObject.Find("PlayerLimitLeft").transform.position.x)
                    {
                        if (col.gameObject.transform.position.x
                      < GameObject.Find("PlayerLimitRight").transform.position.x)
                        {
                            if (batManager.Targets.Contains(col.gameObject.gameObject))
                            {
                                // targetPos is the collider's own transform, while enemyTarget
                                // comes from its parent chain.
                                targetPos = col.gameObject.transform;
                                enemyTarget = col.GetComponentInParent<EnemyAI>();
                                AttackingState();
                            }

                        }
                    }
                }
            }
        }
    }

    public void MoveCrates()
    {
        // Sligding the items with the bats
        for (int i = 0; i < pickedUpItems.Count; i++)
        {
            // Items are snapped to the bat on every frame, which carries them along.
            pickedUpItems[i].transform.position = transform.position;
        }
    }

    void Delivery()
    {
        float step = speed * Time.deltaTime;
        tempVec3 = folllowingTarget.position;
        // The drop point is one unit above the player, at the player's own z.
        tempVec3.y += 1;
        transform.position = Vector3.MoveTowards(transform.position, tempVec3, step);
        // Same exact-arrival test as in FollowPlayer: the items drop and the bat heads back to the
        // player.
        if (transform.position.x == tempVec3.x)
        {
            DropCrates();
            FollowingState();
        }
    }

    void DropCrates()
    {
        for (int i = 0; i < pickedUpItems.Count; i++)
        {
            tempVec3.Set(0, 0, 0);
            // Each item needs a Rigidbody2D, and its velocity is zeroed before it is released.
            pickedUpItems[i].GetComponent<Rigidbody2D>().velocity = tempVec3;

            pickedUpItems.RemoveAt(i);
            // Because of the removal at i and the step back, the loop always works on index 0 and
            // ends with the list empty.
            i--;
        }
    }

    public void AttackingState()
    {
        orbitPlayer = false;
        followPlayer = false;
        delivery = false;
        attacking = true;
        dropItems = false;
    }

    public void FollowingState()
    {
        orbitPlayer = false;
        followPlayer = true;
        delivery = false;
        attacking = false;
        dropItems = false;
    }

    public void OrbitingingState()
    {
        orbitPlayer = true;
        followPlayer = false;
        delivery = false;
        attacking = false;
        dropItems = false;
    }

    public void DeliveryingState()
    {
        orbitPlayer = false;
        followPlayer = false;
        delivery = true;
        attacking = false;
        dropItems = false;
    }

    /// <summary>
    /// No branch in Update reads dropItems, so in this state the bat does not move and only its
    /// facing updates.
    /// </summary>
    public void DropState()
    {
        orbitPlayer = false;
        followPlayer = false;
        delivery = false;
        attacking = false;
        dropItems = true;
    }

    #endregion
}
