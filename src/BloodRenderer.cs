/*
 * Spawns pooled blood splash animations at world positions: a spot splash, or one of several side
 * splashes chosen by type. Both spawn methods take the first object from one shared list, then
 * place it, set its animation and mirrored scale, and play it. If the list is empty, the call
 * shows nothing and only grows the pool for later calls. Objects are created under this transform
 * with their sprite renderer off, and each receives the list through SetPool. Nothing is spawned
 * unless the enabled flag is set, and Start builds the pool only if the flag is already set then.
 */
using System.Collections.Generic;
using UnityEngine;

public class BloodRenderer : MonoBehaviour
{
    /// <summary>
    /// Number of objects the first growth creates, and the least any growth reaches.
    /// </summary>
    public int MinPoolSize = 6;
    public bool enabled = false;
    public AnimationSet[] sideBlood;
    public AnimationSet spotBlood;
    public GameObject usableAnimator;

    private List<GameObject> animatorPool = new List<GameObject>();
    /// <summary>
    /// Counts every object ever created, not how many are waiting in the list.
    /// </summary>
    private int animatorPoolSize = 0;
    private Vector3 tempVec3 = new Vector3(1f, 1f, 1f);

    void Start()
    {
        if (enabled)
            initPools();
    }

    void initPools()
    {
        growAnimatorPool(MinPoolSize);
    }

    public void SpawnSpotBlood(float x, float y, int orientation)
    {
        tempVec3.Set(x, y, 1f);
        SpawnSpotBlood(tempVec3, orientation);
    }

    public void SpawnSpotBlood(Vector3 position, int orientation)
    {
        if (!enabled)
            return;

        if (animatorPool.Count > 0)
        {
            GameObject usableAnimation = animatorPool[0];
            animatorPool.RemoveAt(0);
            // The position argument is a copy, so reusing tempVec3 for the scale below does not
            // move the object.
            usableAnimation.transform.position = position;
            UsableAnimation animator = usableAnimation.GetComponent<UsableAnimation>();
            animator.InvokeForceFree();
            animator.Set(spotBlood);
            // A negative orientation mirrors the sprite on x; for scale 0.5 and orientation -1 the
            // local scale becomes (-0.5, 0.5, 1).
            tempVec3.Set(spotBlood.scale * (orientation < 0 ? -1 : 1), spotBlood.scale, 1f);
            usableAnimation.transform.localScale = tempVec3;
            // Rotate adds to the reused object's current rotation, giving each spot splash a
            // random angle.
            usableAnimation.transform.Rotate(0, 0, Random.Range(0f, 360f));
            animator.Play(0);
        }
        else
        {
            // With size 6 this adds objects for indices 6 to 11, then the size counter becomes 12;
            // a pool never built (enabled after Start) gets its first MinPoolSize objects.
            growAnimatorPool(Mathf.Max(animatorPoolSize * 2, MinPoolSize));
        }
    }

    public void SpawnSideBlood(float x, float y, int orientation, int type)
    {
        tempVec3.Set(x, y, 1f);
        SpawnSideBlood(tempVec3, orientation, type);
    }

    public void SpawnSideBlood(Vector3 position, int orientation, int type)
    {
        if (!enabled)
            return;

        List<GameObject> pool = animatorPool;
        if (pool.Count > 0)
        {
            GameObject usableAnimation = pool[0];
            pool.RemoveAt(0);
            usableAnimation.transform.position = position;
            UsableAnimation animator = usableAnimation.GetComponent<UsableAnimation>();
            // type indexes sideBlood directly, so it must lie within that array.
            animator.Set(sideBlood[type]);
            tempVec3.Set(sideBlood[type].scale * (orientation < 0 ? -1 : 1), sideBlood[type].scale, 1f);
            usableAnimation.transform.localScale = tempVec3;
            animator.Play(0);
        }
        else
        {
            growAnimatorPool(Mathf.Max(animatorPoolSize * 2, MinPoolSize));
        }
    }

    void growAnimatorPool(int grow)
    {
        // Creates objects from the current size up to grow, which becomes the size.
        for (int i = animatorPoolSize; i < grow; i++)
        {
            animatorPool.Add(createAnimator(animatorPool));
        }
        animatorPoolSize = grow;
    }

    GameObject createAnimator(List<GameObject> pool)
    {
        GameObject go = Instantiate(usableAnimator, Vector3.zero, Quaternion.identity);
        go.GetComponent<SpriteRenderer>().enabled = false;
        UsableAnimation animator = go.GetComponent<UsableAnimation>();
        animator.SetPool(pool);
        go.transform.parent = this.transform;
        return go;
    }
}
