/*
 * Runs the 15-day daily gift calendar. Progress lives in PlayerPrefs: the day index is stored
 * under SaveData.dailyGiftCount and the last claim date under SaveData.lastDailyGiftDate. The
 * static checks read these values without a scene instance, which is how the menu buttons use
 * them. Start marks each DailyGiftItem as claimed, today or a future day and fills the claim
 * panel. Consume grants the current item, advances and stores the progress, then either loads
 * Roulette for a chest or updates the panels.
 */
using System;

/* Given:
    - 15 Days
    - Amount 15 Days
     */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DailyGiftController : MonoBehaviour
{
    public static DailyGiftController Instance;
    public DailyGiftItem[] items;
    /// <summary>
    /// Zero-based index of the next day to claim. It equals MaxDays once every day has been
    /// claimed.
    /// </summary>
    int _actualDay;
    const int MaxDays = 15;

    public AudioClip sndCoins;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        _actualDay = PlayerPrefs.GetInt(SaveData.dailyGiftCount, 0);
        // Example: with _actualDay at 3, items 0–2 show Claimed, item 3 shows Today, and items
        // 4–14 show "Day 5" to "Day 15". The loop needs items to hold at least MaxDays entries.
        for (int i = 0; i < MaxDays; i++)
        {
            if (_actualDay == i)
            {
                items[i].SetToday();
                if (IsDailyGiftAvaliable())
                    DailyGiftUIController.Instance.UpdateClaimPanelUI(i + 1, items[i]);
            }
            else if (i < _actualDay)
                items[i].SetConsumed();
            else if (i > _actualDay)
                items[i].SetToConsume(i + 1);
        }
        if (_actualDay == MaxDays || !IsDailyGiftAvaliable())
            DailyGiftUIController.Instance.DisableCollectInformation();
    }

    public static bool IsDailyGiftAvaliable()
    {
        string lastDateInString = PlayerPrefs.GetString(SaveData.lastDailyGiftDate, string.Empty);
        // With no stored date, yesterday is used, so a first-time player can claim at once. Only
        // calendar days are compared, so a claim dated today blocks further claims until local
        // midnight, which is also where TimeLeftForNext counts down to.
        DateTime lastDate = DateTime.Today.AddDays(-1);
        if (!string.IsNullOrEmpty(lastDateInString))
            lastDate = DateTime.Parse(lastDateInString);

        return lastDate < DateTime.Today;
    }

    public static TimeSpan TimeLeftForNext()
    {
        TimeSpan result = new TimeSpan();
        if (IsDailyGiftAvaliable())// si es que el final trigueada por Update, no llama a este metodo
            Debug.Log("No se deberia llamar a este metodo si el Gift esta disponible.");
        else 
            result = DateTime.Today.AddDays(1) - DateTime.Now;
        return result;
    }

    public void Consume(int multiplyBy)
    {
        var item = items[_actualDay];
        switch (item.Type)
        {
            case ItemDailyGiftType.Coins:
                SaveData.Instance.Data.brains += item.Amount * multiplyBy;
                AudioSource.PlayClipAtPoint(sndCoins, Vector3.zero);
                break;
            case ItemDailyGiftType.Diamonds:
                SaveData.Instance.Data.diamonds += item.Amount * multiplyBy;
                AudioSource.PlayClipAtPoint(sndCoins, Vector3.zero);
                break;
            case ItemDailyGiftType.Character:
                // Character rewards are tied to fixed indexes: index 2 unlocks Zombie and index 13
                // unlocks Vampire. A Character item on any other day grants nothing.
                if (_actualDay == 2)
                {
                    SaveData.Instance.Data.unlockedCharacters[(int)CharacterType.Zombie] = true;
                }
                if (_actualDay == 13)
                {
                    SaveData.Instance.Data.unlockedCharacters[(int)CharacterType.Vampire] = true;
                }
                break;
            case ItemDailyGiftType.Weapon:
                SaveData.Instance.Data.unLockedWeapons[(int)WeaponTypes.Desintegrator] = true;
                break;
        }
        SaveData.Instance.Save();
        _actualDay++;
        PlayerPrefs.SetInt(SaveData.dailyGiftCount, _actualDay);
        // The index and date are stored before any scene load, so the claim is recorded even when
        // the Chest branch leaves the scene right away.
        PlayerPrefs.SetString(SaveData.lastDailyGiftDate, DateTime.Today.Date.ToString());
        if (item.Type == ItemDailyGiftType.Chest)
        {
            SceneManager.LoadScene("Roulette");
        }
        else
        {
            item.SetConsumed();
            // Once the last day is claimed, the index equals MaxDays and items[_actualDay] would
            // be past the end, so this check has to come first. A next-day preview is offered only
            // for a currency or chest item; other types clear the panels.
            if (_actualDay != MaxDays)
            {
                if (items[_actualDay].IsCurrency || items[_actualDay].Type == ItemDailyGiftType.Chest)
                {
                    items[_actualDay].SetNextDay();
                    DailyGiftUIController.Instance.ActivateNextDayNow(_actualDay + 1, items[_actualDay]);
                }
                else
                {
                    DailyGiftUIController.Instance.DisableAllPanels();
                    DailyGiftUIController.Instance.DisableCollectInformation();
                }
            }
            else
            {
                DailyGiftUIController.Instance.DisableAllPanels();
                DailyGiftUIController.Instance.DisableCollectInformation();
            }
        }
    }

    public void ConsumeDouble()
    {
        Consume(2);
    }

    public void ConsumeNext()
    {
        Consume(1);
        DailyGiftUIController.Instance.DisableAllPanels();
        DailyGiftUIController.Instance.DisableCollectInformation();
    }
}
