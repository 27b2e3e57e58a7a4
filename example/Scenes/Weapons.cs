/*
 * Builds the weapon prefabs from one tuple table, one row per weapon. Prefabs walks the rows in
 * order. For each it makes a prefab named after the type, with a sprite, a Weapon with its shot
 * sounds, enemy layer mask and projectile kind, and a WeaponStats copied from the row. A row's
 * base and max values are the start and end of that stat's range.
 */
using UnityEngine;
using static Kit;

/// <summary>
/// The player's twelve weapon prefabs, one per WeaponTypes value from Shotgun to SpecialWeapon, in
/// that order (WeaponController indexes its list by type): a Weapon with its sounds and how it hits,
/// WeaponStats with unlock level, prices and stats from base to max, and a sprite.
/// </summary>
public static class Weapons
{
    // type, level to unlock, diamonds, brains, damage, range, rate of fire, ammo (base and max), automatic, casings, penetration
    static readonly (WeaponTypes type, int level, int diamonds, int brains, float d0, float d1, float r0, float r1, float f0, float f1, float a0, float a1, bool auto, bool casings, int pen)[] table =
    {
        (WeaponTypes.Shotgun, 3, 30, 150, 30, 90, 5, 8, 0.8f, 0.5f, 8, 20, false, true, 3),
        (WeaponTypes.Pistol, 1, 0, 50, 10, 40, 10, 16, 0.4f, 0.2f, 12, 36, false, true, 1),
        (WeaponTypes.DoublePistol, 4, 40, 200, 10, 40, 10, 16, 0.3f, 0.15f, 24, 60, false, true, 1),
        (WeaponTypes.Uzi, 5, 50, 250, 8, 30, 9, 14, 0.1f, 0.05f, 40, 100, true, true, 1),
        (WeaponTypes.Water, 1, 0, 0, 5, 5, 6, 6, 0.5f, 0.5f, 10, 10, false, false, 1),
        (WeaponTypes.Desintegrator, 10, 100, 500, 60, 200, 20, 30, 1f, 0.6f, 5, 12, false, false, 10),
        (WeaponTypes.Spray, 1, 0, 50, 5, 20, 3, 5, 0.1f, 0.05f, 100, 100, true, false, 1),
        (WeaponTypes.Rifle, 6, 60, 300, 15, 50, 14, 20, 0.12f, 0.07f, 30, 75, true, true, 1),
        (WeaponTypes.Sniper, 8, 80, 400, 80, 250, 25, 40, 1.2f, 0.8f, 5, 12, false, true, 5),
        (WeaponTypes.RocketLauncher, 12, 120, 600, 100, 300, 20, 30, 1.5f, 1f, 3, 8, false, false, 1),
        (WeaponTypes.Grenade, 2, 20, 100, 50, 150, 8, 12, 1f, 0.7f, 3, 8, false, false, 1),
        (WeaponTypes.SpecialWeapon, 1, 0, 0, 50, 50, 15, 15, 0.5f, 0.5f, 10, 10, false, false, 3),
    };

    public static GameObject[] Prefabs()
    {
        // One prefab for each table row, kept in table order.
        var prefabs = new GameObject[table.Length];
        for (int i = 0; i < table.Length; i++)
        {
            var w = table[i];
            GameObject go = Engine.Prefab(w.type.ToString());
            Add<SpriteRenderer>(go).sprite = Blank(w.type.ToString());
            Add<Weapon>(go, weapon =>
            {
                // Sound names follow the type, as in ShotgunShot1 and ShotgunShot2, each at 0.3.
                weapon.FireSound1 = Clip(w.type + "Shot1", 0.3f);
                weapon.FireSound2 = Clip(w.type + "Shot2", 0.3f);
                // Keeps only the bit of the Enemies layer. If that layer is missing, NameToLayer
                // gives -1, and C# shifts by 31.
                weapon.EnemyLayerMask = 1 << LayerMask.NameToLayer("Enemies");
                // Only Water, RocketLauncher, Grenade and SpecialWeapon fire projectiles; every
                // other type gets None.
                weapon.ProjectileType = w.type switch
                {
                    WeaponTypes.Water => ProjectileType.Bubble,
                    WeaponTypes.RocketLauncher => ProjectileType.Rocket,
                    WeaponTypes.Grenade => ProjectileType.Grenade,
                    WeaponTypes.SpecialWeapon => ProjectileType.Special,
                    _ => ProjectileType.None
                };
                // Weapons with no projectile are marked raycast based.
                weapon.RaycastBased = weapon.ProjectileType == ProjectileType.None;
            });
            Add<WeaponStats>(go, s =>
            {
                s.type = w.type;
                s.levelToUnlock = w.level;
                s.DiamondsToUnlock = w.diamonds;
                s.brainCost = w.brains;
                // Each current stat starts at its base; Shotgun's damage starts at 30 with a max
                // of 90, and its rate of fire goes from 0.8 to 0.5.
                s.damage = s.damageBase = w.d0;
                s.damageMax = w.d1;
                s.range = s.rangeBase = w.r0;
                s.rangeMax = w.r1;
                s.rateOfFire = s.rateOfFireBase = w.f0;
                s.rateOfFireMax = w.f1;
                s.ammo = s.ammoBase = w.a0;
                s.ammoMax = w.a1;
                s.automatic = w.auto;
                s.spawnsCasings = w.casings;
                s.maxPenetration = w.pen;
            });
            prefabs[i] = go;
        }
        return prefabs;
    }
}
