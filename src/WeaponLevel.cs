/*
 * Keeps a statically reachable list of WeaponStats by weapon type, plus the projectile prefabs
 * loaded on Start from the Projectile resources folder.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WeaponLevel : MonoBehaviour {
	public GameObject[] Projectiles;
	public List<WeaponStats> weaponList 
	= new List<WeaponStats>();
	static WeaponLevel instance;
	public WeaponLevel() {
		instance = this;
	}
	// Use this for initialization
	void Start () {
		Projectiles = Resources.LoadAll<GameObject>("Projectile");
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	public void showlist()
	{
		foreach(WeaponStats w in weaponList)
		{
			Debug.Log(w.type);
			Debug.Log(w.damage);
		}
	}
	public static WeaponLevel Get() {
		return instance;
	}
	public void UpdateWeapon(WeaponStats wep)
	{
		for(int i = 0 ; i < weaponList.Count; i++)
		{
			// Every entry with a matching type is replaced, not just the first one.
			if (weaponList[i].type == wep.type) {
				weaponList[i] = wep;
			}
		}
	}
	public WeaponStats retWeapon(WeaponTypes wep){
		// Indexing uses the type's numeric value, so the list must be ordered by WeaponTypes and
		// hold at least that many entries.
		return weaponList[(int)wep];
	}
	public GameObject retProjectile(String Name){
		for(int i = 0 ; i < Projectiles.Length;i++)
		{
			// Returns the first prefab whose name matches exactly, or null when none does.
			if(Projectiles[i].gameObject.name == Name)
			{
				return Projectiles[i];
			}
		}
		return null;
	}
}
