using UnityEngine;

/// <summary>
/// Exactly one gift button shows: the daily gift while it is available, otherwise the roulette.
/// </summary>
public class PanelGiftsController : MonoBehaviour
{

    public ButtonDailyGiftController btnDailyGiftController;
    public ButtonRoulettetController btnRouletteController;

    // Use this for initialization
    void Start()
    {
        // Reads IsActive set in the button's Awake, which Unity runs before this Start.
        if (btnDailyGiftController.IsActive) // if daily gift is available then I show it
        {
            btnDailyGiftController.gameObject.SetActive(true);
            btnRouletteController.gameObject.SetActive(false);
        }
        else
        {
            btnDailyGiftController.gameObject.SetActive(false);
            btnRouletteController.gameObject.SetActive(true); // if daily gift is not available then I show roulette button
        }
    }
}
