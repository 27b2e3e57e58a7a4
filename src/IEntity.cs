/// <summary>
/// Contract for things that take damage at a location, heal, and receive a weapon.
/// </summary>
public interface IEntity {

  void TakeDamage(UnityEngine.Vector2 location, float damage, WeaponTypes lastDamageCausedBy);
  void Heal(float quantity);
  void SetWeapon(Weapon weapon);
}
