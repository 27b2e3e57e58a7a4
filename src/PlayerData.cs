/*
 * Holds player progress as one serializable record: experience, currencies, weapon levels and
 * unlocks, character unlocks, skin, kill and death counts, and stars per level. The constructor
 * sizes every array and list before use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
[Serializable]
public class PlayerData
{
    [SerializeField]
    public long experience;
    [SerializeField]
    public int brains;
    [SerializeField]
    public int diamonds;
    [SerializeField]
    public int[] levelWeapons;
    [SerializeField]
    public bool[] unLockedWeapons;
    [SerializeField]
    public bool[] unlockedCharacters;
    [SerializeField]
    public int shopOption;
    [SerializeField]
    public int skin;
    [SerializeField]
    public int nearDeathKills;
    [SerializeField]
    public int sprayKills;
    [SerializeField]
    public int deaths;
    [SerializeField]
    public int boxPickups;
    [SerializeField]
    public int bigZombieKills;
    [SerializeField]
    public int totalKills;
    [SerializeField]
    public int oneRunKillRecord;
    [SerializeField]
    public List<int> lstStarstInLevels;
    [Obsolete]
    [SerializeField]
    public bool firstPlayOfTheAplication;

    public PlayerData()
    {
        //Each array need the size of the weapons or characters (fora  little dismatch may be ok)
        levelWeapons = new int[12];
        // Has 12 entries like levelWeapons, all false at first, so an index of 12 or more throws.
        unLockedWeapons = new bool[12];
        // Sized to the count of CharacterType values, and only index 0 starts unlocked.
        unlockedCharacters = new bool[System.Enum.GetValues(typeof(CharacterType)).Length];
        unlockedCharacters[0] = true;
        // Starts with 100 zeros, so indexes 0 to 99 can be set directly.
        lstStarstInLevels = new List<int>(new int[100]);



        brains = 888888888;
        diamonds = 888888888;
    }
}
