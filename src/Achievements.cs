/*
 * Singleton that tracks tiered and single-step achievements and sends their progress to
 * SocialPlatform. Start builds three tables indexed alike: the codes, the per-tier limits from the
 * inspector arrays, and the per-tier keys from the platform's AchievementsKeys, so Start must run
 * before Load. Load authenticates, clears session state and fills achievementSet with one
 * AchievementSet per tiered code, plus the two boolean achievements. Gameplay then calls
 * CheckAchievement, which reports percent progress unless the container is complete or already
 * confirmed completed in this session; failed reports are pushed onto reportQueue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;

public class Achievements : MonoBehaviour
{
    private static readonly string TAG = "(Social Platform) Achievements";
    
    /// <summary>
    /// Each array lists the target values for one tiered achievement, and entry j pairs with key j
    /// of the matching array in AchievementsKeys, so a limits array must be at least as long as its
    /// keys array.
    /// </summary>
    [Header("Achievement Values")]
    public int[] OneRunKills;
    public int[] UndamagedKills;
    public int[] BoxPickups;
    public int[] SprayKills;
    public int[] NearDeathKills;
    public int[] BigZombieKills;
    public int[] Combo;
    public int[] TotalKills;

    [Header("Achievement Keys (IOS)")]
    [Space(5)]
    public AchievementsKeys iosKeys;

    [Header("Achievement Keys (Android)")]
    public AchievementsKeys androidKeys;

    /// <summary>
    /// Chosen in Start: iosKeys on the iPhone player and androidKeys on every other platform.
    /// </summary>
    private AchievementsKeys actualKeys;
	/// <summary>
	/// Single-step achievements keyed by the int value of their code; there is at most one per code
	/// because later duplicates are skipped.
	/// </summary>
	private Dictionary<int, AchievementContainer> achievements = new Dictionary<int, AchievementContainer> ();
	/// <summary>
	/// Tiered achievements: one AchievementSet per code, holding one container per configured key.
	/// </summary>
	private Dictionary<int, AchievementSet> achievementSet = new Dictionary<int, AchievementSet> ();
	/// <summary>
	/// Containers whose report callback signalled failure; each is pushed at most once, and Load
	/// clears the stack.
	/// </summary>
	private Stack<AchievementContainer> reportQueue = new Stack<AchievementContainer> ();
	/// <summary>
	/// Ids confirmed completed by a successful report of at least 100 percent;
	/// shouldReportAchievement checks them before any further report.
	/// </summary>
	private HashSet<string> achievementsCompleted = new HashSet<string>();
	private AchievementCodes[] achievementsCodes;
	/// <summary>
	/// Both are parallel to achievementsCodes: row i holds the limits, and the keys, for code i.
	/// </summary>
	private int[][] achievementsLimits;
	private string[][] achievementsKeys;
	private static Achievements instance;

	public static Achievements Instance {
		get {
			return instance;
		}
	}

    void Awake()
    {
        // The first instance becomes the shared one and survives scene loads; any later copy
        // destroys its own object, so Instance stays unique.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        // This order sets the row index shared by achievementsLimits and achievementsKeys, so the
        // three arrays must be kept in the same order.
        achievementsCodes = new AchievementCodes[]{
            AchievementCodes.ONERUN_KILLS_ACHIEVEMENT,
            AchievementCodes.UNDAMAGED_KILLS_ACHIEVEMENT,
            AchievementCodes.BOXPICKUP_ACHIEVEMENT,
            AchievementCodes.SPRAY_KILLS_ACHIEVEMENT,
            AchievementCodes.NEARDEATH_KILLS_ACHIEVEMENT,
            AchievementCodes.BIGZOMBIE_KILLS_ACHIEVEMENT,
            AchievementCodes.COMBO_ACHIEVEMENT,
            AchievementCodes.TOTAL_KILLS_ACHIEVEMENT
        };

        achievementsLimits = new int[][]{
            OneRunKills,
            UndamagedKills,
            BoxPickups,
            SprayKills,
            NearDeathKills,
            BigZombieKills,
            Combo,
            TotalKills
        };

        actualKeys = Application.platform == RuntimePlatform.IPhonePlayer ? iosKeys : androidKeys;


        achievementsKeys = new string[][]{
            actualKeys.OneRunKillsKey,
            actualKeys.UndamagedKillsKey,
            actualKeys.BoxPickupsKey,
            actualKeys.SprayKillsKey,
            actualKeys.NearDeathKillsKey,
            actualKeys.BigZombieKillsKey,
            actualKeys.ComboKey,
            actualKeys.TotalKillsKey
        };
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Resets the local achievement state and prepares all achievements.
    /// </summary>
    /// <param name="callback">Callback.</param>
    public void Load(Action<bool> callback)
    {
        // Authentication is only started here, and the preparation below does not wait for its
        // result.
        SocialPlatform.Instance.authenticate();

        // Only session state is cleared; the achievement dictionaries are kept, so
        // prepareAchievementsNotStarted reuses containers that were built earlier.
        achievementsCompleted.Clear();
        reportQueue.Clear();

        // Passing null skips the parsing loop, so every achievement comes from local preparation
        // and the callback then receives true.
        processAchievementsReceived(null, callback);
    }

    /// <summary>
    /// Processes the achievements received for a given user.
    /// </summary>
    /// <returns>The achievements received.</returns>
    /// <param name="achievementsReceived">Achievements received.</param>
    /// <param name="callback">Callback.</param>
    private void processAchievementsReceived(IAchievement[] achievementsReceived, Action<bool> callback)
    {
        //Parse received achievements
        for (int i = 0; achievementsReceived!=null && i < achievementsReceived.Length; i++)
        {
            // Each received entry becomes a container with value 0 and the limit found for its id;
            // an id that matches no key gets code UNKNOWN and limit -1.
            IAchievement achievement = achievementsReceived[i];
            AchievementCodes achievementCode = getCodeForId(achievement.id);
            AchievementContainer ach = new AchievementContainer(achievement, achievementCode, 0, getLimit(achievement.id));

            // Ids of tiered codes are appended to that code's set, which is created the first time
            // the code appears. Other codes, UNKNOWN included, go into achievements once per code,
            // so a later entry with the same code is dropped.
            if (isAchievementSet(achievementCode))
            {
                if (achievementSet.ContainsKey((int)achievementCode))
                {
                    achievementSet[(int)achievementCode].Add(ach);
                }
                else
                {
                    AchievementSet set = new AchievementSet(achievementCode);
                    set.Add(ach);
                    achievementSet.Add((int)achievementCode, set);
                }  
            }
            else
            {
                if (!achievements.ContainsKey((int)achievementCode))
                {
                    achievements.Add((int)achievementCode, ach);
                }
            }
        }
        //Prepare those that weren't found on the server.
        prepareAchievementsNotStarted();

        callback.Invoke(true);
    }

    /// <summary>
    /// For each tiered code it makes sure a set exists and holds one container per configured key,
    /// adding only the keys the set lacks, and then adds the two boolean achievements if they are
    /// absent. Running it again adds nothing that is already present.
    /// </summary>
    private void prepareAchievementsNotStarted()
    {
        for (int i = 0; i < achievementsCodes.Length; i++)
        {            
            AchievementCodes code = achievementsCodes[i];
            string[] keys = achievementsKeys[i];
            int[] limits = achievementsLimits[i];
            AchievementSet set = null;

            //Create a set
            if (!achievementSet.ContainsKey((int)code))
            {
                set = new AchievementSet(code);
                achievementSet.Add((int)code, set);
            }
            else
            {
                set = achievementSet[(int)code];
            }

            //Create the achievements
            for (int j = 0; j < keys.Length; j++)
            {
                string key = keys[j];
                // This throws if the limits array for the code is shorter than its keys array.
                int limit = limits[j];

                if (!set.ContainsKey(key))
                {
                    AchievementContainer achievement = createAchievementContainer(key, code, 0, limit);
                    set.Add(achievement);
                }
            }
        }

        //Set-less achievements

        //Near death recovery
        if (!achievements.ContainsKey((int)AchievementCodes.NEARDEATH_RECOVERY_ACHIEVEMENT))
        {
            // Boolean achievements have a limit of 1 and are completed by a single
            // CheckAchievement(code) call.
            AchievementContainer achievement = createBoolAchievement(actualKeys.NearDeathRecoveryKey, AchievementCodes.NEARDEATH_RECOVERY_ACHIEVEMENT);
            achievements.Add((int)achievement.Code, achievement);
        }

        //Near death airstrike
        if (!achievements.ContainsKey((int)AchievementCodes.NEARDEATH_AIRSTRIKE_ACHIEVEMENT))
        {
            AchievementContainer achievement = createBoolAchievement(actualKeys.NearDeathAirstrikeKey, AchievementCodes.NEARDEATH_AIRSTRIKE_ACHIEVEMENT);
            achievements.Add((int)achievement.Code, achievement);
        }
    }

    /// <summary>
    /// True only for the tiered codes listed in Start; the two boolean codes and UNKNOWN give
    /// false.
    /// </summary>
    private bool isAchievementSet(AchievementCodes code)
    {
        Predicate<AchievementCodes> predicate = (AchievementCodes value) => value == code;
        return Array.Exists(achievementsCodes, predicate);
    }

    /// <summary>
    /// Maps a platform id back to its code by checking the two boolean keys first and then scanning
    /// every key row. The first match wins, and UNKNOWN comes back when nothing matches.
    /// </summary>
    private AchievementCodes getCodeForId(string id)
    {

        if (actualKeys.NearDeathRecoveryKey == id)
        {
            return AchievementCodes.NEARDEATH_RECOVERY_ACHIEVEMENT;
        }

        if (actualKeys.NearDeathAirstrikeKey == id)
        {
            return AchievementCodes.NEARDEATH_AIRSTRIKE_ACHIEVEMENT;
        }

        for(int i = 0; i < achievementsKeys.Length; i++)
        {
            string[] keys = achievementsKeys[i];

            for(int j = 0; j < keys.Length; j++)
            {
                if(keys[j].Equals(id))
                {
                    return achievementsCodes[i];
                }
            }
        }

        return AchievementCodes.UNKNOWN;
    }

    /// <summary>
    /// Returns the limit at the position of currentKey in arrayKeys, or -1 when the key is absent;
    /// for example, keys {a, b} with values {10, 50} and key b give 50.
    /// </summary>
    private int findLimit(string[] arrayKeys, int[] values, string currentKey)
    {
        Predicate<string> match = (string element) => element.Equals(currentKey);
        int index = Array.FindIndex(arrayKeys, match);

        if (index >= 0)
        {
            return values[index];
        }

        return -1;
    }

    /// <summary>
    /// Limit for an id: 1 for either boolean key, otherwise the value from the first tier row that
    /// contains the id, else -1.
    /// </summary>
    private int getLimit(string id)
    {

        if (actualKeys.NearDeathRecoveryKey == id)
        {
            return 1;
        }

        if (actualKeys.NearDeathAirstrikeKey == id)
        {
            return 1;
        }

        for (int i = 0; i < achievementsKeys.Length; i++)
        {
            int limit = findLimit(achievementsKeys[i], achievementsLimits[i], id);

            if (limit != -1)
            {
                return limit;
            }
        }

        return -1;
    }
    
    /// <summary>
    /// Reports the achievement if all conditions have been met.
    /// </summary>
    /// <param name="achievement">Achievement.</param>
    public void CheckAchievement(AchievementCodes achievement)
    {
        if (!achievements.ContainsKey((int)achievement))
        {
			Debug.Log("(Social Platform)  Achievement with code "+achievement+" is invalid.");
            return;
        }

        AchievementContainer ach = achievements[(int)achievement];

        if(!shouldReportAchievement(ach))
        {
            return;
        }

        reportProgress(ach, 100); //If it was set, it means it is completed.
    }

    /// <summary>
    /// Reports the achievement if all conditions have been met.
    /// </summary>
    /// <param name="achievementCode">Achievement.</param>
    /// <param name="value">Value for the achievement.</param>
    public void CheckAchievement(AchievementCodes achievementCode, int value)
    {
        if (!achievementSet.ContainsKey((int)achievementCode))
        {
			Debug.Log("(Social Platform)  Achievement with code "+achievementCode+" is invalid or not part of a set.");
            return;
        }

        AchievementSet set = achievementSet[(int)achievementCode];
        List<AchievementContainer> achievementsToCheck = set.Get();
        
        for(int i = 0; i < achievementsToCheck.Count; i++)
        {
            AchievementContainer ach = achievementsToCheck[i];
            double progressPercent = calculatePercent(value, ach.TargetValue);
			// The value is assigned even when the report for this container is then skipped.
			ach.Value = value;

            if (!shouldReportAchievement(ach))
            {
                continue;
            }

            reportProgress(ach, progressPercent);

        }


    }

    /// <summary>
    /// Reports 100 percent for every tier container without the shouldReportAchievement check, then
    /// sends the two boolean achievements through the checked single-step path.
    /// </summary>
    public void CompleteAllAchievements()
    {
        List<AchievementSet> sets = new List<AchievementSet>();
        sets.AddRange(achievementSet.Values);

        for(int i = 0; i < sets.Count; i++)
        {
            AchievementSet set = sets[i];
            List<AchievementContainer> achievements = set.Get();

            for(int j = 0; j < achievements.Count; j++)
            {
                reportProgress(achievements[j], 100);
            }
        }

        CheckAchievement(AchievementCodes.NEARDEATH_AIRSTRIKE_ACHIEVEMENT);
        CheckAchievement(AchievementCodes.NEARDEATH_RECOVERY_ACHIEVEMENT);

    }

    /// <summary>
    /// Reports achievements progress.
    /// </summary>
    /// <param name="achievement">Achievement.</param>
    /// <param name="value">Value.</param>
    private void reportProgress(AchievementContainer achievement, double value)
    {
        SocialPlatform.Instance.reportProgress(achievement.Id, value, (success) =>
        {
            if (!success)
            {
                if (!reportQueue.Contains(achievement))
                {
                    reportQueue.Push(achievement);
                }
            }
            else if (success && value >= 100.0d)
            {
                achievementsCompleted.Add(achievement.Id);
                if (UnityEngine.Debug.isDebugBuild)
                    Debug.Log(TAG + ": " + achievement.Id + ":" + achievement.Code + " Completed IN ACHIEVEMENTS SERVICE.");
            }
        });
    }

    /// <summary>
    /// Reports only when the container is not complete and its id has not been confirmed completed
    /// since the last Load.
    /// </summary>
    private bool shouldReportAchievement(AchievementContainer achievement)
    {
        return !achievement.IsCompleted() && !achievementsCompleted.Contains(achievement.Id);
    }

    /// <summary>
    /// Reaching the total gives exactly 100, and anything less is capped at 99, so only a finished
    /// tier reports completion. Examples: 5 of 10 gives 50, and 199 of 200 gives 0.995, which is
    /// capped to 99. With a total of 0, any current of 0 or more gives 100.
    /// </summary>
    private double calculatePercent(int current, int total)
    {
        if(current >= total)
        {
            return 100.0d;
        }

        float value = ((float)current / (float)total);

        if(value > 0.99f)
        {
            value = 0.99f;
        }

        return value * 100.0f;
    }

    private AchievementContainer createAchievementContainer(string key, AchievementCodes code, int initialValue, int limitValue)
    {
        IAchievement ach = Social.CreateAchievement();
        ach.id = key;

        return new AchievementContainer(ach, code, initialValue, limitValue);
    }

    /// <summary>
    /// Same as createAchievementContainer with a starting value of 0 and a limit of 1.
    /// </summary>
    private AchievementContainer createBoolAchievement(string key, AchievementCodes code)
    {
        IAchievement ach = Social.CreateAchievement();
        ach.id = key;

        return new AchievementContainer(ach, code, 0, 1);
    }

    public static void Reset()
    {
    }

}
