/*
 * Places and fires particle bursts at the player's weapon. The constructor records the instance
 * for the static Get. Start caches the player and lists every direct child of playerSkeleton as a
 * weapon bone, in child order. ShootPartilce picks one of four particle systems by facing and by
 * LightMachineGun, moves it to the bone for the current weapon type plus an offset, and Play emits
 * the stored amount at once.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine;

public class ParticleController : MonoBehaviour
{
    private static ParticleController instance;

    public List<ParticleSystem> particles = new List<ParticleSystem>();
    List<GameObject> weaponBones = new List<GameObject>();

    public ParticleController()
    {
        instance = this;
    }
    
    public static ParticleController Get()
    {
        return instance;
    }

    public ParticleSystem particleSystem;
    public Bone anchor;
    public GameObject playerSkeleton;
    public Vector2 offset = new Vector2(0, 0);
    public float ZOffset = 0.3f;
    private Vector3 startingPosition;
    public bool alive;

    private PlayerBehaviour playerScript;

    private Vector3 tempVec = new Vector3(0, 0, 0);

    public void Start()
    {
        playerScript = GameController.Get().Player;
        FillTransformBones();
        startingPosition = transform.position;
        
    }

    public void SetAnchor(Bone anchor, Transform skeletonTransform)
    {
        this.anchor = anchor;
        UpdatePosition();
    }

   
    int emissionamount;

    public void Play()
    {
        if (particleSystem != null)
        {
            particleSystem.Emit(emissionamount);
            alive = true;
        }
    }

    public void Stop()
    {
        if (particleSystem != null)
        {
            particleSystem.Stop();
            alive = false;
        }
    }

    /// <summary>
    /// Spine bone world coordinates are relative to the skeleton, so TransformPoint on
    /// playerSkeleton turns them into scene coordinates before the offset is added. z is then set
    /// to 0, and tempVec is cleared for its next use.
    /// </summary>
    void UpdatePosition()
    {
        tempVec.Set(anchor.WorldX, anchor.WorldY, startingPosition.z);

        var v = playerSkeleton.transform.TransformPoint(tempVec);
        tempVec.Set(v.x + offset.x, v.y + offset.y, 0);

        transform.position = tempVec;
        tempVec.Set(0, 0, 0);
    }

    void LateUpdate()
    {
        
    }

    /// <summary>
    /// particles needs at least four entries: 0 and 2 for facing left, 1 and 3 for facing right,
    /// with 2 and 3 for the light machine gun. weaponBones is indexed by the weapon type's integer
    /// value. A bone at (2, 1) with offset (0.5, 0, 0) places the system at (2.5, 1, 0).
    /// </summary>
    public void ShootPartilce(Vector3 offset, int amount)
    {
        if (playerScript == null)
        {
            playerScript = GameController.Get().Player.GetComponent<PlayerBehaviour>();
        }

        emissionamount = amount;

        if (playerScript.lookingLeft)
        {
            if (GameController.Get().Player.Weapon.WeaponType == WeaponTypes.LightMachineGun)
                particleSystem = particles[2];
            else
                particleSystem = particles[0];
        }
        else
        {
            if (GameController.Get().Player.Weapon.WeaponType == WeaponTypes.LightMachineGun)
                particleSystem = particles[3];
            else
                particleSystem = particles[1];
        }

        tempVec = Vector2.zero;

        tempVec.x = weaponBones[(int)playerScript.Weapon.WeaponStats.type].transform.position.x;
        tempVec.y = weaponBones[(int)playerScript.Weapon.WeaponStats.type].transform.position.y;
        tempVec += offset;

        particleSystem.transform.position = tempVec;
        Play();
    }

    void FillTransformBones()
    {
        for(int i = 0; i < playerSkeleton.transform.childCount; i++)
        {
            weaponBones.Add(playerSkeleton.transform.GetChild(i).gameObject) ;
        }
    }
}
