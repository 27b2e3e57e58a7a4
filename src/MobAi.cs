/*
 * A melee mob driven by a Spine skeleton. While rexpawned is true, it walks left or right by
 * setting its Rigidbody2D velocity every frame, turns at walls, and hits the EnemyAI targets it
 * overlaps. Trigger callbacks clear serching and call MeleeAttack, which plays the attack
 * animation and stops the body. Spine's Complete event then ends the attack so Update can resume
 * walking. TakeDamage can lead to OnDeath, which stops, fades and deactivates the object, and
 * Reset restores life and appearance for reuse.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using GameScripts.Utilities;

public class MobAi : MonoBehaviour
{
    
    private SkeletonAnimation skeleton;
    private SkeletonRenderer skeletonRenderer;
    private Spine.AnimationState spineAnimationState;
    
    #region RETRO FITTING

    public float Size = 1;
    public float speed = 1;
    public float visionRange = 1;
    

    Vector3 mobSize = new Vector3(0.2f, 0.2f, 0);

    Vector2 horizontalForce = new Vector2(1, 0);
    Vector2 vectorVisionRange = new Vector2();
    Vector3 tempVec3 = Vector3.zero;
    Vector2 tempVec2 = Vector2.zero;
    private bool serching = true;

    private Weapon weapon;
    private float lastShootTime;

    public float Damage
    {
        get { return damage; }
        set { damage = value; }
    }

    public SkeletonAnimation Skeleton
    {
        get { return skeleton; }
        set { skeleton = value; }
    }

    public float RepeatDamageTime
    {
        get { return repeatDamageTime; }
        set { repeatDamageTime = value; }
    }

    public float Life
    {
        get { return life; }
        set { life = value; }
    }

    public float damage = 100;   
    public float repeatDamageTime = 1;
    public float life = 1000;
    
    private Weapon WeaponCopy;

    private bool Attacking;

    #endregion

    /// <summary>
    /// savedLife keeps the starting life so Reset can restore it. The Complete handler is attached
    /// once here, and the random timeScale between 0.9 and 1.2 makes each mob animate at a slightly
    /// different speed.
    /// </summary>
    void Start()
    {
        savedLife = life;
        horizontalForce.x = speed;
        vectorVisionRange.x = visionRange;
        skeleton = GetComponent<SkeletonAnimation>();
        skeletonRenderer = GetComponent<SkeletonRenderer>();
        spineAnimationState = skeleton.state;
        spineAnimationState.Complete += CurrentAnimationCompleted;
        AIMelee();
        SetAnimation(0, "quieto", true);
        
        skeleton.timeScale = Random.Range(0.9f, 1.2f);
    }


    private bool touchingEnemy;
    public bool firstFrame = true;
    /// <summary>
    /// This fires when any track finishes, but it tests the tracked currentAnimation name rather
    /// than trackEntry. The attack therefore ends only if ataque is still the last name set, and
    /// the mob then goes back to the idle loop.
    /// </summary>
    private void CurrentAnimationCompleted(TrackEntry trackEntry)
    {
        if(rexpawned)
        { 
            serching = true;
            if (currentAnimation == "ataque")
            {
                Attacking = false;
                SetAnimation(0, "quieto", true);
                serching = true;
            }
        }
    }

    public string currentAnimation = string.Empty;

    /// <summary>
    /// Sets the tint and fixed eye and hand attachments, and empties the dedo and socaloArmaDerecha
    /// slots. It then scales x and y by Size, leaving z at 0, and mirrors the mob with a 180 degree
    /// Y rotation when lookingLeft starts true.
    /// </summary>
    private void AIMelee()
    {
        skeleton.skeleton.SetColor(color);
        skeleton.skeleton.SetAttachment("socaloManoDerecha", "manoAbierta");
        skeleton.skeleton.SetAttachment("ojo", "ojo enojado");
        skeleton.skeleton.SetAttachment("ojo atras", "ojo enojado");
        skeleton.skeleton.SetAttachment("socaloManoIzquierda", "manoAbierta");
        skeleton.skeleton.SetAttachment("dedo", null);
        skeleton.skeleton.SetAttachment("socaloArmaDerecha", null);

        mobSize.x = Size;
        mobSize.y = Size;
        transform.localScale = mobSize;

        if (lookingLeft)
        {
            transform.localRotation = Quaternion.Euler(0, 180, 0);
        }
    }

    #region MELEE

    /// <summary>
    /// Hits are limited to one per repeatDamageTime seconds. With repeatDamageTime 1 and a hit at
    /// 3.0, a call at 3.5 does nothing and one at 4.0 hits again. Because lastTimeDamageProvoked
    /// starts at 0, the first hit needs Time.time of at least 1.
    /// </summary>
    public void MeleeAttack(Collider2D col)
    {
        if(rexpawned)
        {
            var time = Time.time;
            if (time >= lastTimeDamageProvoked + repeatDamageTime)
            {
                lastTimeDamageProvoked = time; 
                
                SetAnimation(3, "ataque", false);
                Attacking = true;
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;

                col.gameObject.GetComponentInParent<EnemyAI>().TakeDamage(transform.position, damage, WeaponTypes.ZombiffMob);
            }
        }
    }

    private float lastTimeDamageProvoked = 0;

    #endregion
    

    /// <summary>
    /// Spine is only called when the name differs from currentAnimation. A single name is tracked
    /// for all layers, so after quieto on track 0, caminata on track 1 goes through, but a repeated
    /// caminata on any track is skipped.
    /// </summary>
    private void SetAnimation(int layer, string animation, bool loop)
    {
        if (currentAnimation != animation)
        {
            currentAnimation = animation;
            skeleton.state.SetAnimation(layer, animation, loop);
        }
    }

    private Action action;
    public float savedLife;

    public Color color;

    /// <summary>
    /// Death needs life below zero. With life 1000, a hit of 1000 leaves 0 and the mob keeps going,
    /// and any further positive damage calls OnDeath.
    /// </summary>
    public void TakeDamage (float damage)
    {
        life -= damage;

        if (life < 0)
            OnDeath();
    }

    void Update()
    {
        if(rexpawned)
        {
            #region Mob Un/Flipping

            if (!Attacking && !touchingEnemy)
            {
                serching = true;
                SetAnimation(1, "caminata", true);
            }

            // Walking is held off while ataque is the tracked name. Otherwise the velocity becomes
            // (±speed, 0) in the facing direction, which replaces any vertical motion. In every
            // other state the body is stopped.
            if (serching && currentAnimation != "ataque")
            {
                SetAnimation(1, "caminata", true);
                if(!lookingLeft)
                {
                    horizontalForce.x = speed;
                    GetComponent<Rigidbody2D>().velocity = horizontalForce;
                }
                else
                {
                    horizontalForce.x = -speed;
                    GetComponent<Rigidbody2D>().velocity = horizontalForce;
                } 
            }
            else
            { 
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            }

            #endregion
        }
    }

    void ContinueSerch()
    {
        serching = true;
    }

    public bool lookingLeft = false;
    public bool rexpawned;

    #region ON TRIGGER FUNCTIONS

    /// <summary>
    /// A wall runs both Flip and WallFlip, which leaves the mob facing away from it. If the mob
    /// faces right and the wall is to its right, Flip does nothing and WallFlip turns it left. If
    /// the wall is to its left, Flip turns it left and WallFlip turns it right again.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.CompareTag(Tags.Wall.ToString()))
        {
            Flip(coll.transform.position);
        }

        if (coll.gameObject.CompareTag(Tags.Enemy.ToString()))
        {
            if(coll.gameObject.activeSelf)
                if(!coll.gameObject.GetComponentInParent<EnemyAI>().IsDying())
                {
                    serching = false;
                    Flip(coll.transform.position);
                    MeleeAttack(coll);
                }
        }

        if (coll.gameObject.CompareTag(Tags.Wall.ToString()))
        {
            WallFlip();
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.CompareTag(Tags.Player.ToString()))
        { 
            serching = true;
        }
    }

    void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.gameObject.CompareTag(Tags.Enemy.ToString()))
            if (coll.gameObject.activeSelf)
                if(!coll.gameObject.GetComponentInParent<EnemyAI>().IsDying())
                {
                    serching = false; 
                    MeleeAttack(coll);                
                }
    }

    #endregion

    #region TURN AROUND

    public void WallFlip()
    {
        if(lookingLeft)
        {
            transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        else if(!lookingLeft)
        {
            transform.localRotation = Quaternion.Euler(0, 180, 0);
        }
        lookingLeft = !lookingLeft;
    }
    
    #endregion


    Quaternion QuaternionLeftFlip = Quaternion.Euler(0, 180, 0);

    public void Flip(Vector3 enemy)
    {        
        tempVec3 = transform.position;

        if (enemy.x < transform.position.x && !lookingLeft)
        {
            lookingLeft = !lookingLeft;
            transform.localRotation = QuaternionLeftFlip;
        }
        else if (enemy.x > transform.position.x && lookingLeft)
        {
            lookingLeft = !lookingLeft;
            transform.localRotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// rexpawned is cleared first, which halts Update, MeleeAttack and the completion handler.
    /// ForceFade runs two seconds later, after the 0.5 second delay and the 0.5 second fade.
    /// </summary>
    public void OnDeath()
    {        
        rexpawned = false;   
        skeleton.state.ClearTracks();
        SetAnimation(2, "muerte", false);
        tempVec3 = Vector3.zero;
        GetComponent<Rigidbody2D>().velocity = tempVec3;
        
        FadeOutBody();
        Invoke("ForceFade", 2f);
    }

    private void FadeOutBody()
    {
        action = Actions.Sequence(Actions.Delay(0.5f), Actions.FadeOut(skeleton, 0.5f));
        Actions.AddAction(action);
    }

    private void ForceFade()
    {
        if (this.gameObject.activeSelf)
            this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Prepares a pooled mob at the given mesh sorting order. SetToSetupPose returns every slot to
    /// its default attachment, which is why the eye and hand attachments are set again after it.
    /// </summary>
    public void Reset(int layer)
    {
        if (skeleton == null || skeleton.state == null)
            skeleton = GetComponent<SkeletonAnimation>();

        skeleton.state.ClearTracks();
        SetAnimation(0, "quieto", true);        
        skeleton.skeleton.SetColor(color);
        skeleton.gameObject.GetComponent<MeshRenderer>().sortingOrder = layer;
        life = savedLife;
        serching = true; 
        Attacking = false;
        skeleton.skeleton.SetToSetupPose();

        skeleton.skeleton.SetAttachment("ojo", "ojo enojado");
        skeleton.skeleton.SetAttachment("ojo atras", "ojo enojado");
        skeleton.skeleton.SetAttachment("socaloManoIzquierda", "manoAbierta");
        skeleton.skeleton.SetAttachment("socaloManoDerecha", "manoAbierta");
        skeleton.skeleton.SetAttachment("dedo", null);
        skeleton.skeleton.SetAttachment("socaloArmaDerecha", null);
    }
}
