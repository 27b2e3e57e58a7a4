/// <summary>
/// Twenty-three weapon kinds, numbered implicitly from Shotgun 0 to LightMachineGun 22; inserting a
/// member shifts every later value. IEntity.TakeDamage receives one as lastDamageCausedBy.
/// </summary>
public enum WeaponTypes
{
    Shotgun,
    Pistol,
    DoublePistol,
    Uzi,
    Water,
    Desintegrator,
    Spray,
    Rifle,
    Sniper,
    RocketLauncher,
    Grenade,
    SpecialWeapon,
    WerewolveTransformed,
    SkeletonTransformed,
    VampireTransformed,
    SandStorm,
    UltraZombieChain,
    ZombieAttack,
    ZombiffMob,
    AcidRain,
    SpaceShip,
    GameGod,
    LightMachineGun
}
