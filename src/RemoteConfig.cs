/*
 * Persistent singleton holding settings that the Android side can override. Every public field
 * whose name contains "_remote" is a setting. Init sends the fields' defaults to the Java activity
 * handler as a HashMap, keyed by the field name without "_Remote". OnRemoteValuesFetched then
 * reads each key back and writes it into its field. GameType turns GameModesAvaliable_Remote into
 * a mode, falling back to Endless.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RemoteConfig : MonoBehaviour
{
    public static RemoteConfig Instance;

    #region RemoteConfigDataAndroid

    [SerializeField]
    public int AdAtBeginingOfTheGame_Remote;
    [SerializeField]
    public int GameModesAvaliable_Remote;
    [SerializeField]
    public int DiamondsToDropEnemyUltra_Remote;
    [SerializeField]
    public int ForcePriorABTestUsersToEndlessMode_Remote;

    #endregion RemoteConfigDataAndroid

    public enum RemoteGameType
    {
        Endless = 0,
        Story = 1,
        Both = 2
    }

    private Dictionary<string, string> dicRemoteValues = new Dictionary<string, string>();

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        } else
        {
            Destroy(gameObject);
        }
    }

    public RemoteGameType GameType
    {
        get
        {
            try
            {
                // Players flagged in PlayerPrefs under SaveData.priorToABTesting are sent to
                // Endless when the remote switch is 1.
                if (PlayerPrefs.GetInt(SaveData.priorToABTesting) == 1 && ForcePriorABTestUsersToEndlessMode_Remote == 1)
                {                    
                    return RemoteGameType.Endless;
                }

                // The int is an index into the enum values: 0 is Endless, 1 is Story and 2 is
                // Both. A value such as 3 throws, and the catch returns Endless.
                return (RemoteGameType)Enum.GetValues(typeof(RemoteGameType)).GetValue(GameModesAvaliable_Remote);
            }
            catch (Exception)
            {
                return RemoteGameType.Endless;
            }
        }    
    }

    public void Init()
    {
        // The match ignores case, but the Replace below removes only "_Remote"; for example,
        // AdAtBeginingOfTheGame_Remote gives the key AdAtBeginingOfTheGame.
        IEnumerable<System.Reflection.FieldInfo> fields = GetType().GetFields().Where(f => f.Name.ToLower().Contains("_remote"));

        foreach (var fieldInfo in fields)
        {
            string key = fieldInfo.Name.Replace("_Remote", string.Empty);
            string value = fieldInfo.GetValue(this).ToString();            
            // Add throws on a key that already exists, so Init can run only once per instance.
            dicRemoteValues.Add(key, value);
        }

        GetActivityHandler().Call("initRemoteConfig", getJavaHashmap(dicRemoteValues));
    }

    public void OnRemoteValuesFetched(string message)
    {
        IEnumerable<System.Reflection.FieldInfo> fields = GetType().GetFields().Where(f => f.Name.ToLower().Contains("_remote"));

        foreach (var fieldInfo in fields)
        {
            string key = fieldInfo.Name.Replace("_Remote", string.Empty);
            // GetRemoteValue first reads the dictionary filled by Init, so Init must have run or
            // the lookup throws.
            string value = GetRemoteValue(key);        

            // The string is converted to the field's type; for these int fields, a non-numeric
            // value throws and stops the loop.
            fieldInfo.SetValue(this,Convert.ChangeType(value, fieldInfo.FieldType));
        }
    }

    /// <summary>
    /// getting the value for the key from the java part
    /// </summary>
    private string GetRemoteValue(string key)
    {        
        var value = dicRemoteValues[key];

        value = GetActivityHandler().Call<string>("getRemoteValue", key);
        return value;
    }

    public AndroidJavaObject getJavaHashmap(Dictionary<string, string> parameters)
    {            
        AndroidJavaObject map = new AndroidJavaObject("java.util.HashMap");
        foreach (KeyValuePair<string, string> entry in parameters)
        {                
            map.Call<string>("put",entry.Key,entry.Value);
        }
        return map;
    }
    private static AndroidJavaObject GetActivityHandler()
    {
        AndroidJavaClass playerClass = new AndroidJavaClass("com.bravelin.zombie.infection.UnityPlayerActivity");
        AndroidJavaObject activityHandler = playerClass.GetStatic<AndroidJavaObject>("activityHandler");

        return activityHandler;
    }
}
