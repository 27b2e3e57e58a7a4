/*
 * Finds the projectile of the weapon for the saved character: it takes the CharacterType at the
 * skin's index and offsets its number by 12 into WeaponsList.
 */
using UnityEngine;

public class SpecialWeapon : MonoBehaviour 
{
	CharacterType CharacterWeapon;
	ProjectileType Projectile;

	public ProjectileType SetProjectile()
	{
		CharacterWeapon = (CharacterType)System.Enum.GetValues(typeof(CharacterType)).GetValue(SaveData.Instance.Data.skin);

		return Projectile = WeaponController.Get().WeaponsList[((int)CharacterWeapon)+12].GetComponent<Weapon>().ProjectileType;
	}
}
