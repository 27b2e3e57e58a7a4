/// <summary>
/// Projectile kinds; None comes first, so it is the default value 0 of an unset field.
/// </summary>
public enum ProjectileType
{
    None,
    Bubble,
    Grenade,
    Rocket,
    Invisible,
    Special,
}
