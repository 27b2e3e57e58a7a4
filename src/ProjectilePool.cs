/*
 * Holds one list of pre-created, inactive projectile instances per projectile type and per
 * character-specific special shot, and lends them out with a cap on how many of each are out at
 * once. Start creates MaxProjectilePerType instances for every index except 0; Obtain removes the
 * front instance of the chosen list and counts it in spawned, and Free resets it, appends it back
 * and lowers the count.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ProjectilePool : MonoBehaviour {
    static Vector3 InvalidPosition = new Vector3 (-1f, -1f, -1f);

    public GameObject PoolTransform;
    /// <summary>
    /// Indexed like pools: ProjectileType values first, then one slot per CharacterType.
    /// </summary>
    public GameObject[] ProjectilePrefab = new GameObject[System.Enum.GetValues(typeof(ProjectileType)).Length + System.Enum.GetValues(typeof(CharacterType)).Length];
    public int MaxProjectilePerType = 16;

    private List<List<GameObject>> pools = new List<List<GameObject>> ();
    private int[] spawned;

    public ProjectilePool() {

    }

    // Use this for initialization
    void Start () {

        int numberOfPools = System.Enum.GetValues (typeof (ProjectileType)).Length + System.Enum.GetValues (typeof (CharacterType)).Length;
        initPrefabs (ProjectilePrefab, numberOfPools);
        spawned = new int[pools.Count];

    }

    /// <summary>
    /// Index 0 gets an empty list and no instances; every other index needs a prefab with a
    /// Projectile component.
    /// </summary>
    public void initPrefabs (GameObject[] projectiles, int length) {
        for (int i = 0; i < length; i++) {
            List<GameObject> list = new List<GameObject> ();
            pools.Add (list);

            if(i == 0) {
                continue;
            }

            for (int j = 0; j < MaxProjectilePerType; ++j) {
                GameObject bullet = GameObject.Instantiate (projectiles[i], InvalidPosition, Quaternion.identity);
                bullet.SetActive (false);
                bullet.transform.position = InvalidPosition;
                bullet.transform.parent = PoolTransform.transform;
                var projectile = bullet.GetComponent<Projectile>();
                projectile.SpawnSource = this;
                projectile.projIndex = i;

                list.Add (bullet); // add to the projectile pool
            }
        }

    }

    public GameObject Obtain (ProjectileType type) {
        if (type == ProjectileType.None) {
            return null;
        }
        int pool_index = (int) type;

        // Special shots use a pool per skin: the index is Special's value plus the saved skin plus
        // one, so skin 2 gives Special plus 3.
        if (type == ProjectileType.Special) {
            pool_index += SaveData.Instance.Data.skin + 1;
            
        }
        List<GameObject> pool = pools[pool_index];

        // Returns null when the list is empty or the cap is reached; the object comes back
        // inactive, and SetSpeed is what activates it.
        if (pool.Count > 0 && spawned[pool_index] < MaxProjectilePerType) {
            GameObject result = pool[0];
            pool.RemoveAt (0);
            spawned[pool_index]++;
            return result;
        } else {
            return null;
        }
    }

    public void Free (Projectile projectile) {

        projectile.Reset ();
        pools[projectile.projIndex].Add (projectile.gameObject);
        spawned[projectile.projIndex]--;
    }

}
