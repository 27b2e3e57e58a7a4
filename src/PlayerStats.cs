/*
 * Get creates one shared instance on first call and returns it after that. The class holds no
 * state, so Clone returns a new empty instance.
 */
using UnityEngine;
public class PlayerStats
{
    static PlayerStats instance;

    public static PlayerStats Get()
    {
        if (instance == null)
        {
            instance = new PlayerStats();
        }
        return instance;
    }
    public PlayerStats()
    {
    }

    public PlayerStats Clone()
    {
        return new PlayerStats();
    }
}
