/*
 * Runs the roulette reward scene. Start builds a strip of random cards with one fixed slot holding
 * the next prize from ItemsToWin, taken in rotation. One second later, FireRoulette slides the
 * strip along SpeedCurve to a fixed x position while a tick sound repeats, then the prize card is
 * highlighted. The claim buttons add coins or diamonds to SaveData and record the claim time,
 * which the static methods use to enforce the cooldown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class RoulleteController : MonoBehaviour
{
    public ItemRoulette[] ItemsAvaliable;
    public ItemRoulette[] ItemsToWin;
    public GameObject itemsContainer;
    /// <summary>
    /// The cooldown is measured from the last claim time. With six hours, a claim at 09:00 unlocks
    /// the next spin after 15:00.
    /// </summary>
    public static TimeSpan TimeToEnableNextRoulette = new TimeSpan(6, 0, 0); // Hours recommended of roulette
    public float TimeInSeconds = 3;
    public int MaxItemsToCompleteRoulette;
    int _lastRoulleteItem;
    public AnimationCurve SpeedCurve;
    ItemRoulette _awardedItem;
    public Animator animatorRoullete;
    public List<ItemRoulette> lstItemsCreated;
    public float _from;
    public float _to;
    public Button btnClaim;
    public Button btnClaimX2;

    public AudioClip sndRoulette;
    public AudioSource Audio;
    public AudioClip sndWin;
    public AudioClip sndCoins;
    int countSounds;

    void Awake()
    {
        if(AdsImplementation.Instance != null)
            AdsImplementation.Instance.LoadRewarded("YOUR_ROULETTE_REWARDED_AD_UNIT_ID");
    }

    // Use this for initialization
    void Start()
    {
        _lastRoulleteItem = PlayerPrefs.GetInt(SaveData.lastRoulleteItem, 0);
        lstItemsCreated = new List<ItemRoulette>(MaxItemsToCompleteRoulette);
        int lastCreated = -1;
        for (int i = 0; i < MaxItemsToCompleteRoulette; i++)
        {
            // The prize always goes three slots from the end; for example, index 37 when
            // MaxItemsToCompleteRoulette is 40.
            if (i == MaxItemsToCompleteRoulette - 3)
            {
                _awardedItem = Instantiate(ItemsToWin[_lastRoulleteItem], itemsContainer.transform);
                // The prize index wraps to zero after the last ItemsToWin entry and is saved at
                // once, so each scene load shows the next prize in order even if nothing is
                // claimed.
                _lastRoulleteItem++;
                if (_lastRoulleteItem == ItemsToWin.Length)
                    _lastRoulleteItem = 0;
                PlayerPrefs.SetInt(SaveData.lastRoulleteItem, _lastRoulleteItem);
                PlayerPrefs.Save();
                lstItemsCreated.Add(_awardedItem);
            }
            else
            {
                int itemIndex;
                // Rerolls until the index differs from the previous random card, so no two
                // consecutively generated filler cards match. This needs at least two
                // ItemsAvaliable entries, or the loop never ends.
                do
                {
                    itemIndex = UnityEngine.Random.Range(0, ItemsAvaliable.Length);
                } while (itemIndex == lastCreated);
                lastCreated = itemIndex;
                lstItemsCreated.Add(Instantiate(ItemsAvaliable[itemIndex], itemsContainer.transform));
            }
        }
        _from = itemsContainer.GetComponent<RectTransform>().localPosition.x;
        _to = -9385.7f;//105 * ( y + 4)( numero de cards )
                       
        Invoke("FireRoulette", 1);
    }
    void PlaySoundRoulette()
    {
        countSounds++;
        // Called every 0.1 s; calls 1 to 16 play the tick, and the 17th cancels the repeat.
        if (countSounds < 17)
        {
            Audio.PlayOneShot(sndRoulette);
        }
        else
        {
            CancelInvoke("PlaySoundRoulette");
        }
    }

    void FireRoulette()
    {
        InvokeRepeating("PlaySoundRoulette", 0, 0.1f);
        StartCoroutine(Move(_from, _to, SpeedCurve, TimeInSeconds));
    }

    IEnumerator Move(float pos1, float pos2, AnimationCurve ac, float time)
    {
        float timer = 0f;

        // Each frame maps elapsed time through SpeedCurve and lerps unclamped between _from and
        // _to, so curve values above 1 overshoot past _to.
        while (timer <= time)
        {
            Vector3 pos = itemsContainer.GetComponent<RectTransform>().localPosition;
            pos.x = Mathf.LerpUnclamped(_from, _to, ac.Evaluate(timer / TimeInSeconds));
            itemsContainer.GetComponent<RectTransform>().localPosition = pos;
            timer += Time.deltaTime;
            yield return null;
        }
        Audio.PlayOneShot(sndWin);
        Vector3 finalPos = itemsContainer.GetComponent<RectTransform>().localPosition;
        // The loop can stop short of the curve's end, so the strip is snapped exactly to _to.
        finalPos.x = _to;
        itemsContainer.GetComponent<RectTransform>().localPosition = finalPos;
        Invoke("AnimateOnRouletteEnd", 0.2f);
    }

    void AnimateOnRouletteEnd()
    {
        animatorRoullete.SetTrigger("Disappear");
        foreach (var itemCreated in lstItemsCreated)
        {
            if (itemCreated.Equals(_awardedItem))
                itemCreated.AnimatorController.SetTrigger("Select");
            else
                itemCreated.AnimatorController.SetTrigger("Disappear");
        }
    }

    public void btnClaim_clicked()
    {
        // The claim time is saved as local time, which TimeLeftForNext parses back. Disabling both
        // buttons prevents a second claim during the 1.5 s before the main menu loads.
        PlayerPrefs.SetString(SaveData.lastRouletteDate, DateTime.Now.ToString());
        btnClaim.interactable = false;
        btnClaimX2.interactable = false;
        Audio.PlayOneShot(sndCoins);
        if (_awardedItem.type == ItemRouletteType.Coins)
        {
            SaveData.Instance.Data.brains += _awardedItem.Ammount;
            SaveData.Instance.Save();
        }
        else if (_awardedItem.type == ItemRouletteType.Diamonds)
        {
            SaveData.Instance.Data.diamonds += _awardedItem.Ammount;
            SaveData.Instance.Save();
        }
        Invoke("GoToMainMenu", 1.5f);
    }

    public void btnClaimVideo_clicked()
    {
        if (AdsImplementation.Instance != null)
        {
            // The claim is recorded and the amount doubled only in the first callback. The second
            // callback does nothing, so the buttons stay active.
            AdsImplementation.Instance.ShowRewarded("YOUR_ROULETTE_REWARDED_AD_UNIT_ID", () =>
            {
                PlayerPrefs.SetString(SaveData.lastRouletteDate, DateTime.Now.ToString());
                btnClaim.interactable = false;
                btnClaimX2.interactable = false;
                Audio.PlayOneShot(sndCoins);
                if (_awardedItem.type == ItemRouletteType.Coins)
                {
                    SaveData.Instance.Data.brains += _awardedItem.Ammount * 2;
                    SaveData.Instance.Save();
                }
                else if (_awardedItem.type == ItemRouletteType.Diamonds)
                {
                    SaveData.Instance.Data.diamonds += _awardedItem.Ammount * 2;
                    SaveData.Instance.Save();
                }

                Invoke("GoToMainMenu", 1.5f);
            }, () => { });
        }
    }
    void GoToMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public static bool IsAvaliable()
    {
        return TimeLeftForNext().Equals(TimeSpan.Zero);
    }

    public static TimeSpan TimeLeftForNext()
    {
        string lastDateInString = PlayerPrefs.GetString(SaveData.lastRouletteDate, string.Empty);
        // With no stored time, the last claim counts as yesterday at midnight, at least 24 hours
        // ago, so the roulette is available on first run under the six-hour default.
        DateTime lastDate = DateTime.Today.AddDays(-1);
        if (!string.IsNullOrEmpty(lastDateInString))
            lastDate = DateTime.Parse(lastDateInString);

        var nextRouletteAt = (DateTime.Now - lastDate);
        // Example: last claim at 10:00 and now 13:30 gives 3.5 h elapsed, so 2.5 h is returned. At
        // exactly six hours elapsed, the else branch also yields zero.
        if (nextRouletteAt > TimeToEnableNextRoulette)
        {
            nextRouletteAt = TimeSpan.Zero;
        }
        else
        {
            nextRouletteAt = TimeToEnableNextRoulette - nextRouletteAt;
        }
        return nextRouletteAt;
    }

}
