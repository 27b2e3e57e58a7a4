/*
 * Owns the player's set of weapon objects and a pool of explosion objects, reached through the
 * static Get. Initialize clones each weapon prefab under this object, levels it from saved data
 * according to the loaded scene, hides it, and unlocks those whose unlock level has been reached.
 * It then fills the explosion pool and, in the shop, sorts the by-level list. GetWeapon and
 * GetWeaponByLevel hand out those clones, and explosions leave through GetExplosion and come back
 * through free.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using GameScripts.Utilities;
using System.Linq;

public class WeaponController : MonoBehaviour, IPool
{
    static WeaponController instance;
	bool initialized = false;

    public GameObject LaserOfDeathRay;
	public GameObject RayContained;
	public GameObject TrailManager;
	public WeaponDock weaponDock;

    [Header("Weapons")]
    public GameObject[] WeaponsList = new GameObject[12];
    private List<GameObject> explosionPool;

    [Header("Explosion Particle Pool"), Space(10)]
    public GameObject ExplosionPoolParent;
    public GameObject explosionPrefab;
	public GameObject[] weaponsByLevel = new GameObject[12];

    public int ExplosionPoolSize = 5;

    /// <summary>
    /// Both the constructor and Awake set the static instance, so Get returns whichever controller
    /// was constructed or awakened last.
    /// </summary>
    public WeaponController()
    {
        explosionPool = new List<GameObject>();
        instance = this;
    }

	void Awake(){
		instance = this;
	}
	public void Initialize(){
		this.WeaponsList = GetComponent<WeaponController>().WeaponsList;
		AntiUniShit();
		// We duplicate all the weapons, so that each set of weapons is unique to each player
		for (int i = 0; i < WeaponsList.Length; i++) {		
			// Each clone replaces the prefab reference in its own slot, so from then on
			// WeaponsList holds scene objects.
			WeaponsList[i] = Instantiate(WeaponsList[i], transform.position, Quaternion.identity);
			WeaponsList[i].transform.SetParent(transform);
			WeaponStats ws = WeaponsList[i].GetComponent<WeaponStats>();
			int lvl = 0;
			// In the game scene the level comes straight from saved data by weapon type. In the
			// shop, a type beyond the saved array gets level 1. In any other scene lvl stays 0.
			if (Application.loadedLevelName.Equals(SceneNames.GameScene.ToString()))
			{
				lvl = SaveData.Instance.Data.levelWeapons [(int)ws.type];
			}
			else if (Application.loadedLevelName.Equals(SceneNames.Shop.ToString()))
			{				
				if (((int)ws.type) < SaveData.Instance.Data.levelWeapons.Length){
					lvl = SaveData.Instance.Data.levelWeapons [(int)ws.type];
				}
				else {
					lvl = 1;
				}
			}
			ws.lvlUP(lvl);
			WeaponsList[i].SetActive(false);
			weaponsByLevel[i] = WeaponsList[i];
		}
		autoUnlockWeapons();
		if (explosionPrefab != null && ExplosionPoolParent != null)
		{
			growExplosionPool();
		}
		//order the weapons by level to unlock in the shop
		if (Application.loadedLevelName == "Shop"){
			// OrderBy is stable, so weapons with equal levelToUnlock keep their list order.
			this.weaponsByLevel = weaponsByLevel.OrderBy(o=>o.GetComponent<Weapon>().WeaponStats.levelToUnlock).ToArray();
		}
		this.initialized = true;
	}		
	
	void AntiUniShit() {

		for (int i = 0; i < WeaponsList.Length; i++) {
			WeaponsList[i].GetComponent<Weapon>().WeaponStats = WeaponsList[i].GetComponent<WeaponStats>();
		}
	}

	public void restartWeapons()
	{
		for(int i = 0 ; i < SaveData.Instance.Data.levelWeapons.Length;i++)
		{
			SaveData.Instance.Data.levelWeapons[i] = 0;
		}
	}
    public GameObject GetWeapon(int index)
    {
        // When the clone has no WeaponStats, the stats from the dock's entry at the same index are
        // attached to its Weapon instead.
        GameObject weaponGO = GetComponent<WeaponController>().WeaponsList[index];

        var weaponStats = weaponGO.GetComponent<WeaponStats>();

        if (weaponStats == null)
        {
            weaponStats = weaponDock.WeaponZ[index].GetComponent<WeaponStats>();
            weaponGO.GetComponent<Weapon>().WeaponStats = weaponStats;
        }

        if (weaponGO.GetComponent<Weapon>().WeaponStats == null)
        {
            weaponGO.GetComponent<Weapon>().WeaponStats = WeaponsList[index].GetComponent<WeaponStats>();
        }

        return weaponGO;
    }
	public GameObject GetWeapon(WeaponTypes weaponInside)
	{
		// This is the same lookup as GetWeapon(int), using the type's numeric value as the slot,
		// so WeaponsList must be ordered by WeaponTypes.
		GameObject weaponGO = WeaponsList[(int)weaponInside];
		
		var weaponStats = weaponGO.GetComponent<WeaponStats>();
		
		if (weaponStats == null)
		{
			weaponStats = weaponDock.WeaponZ[(int)weaponInside].GetComponent<WeaponStats>();
			weaponGO.GetComponent<Weapon>().WeaponStats = weaponStats;
		}
		
		if (weaponGO.GetComponent<Weapon>().WeaponStats == null)
		{
			weaponGO.GetComponent<Weapon>().WeaponStats = WeaponsList[(int)weaponInside].GetComponent<WeaponStats>();
		}
		
		return weaponGO;
	}

	public GameObject GetWeaponByLevel(int index)
	{
		if (!initialized)
		{
			Initialize();
		}
		return weaponsByLevel[index];
	}

    private void growExplosionPool()
    {
        for (int i = 0; i < ExplosionPoolSize; i++)
        {
            GameObject prefab = explosionPrefab;

            // Each explosion points its Pooleable Source at this controller, which is how it gets
            // back into the list through free.
            GameObject go = Instantiate(prefab, Vector3.zero, prefab.transform.rotation);
            go.GetComponent<Pooleable>().Source = this;
            go.transform.parent = transform;
            explosionPool.Add(go);
        }
    }

    public GameObject GetExplosion()
    {
        // An empty pool grows by ExplosionPoolSize instances; if that size is 0 or less, nothing
        // is added and null is returned.
        if (explosionPool.Count == 0)
        {
            growExplosionPool();
        }

        if (explosionPool.Count > 0)
        {
            var explosion = explosionPool[0];

            explosionPool.RemoveAt(0);

            explosion.SetActive(true);

            return explosion;
        }

        return null;
    }
	
	private void autoUnlockWeapons()
	{
		for (int i = 0; i < WeaponsList.Length; i++) {
			WeaponStats ws = WeaponsList[i].GetComponent<WeaponStats>();
			if (SaveData.GetActualLevel() >= ws.levelToUnlock){
				ws.unlocked = true;
			}
		}
	}
	
	public void UpdateWeapons()
	{
		for (int i = 0; i < WeaponsList.Length; i++) {
			WeaponStats ws = WeaponsList[i].GetComponent<WeaponStats>();
			// Unlike autoUnlockWeapons, this writes the unlock into saved data, indexed by list
			// position.
			if (SaveData.GetActualLevel() >= ws.levelToUnlock){
				SaveData.Instance.Data.unLockedWeapons[i] = true;
			}
		}
	}
	
	public static WeaponController Get() {
		return instance;
	}
	
	#region IPool Implementation
	
	public void free (object obj)
	{
		// Returned objects go to the end of the list while GetExplosion takes from the front, so
		// explosions are reused in first-in-first-out order.
		explosionPool.Add(((IPooleable)obj).Object);
	}
	
	#endregion
}
