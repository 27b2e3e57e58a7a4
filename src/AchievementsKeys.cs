/*
 * Inspector-filled platform ids. Each array holds one id per tier of a tiered achievement, in the
 * same order as the matching limits array in Achievements, and there is one id for each boolean
 * achievement.
 */
using UnityEngine;

public class AchievementsKeys : MonoBehaviour {

    [Header("Achievement Keys (Android)")]
    public string[] OneRunKillsKey;
    public string[] UndamagedKillsKey;
    public string[] BoxPickupsKey;
    public string[] SprayKillsKey;
    public string[] NearDeathKillsKey;
    public string[] BigZombieKillsKey;
    public string[] ComboKey;
    public string[] TotalKillsKey;
    public string NearDeathRecoveryKey;
    public string NearDeathAirstrikeKey;

}
