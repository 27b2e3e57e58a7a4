/*
 * Holds the string names the game passes to its Spine skeletons. These are player animation and
 * eye slot names, plus weapon slot and event names and per-weapon tables of fire animations and
 * attachments. The weapon tables are arrays of 12 sharing one weapon index, filled once by the
 * static constructor, with unset entries left null.
 */
using UnityEngine;

public class PlayerAnimations {

    public static readonly string Walk = "caminata";
    public static readonly string Idle = "quieto";
    public static readonly string Run = "corre";
    public static readonly string Hurt = "daño";
    public static readonly string Death = "muerte";
    public static readonly string Fly = "flap";
    public static readonly string Pickup = "pickup";
    public static readonly string DropWeapon = "dropweapon";
    /// <summary>
    /// Slot names that EyeBlink passes to SetAttachment for the eye images.
    /// </summary>
    public static readonly string LeftEye = "ojo";
    public static readonly string RightEye = "ojo atras";
}

public class WeaponAnimations
{
    public static string[] Fire;
    public static string[] Attachments;
    public static string[] AttachmentsSlot2;
    public static string[] FingerAttachments;
    public static string[] LeftHandAttachments;
    public static string[] RightHandAttachments;
    public static string[] SpineSpecialWeaponNames;
    public const string SlotRightWeapon = "socaloArmaDerecha";
    public const string SlotLeftWeapon = "socaloArmaIzquierda";
    public const string SlotLeftHand = "socaloManoIzquierda";
    public const string SlotRightHand = "socaloManoDerecha";
    public const string SlotFinger = "dedo";
    public const string LeftHandShortWeapon = "manoArmaCorta";
    public const string LeftHandLongWeapon = "manoArmaLarga";
    public const string RightHand = "manoDerecha";
    public const string RightHandSpray = "manoSpray";
    public const string DoublePistolShootEvent = "secondPistolShoot";
    public const string GrenadeShootEvent = "grenadeThrow";
    /// <summary>
    /// Runs once before any static field of WeaponAnimations is first read, so the arrays are
    /// filled whenever they are used.
    /// </summary>
    static WeaponAnimations()
    {
        // Seven entries; the first and third are the same path.
        SpineSpecialWeaponNames = new string[]{"momia/arma-especial",
                                               "arma-especial",
                                               "momia/arma-especial",
                                               "Drácula/arma-especial",
                                               "Hombre lobo/arma-especial",
                                               "Esqueleto/arma-especial",
                                               "frankenstein/arma-especial"};

        // Every weapon table below has 12 entries, indexes 0 to 11.
        int length = 12;
        // Several weapons share a fire animation; for example, indexes 0, 4, 5, 8 and 11 all use
        // the same one.
        Fire = new string[length];
        // 0 shotgun
        Fire[0] = "disparo shotgun";
        // 1 pistol
        Fire[1] = "disparo pistola";
        // 3 uzi
        Fire[3] = "disparo doble pistola";
        // 2 double pistol
        Fire[2] = "disparo doble pistola";
        // 4 sniper
        Fire[4] = "disparo shotgun";
        // 6 spray
        Fire[6] = "disparo spray";
        // 5 disintegrator
        Fire[5] = "disparo shotgun";
        // 7 m16
        Fire[7] = "shoot";
        // 8 sniper
        Fire[8] = "disparo shotgun";
        // 9 rocket-launcher
        Fire[9] = "disparo misil";
        // 10 grenade
        Fire[10] = "granada";
        // Index 11 has no comment above but uses the same fire animation as index 0.
        Fire[11] = "disparo shotgun";

        Attachments = new string[length];
        // 0 shotgun
        Attachments[0] = "Shotgun";
        // 1 pistol
        Attachments[1] = "Pistola";
        // 2 doublepistol
        Attachments[2] = "Doble-Pistola";
        // 4 sniper
        Attachments[4] = "Sniper";
        // 3 uzi
        Attachments[3] = "Uzi";
        // 6 spray
        Attachments[6] = "Spray";
        // 5 disintegrator
        Attachments[5] = "Desintegrador";
        // 7 m16
        Attachments[7] = "M16";
        // 8 sniper
        Attachments[8] = "Sniper";
        // 9 rocket-launcher
        Attachments[9] = "Rocket-Launcher";
        // 10, grenade
        Attachments[10] = "Granadas";

        // Only index 2 has a second-slot attachment; every other entry is null.
        AttachmentsSlot2 = new string[length];
        AttachmentsSlot2[2] = "Doble-Pistola";


        FingerAttachments = new string[length];
        // Only index 6 gets a finger attachment, whose name is the SlotFinger string itself.
        FingerAttachments[6] = SlotFinger;

        RightHandAttachments = new string[length];
        RightHandAttachments[0] = RightHand;
        RightHandAttachments[4] = RightHand;
        RightHandAttachments[7] = RightHand;
        RightHandAttachments[8] = RightHand;
        RightHandAttachments[9] = RightHand;
        RightHandAttachments[10] = RightHand;
        RightHandAttachments[11] = RightHand;
        RightHandAttachments[1] = RightHand;
        RightHandAttachments[2] = RightHand;
        RightHandAttachments[3] = RightHand;
        RightHandAttachments[5] = RightHand;
        // Every index uses RightHand except 6, which uses RightHandSpray.
        RightHandAttachments[6] = RightHandSpray;

        LeftHandAttachments = new string[length];
        // Indexes 0, 4, 7, 8, 9 and 11 use the long-weapon hand; 1, 2, 3, 5, 6 and 10 use the
        // short one.
        LeftHandAttachments[0] = LeftHandLongWeapon;
        LeftHandAttachments[11] = LeftHandLongWeapon;
        LeftHandAttachments[4] = LeftHandLongWeapon;
        LeftHandAttachments[8] = LeftHandLongWeapon;
        LeftHandAttachments[7] = LeftHandLongWeapon;
        LeftHandAttachments[9] = LeftHandLongWeapon;
        LeftHandAttachments[1] = LeftHandShortWeapon;
        LeftHandAttachments[2] = LeftHandShortWeapon;
        LeftHandAttachments[3] = LeftHandShortWeapon;
        LeftHandAttachments[5] = LeftHandShortWeapon;
        LeftHandAttachments[6] = LeftHandShortWeapon;
        LeftHandAttachments[10] = LeftHandShortWeapon;

    }
}
