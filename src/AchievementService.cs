/*
 * Defines the achievement codes and a container pairing one platform IAchievement with a code, a
 * progress value and a target limit. The container reads its id and completion state straight from
 * the wrapped achievement and keeps its own progress value, so callers can match entries either by
 * code or by id string.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public enum AchievementCodes
{
    BOSS,
    VAMPIRE,
    WEREWOLF,
    SKELETON,
    MAGNET_ITEM,
    SPEED_ITEM,
    TIME_ITEM,
    ONERUN_KILLS_ACHIEVEMENT,
    UNDAMAGED_KILLS_ACHIEVEMENT,
    BOXPICKUP_ACHIEVEMENT,
    SPRAY_KILLS_ACHIEVEMENT,
    NEARDEATH_KILLS_ACHIEVEMENT,
    BIGZOMBIE_KILLS_ACHIEVEMENT,
    COMBO_ACHIEVEMENT,
    TOTAL_KILLS_ACHIEVEMENT,
    NEARDEATH_RECOVERY_ACHIEVEMENT,
    NEARDEATH_AIRSTRIKE_ACHIEVEMENT,
    UNKNOWN
}

public class AchievementContainer
{
    AchievementCodes code;
    IAchievement achievement;
    /// <summary>
    /// Progress counter kept apart from the wrapped achievement. The setter stores any value
    /// without comparing it to limit.
    /// </summary>
    int value;
    int limit;

    public AchievementContainer(IAchievement achievement, AchievementCodes code, int value, int limit)
    {
        this.achievement = achievement;
        this.code = code;
        this.limit = limit;
        this.value = value;
    }

    public int Value
    {
        get { return value; }
        set
        {
            this.value = value;
        }
    }

    public int TargetValue
    {
        get { return limit; }
    }

    public string Id
    {
        get { return achievement.id; }
    }

    public AchievementCodes Code
    {
        get { return code; }
    }

    public bool HasCode(AchievementCodes code)
    {
        return this.code == code;
    }

    public bool HasKey(string key)
    {
        return achievement.id.Equals(key);
    }

    public bool IsCompleted()
    {
        return achievement.completed;
    }
};
