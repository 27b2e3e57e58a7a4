/*
 * Singleton that keeps PlayerData in a binary file under Application.persistentDataPath and wraps
 * the PlayerPrefs keys used for settings and progress. The first instance loads once in Awake, and
 * every Save rewrites the whole file from the current Data. Load also sets the priorToABTesting
 * flag according to whether a save file already existed, and it pads older saves to the array
 * sizes the game expects.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class SaveData : MonoBehaviour
{

	public static readonly string PlayerSaveFilePath = "PlayerSavefile.dat";
	public static SaveData Instance;
	public const string saveNameVolume = "soundVolume";
	public const string saveNameMusic = "musicVolume";
	public const string applicationFirstRun = "applicationFirstRun";
    
    public static string lastRoulleteItem = "lastRoulleteItem";
	public static string lastRouletteDate = "lastRouletteDate";
    public static string lastDailyGiftDate = "lastDailyGiftDate";
    public static string dailyGiftCount = "dailyGiftCount";
    public static string maxLevelInStoryReached = "maxLevelInStoryReached";
    public static string priorToABTesting = "priorToABTesting";

	private PlayerData _playerData;

	public PlayerData Data {
		get { 
			return _playerData;
		}
		set { 
			this._playerData = value;
		}
	}
	
	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(this);
			Load();
		}
		else if (Instance != this)
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Removes only the save file; PlayerPrefs and the Data already in memory stay as they are.
	/// </summary>
	public static void DeleteFile()
	{
		string directory = Application.persistentDataPath + "/";
		string path = directory + PlayerSaveFilePath;

		if (File.Exists(path))
		{
			File.Delete(path);
		}
	}

    public static void ResetAllPlayerPref()
    {
        PlayerPrefs.DeleteAll();
    }

	private void Load()
	{
		string directory = Application.persistentDataPath + "/";
		string path = directory + PlayerSaveFilePath;

		// With no file, a new PlayerData is saved first, so the read below always finds a file and
		// replaces _playerData with what was just written.
		if(!File.Exists(path))
		{
			//Means it is a new PlayerPref
			//Disable ABTesting
			_playerData = new PlayerData();

			// 0 marks a player who started without a save file, while an existing save that lacks
			// the key gets 1.
			PlayerPrefs.SetInt(priorToABTesting, 0); 
			PlayerPrefs.Save();
			
			Save();
		}
		else
		{
			if(!PlayerPrefs.HasKey(priorToABTesting))
			{
				//It means player went up the game to this version
				//Continue with ABTesting
				PlayerPrefs.SetInt(priorToABTesting, 1);
				PlayerPrefs.Save();
			}
		}

		Debug.Log("Pior ABTesting: " + PlayerPrefs.GetInt(priorToABTesting));

		// The as cast yields null if the stored object is not a PlayerData.
		using(FileStream file = File.OpenRead(path)) {
			BinaryFormatter bf = new BinaryFormatter();
			_playerData = bf.Deserialize(file) as PlayerData;

			//CheckWeapons
			if (_playerData.lstStarstInLevels == null)
			{
				_playerData.lstStarstInLevels = new List<int>(new int[100]);
			}
			if (_playerData.unLockedWeapons == null)
			{
				_playerData.unLockedWeapons = new bool[12];
			}
			// A levelWeapons array shorter than 12 is grown to 12, keeping the old entries and
			// zero-filling the rest; for example, a length-8 array keeps indexes 0 to 7 and gets
			// zeros at 8 to 11.
			if (_playerData.levelWeapons.Length < 12)
			{
				int[] tempLevelWeapon = _playerData.levelWeapons;
				_playerData.levelWeapons = new int[12];
				for (int e = 0; e < _playerData.levelWeapons.Length; e++)
				{
					if (e < tempLevelWeapon.Length)
					{
						_playerData.levelWeapons[e] = tempLevelWeapon[e];
					}
				}

			}

		}
	}

	/// <summary>
	/// Does nothing while Data is null; otherwise it deletes any old file and serializes Data into
	/// a new one.
	/// </summary>
	public void  Save()
	{
		if(_playerData != null)
		{
			var bf = new BinaryFormatter();
			//Get the save data file.
			string directory = Application.persistentDataPath + "/";
			string path = directory+PlayerSaveFilePath;

			if (File.Exists(path))
			{
				File.Delete(path);
			}

			using(FileStream file = File.Create(path)) 
			{
				bf.Serialize (file, _playerData);
			}
		}
	}

	/// <summary>
	/// PlayerPrefs.GetFloat returns 0 for a key that was never set.
	/// </summary>
	public static float GetSoundLevel()
	{
		return PlayerPrefs.GetFloat (saveNameVolume);
	}

	public static float GetMusicLevel()
	{
		return PlayerPrefs.GetFloat (saveNameMusic);
	}

	/// <summary>
	/// The setters write PlayerPrefs without calling PlayerPrefs.Save.
	/// </summary>
	public static void SetSoundLevel(float volume)
	{
		PlayerPrefs.SetFloat (saveNameVolume, volume);
	}

	public static void SetMusicLevel(float music)
	{
		PlayerPrefs.SetFloat (saveNameMusic, music);
	}

	public static int GetActualLevel()
	{
        return GameController.GetActualLevel(Instance.Data.experience);
	}

    /// <summary>
    /// Advances maxLevelInStoryReached only when the finished level equals the stored value, so
    /// replaying an earlier level changes nothing. Example: with 3 stored, finishing level 3 stores
    /// 4, while finishing level 2 leaves 3. In Story mode the level is also logged through
    /// AdsImplementation.
    /// </summary>
    public void UnlockLevel(int ActualLevelFinished)
    {
        int LastLevelFinished = PlayerPrefs.GetInt(maxLevelInStoryReached, 0);
        if (ActualLevelFinished == LastLevelFinished)
        {
            PlayerPrefs.SetInt(maxLevelInStoryReached, LastLevelFinished + 1);
            PlayerPrefs.Save();
            if (RemoteConfig.Instance.GameType == RemoteConfig.RemoteGameType.Story)
            {
                AdsImplementation.Instance.LogLevelEnded(ActualLevelFinished);
            }
        }
        
    }
}
