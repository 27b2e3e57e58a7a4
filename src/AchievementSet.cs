/*
 * Groups the achievement containers that share one AchievementCodes value, such as the tiers of
 * one counted goal, so callers can fetch them all, fetch one by index, or test whether any member
 * answers to a key.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementSet
{
    private AchievementCodes code;
    private List<AchievementContainer> containers = new List<AchievementContainer>();

    public AchievementSet(AchievementCodes code)
    {
        this.code = code;
    }

    public AchievementCodes Code
    {
        get
        {
            return code;
        }
    }

    public void Add(AchievementContainer achievement)
    {
        containers.Add(achievement);
    }

    /// <summary>
    /// Returns the internal list itself, so changes a caller makes to it show up in the set.
    /// </summary>
    public List<AchievementContainer> Get()
    {
        return containers;
    }

    public AchievementContainer Get(int i)
    {
        if(i>=0 && i < containers.Count)
        {
            return containers[i];
        }

        throw new System.ArgumentOutOfRangeException("Invalid index for contained achievement:"+i);
    }

    /// <summary>
    /// Linear scan that returns true at the first container whose HasKey matches, and false for an
    /// empty set.
    /// </summary>
    public bool ContainsKey(string key)
    {
        for(int i = 0; i < containers.Count; i++)
        {
            if (containers[i].HasKey(key))
            {
                return true;
            }
                
        }

        return false;
    }

    public bool HasCode(AchievementCodes code)
    {
        return this.code == code;
    }
}
