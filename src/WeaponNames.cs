using UnityEngine;

/// <summary>
/// Maps WeaponTypes to display names by enum value.
/// </summary>
public static class WeaponNames
{
    static string[] names;

    static WeaponNames()
    {
        // Order must follow the WeaponTypes values; GetName gives later values their enum name.
        names = new string[] {
            "Shotgun",
            "Pistol",
            "Pistol x 2",
            "Uzi",
            " Special Weapon",
            "Death Ray",
            "Spray",
            "M16",
            "Rifle",
            "Rocket Launcher",
            "Grenade"
        };
    }

    public static string GetName(WeaponTypes type)
    {
        return (int)type < names.Length ? names[(int)type] : type.ToString();
    }
}
