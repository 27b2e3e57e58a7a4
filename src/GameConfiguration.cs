/*
 * Holds inspector-assigned references for the game: the player prefab, one object per weapon,
 * player character and enemy kind, the manager and sound controller objects, and the curve used
 * for levelling up. Start and Update are empty, so the component only stores these references for
 * other code to read.
 */
using UnityEngine;

public class GameConfiguration : MonoBehaviour {
    [Header("Player Generic Configuration")]
    public GameObject Player;

    [Header("Weapon Configuration")]
    public GameObject Shotgun;
    public GameObject Pistol;
    public GameObject DoublePistol;
    public GameObject Uzi;
    public GameObject WaterGun;
    public GameObject Spray;
    public GameObject Sniper;
    public GameObject Rifle;
    public GameObject RocketLauncher;
    public GameObject Grenade;
    public GameObject DeathRay;

    [Header("Player Configuration")]
    public GameObject Normal;
    public GameObject Zombie;
    public GameObject Mummy;
    public GameObject Dracula;
    public GameObject Werewolf;
    public GameObject Yeti;
    public GameObject Skeleton;

    [Header("Enemy Configuration")]
    public GameObject Comun;
    public GameObject Fast;
    public GameObject Fat;

    [Header("Game Configuration")]
    public GameObject CratesAndPickupManager;
    [Space(5)]
    public GameObject EnemySpawnManager;
    [Space(5)]
    public GameObject ComboManager;
    public AnimationCurve LevelUpCurve;

    [Header("Sound Configuration")]
    public GameObject SoundController;

    [Header("Projectiles")]
    public GameObject[] Projectiles = new GameObject[System.Enum.GetValues(typeof(ProjectileType)).Length];
    
    void Start () {

	}
	
	void Update () {

	}
}
