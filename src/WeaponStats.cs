/*
 * Holds one weapon's unlock data and combat stats. lvlUP moves each stat linearly from its base
 * toward its max as the level rises to maxlevel. Clone makes an inactive copy under
 * WeaponController.
 */
using UnityEngine;
using System;

public class WeaponStats : MonoBehaviour
{
	public bool unlocked;
	public bool automatic;
	public int level;
	public int DiamondsToUnlock;

	public WeaponTypes type = WeaponTypes.Pistol;
	public bool spawnsCasings = true;

	public int levelToUnlock = 1;

	public int brainCost = 1;

	//level stats
	public int maxlevel = 5;
	public int maxPenetration = 1;
	public float damage = 10.0f;
	public float damageBase = 10.0f;
	public float damageMax = 100.0f;

	public float range = 10.0f;
	public float rangeBase = 10.0f;
	public float rangeMax = 40.0f;

	public float rateOfFire = 0.5f;
	public float rateOfFireBase = 0.5f;
	public float rateOfFireMax = 0.1f;

	public float ammo = 5.0f;
	public float ammoBase = 5.0f;
	public float ammoMax = 30.0f;

	//funcsions
	static WeaponStats Clone (WeaponStats other)
	{		
		// Instantiate appends (Clone) to the name, so the name is copied back.
		WeaponStats newW = Instantiate (other, other.transform.position, Quaternion.identity);
		newW.name = other.name;

		newW.type = other.type;

		newW.damage = other.damage;
		newW.damageBase = other.damageBase;

		newW.ammo = other.ammo;
		newW.ammoBase = other.ammoBase;

		newW.rateOfFire = other.rateOfFire;
		newW.rateOfFireBase = other.rateOfFireBase;

		newW.range = other.range;
		newW.rangeBase = other.rangeBase;

		newW.automatic = other.automatic;

		newW.brainCost = other.brainCost;

		newW.unlocked = other.unlocked;
		newW.levelToUnlock = other.levelToUnlock;
		newW.level = other.level;

		newW.transform.SetParent (WeaponController.Get ().transform);
		newW.gameObject.SetActive (false);

		return newW;
	}

	public WeaponStats Clone ()
	{
		return Clone (this);
	}

	public void lvlUP (int lvl)
	{
		// Level 0 restores base stats; levels above maxlevel change nothing.
		if (lvl == 0) {
			SetToDefault ();
			return;
		}

		if (lvl > maxlevel) { //no more level
			return;
		}

		//{(max - min)/max-level) * lvl-actual} + min = newStat
		damage = ((damageMax - damageBase) / maxlevel) * lvl + damageBase;
		if (damage > damageMax) {
			damage = damageMax;
		}

		range = ((rangeMax - rangeBase) / maxlevel) * lvl + rangeBase;
		if (range > rangeMax) {
			range = rangeMax;
		}

		// This stat falls instead: 0.5 to 0.1 at level 2 of 5 gives 0.5-0.16 = 0.34.
		rateOfFire = rateOfFireBase - ((rateOfFireBase - rateOfFireMax) / maxlevel) * lvl;
		if (rateOfFire < rateOfFireMax) {
			rateOfFire = rateOfFireMax;
		}

		// The step is truncated: 5 to 32 at level 3 of 5 gives 16.2, cut to 16, so ammo is 21.
		ammo = (int)((ammoMax - ammoBase) / maxlevel * lvl) + ammoBase;
		if (ammo > ammoMax) {
			ammo = ammoMax;
		}

		level = lvl;
	}

	public WeaponTypes Type {
		get { 				
			return type;
		}
		set { 
			type = value;
		}
	}

	public void SetToDefault ()
	{
		damage = damageBase;
		range = rangeBase;
		rateOfFire = rateOfFireBase;
		ammo = ammoBase;
	}
}
