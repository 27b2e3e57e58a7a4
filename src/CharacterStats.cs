/*
 * Inspector data for one character: name, type, stats, unlock state, diamond price and unlock
 * serial.
 */
using UnityEngine;

public class CharacterStats : MonoBehaviour
{
    public string cname; //character name
    [Space(5)]
    public CharacterType type;

    [Header("Character Stats")]
    [Space(2)]
    public int speed;
    public int attack;
    public int resistance;

    [Header("Is The Character Unlocked?")]
    [Space(2)]
    public bool unlocked;
    public int diamondsToUnlock;

    [Space(5)]
    [Header("Serial to Unlock this Character")]
    [Space(2)]
    public string serial = "a";

    /// <summary>
    /// Copies every field from another CharacterStats except diamondsToUnlock, which keeps its own
    /// value.
    /// </summary>
    public void CharacterStatsConstruc(CharacterStats stats)
    {
        this.cname = stats.cname;
        this.type = stats.type;
        this.speed = stats.speed;
        this.attack = stats.attack;
        this.resistance = stats.resistance;
        this.serial = stats.serial;
        this.unlocked = stats.unlocked;
    }
}
