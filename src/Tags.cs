/// <summary>
/// Eleven tag kinds, numbered in declaration order from Enemy 0 to DiamondPickUp 10.
/// </summary>
public enum Tags
{
    Enemy,
    Player,
    Wall,
    Weapon,
    WeaponPickup,
    Floor,
    HealthPickup,
    Brain,
    Configurator,
    CharacterPickup,
    DiamondPickUp
}
