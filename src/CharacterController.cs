/*
 * Persistent singleton that answers character questions from the save data. Unlocked flags and the
 * selected skin come from SaveData, and stats come from the CharacterStats on the matching entry
 * of Characters. A character index must be valid for both the save array and Characters.
 */
using UnityEngine;

public class CharacterController : MonoBehaviour
{
    public static CharacterController Instance;

    public GameObject[] Characters;


    public int TotalCharacters
    {
        get
        {
            return SaveData.Instance.Data.unlockedCharacters.Length;
        }
    }

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }


    public bool IsCharacterUnlocked(int character)
    {
        return SaveData.Instance.Data.unlockedCharacters[character];
    }

    public CharacterStats GetStats(int character)
    {
        return Characters[character].GetComponent<CharacterStats>();
    }

    public CharacterStats GetStatsOfSelectedCharacter()
    {
        return GetStats(SaveData.Instance.Data.skin);
    }

    public bool IsSelectedCharacterUnlocked()
    {
        return IsCharacterUnlocked(SaveData.Instance.Data.skin);
    }
}
