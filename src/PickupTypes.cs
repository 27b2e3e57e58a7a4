/// <summary>
/// Pickup kinds with explicit values 0 to 4, so reordering the members keeps their numbers.
/// </summary>
public enum PickupTypes
{
    Health = 0,
    Character = 1,
    Weapon = 2,
    Brain = 3,
    Diamond = 4
}
