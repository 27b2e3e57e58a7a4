/*
 * Drives the daily-gift menu button. Awake asks DailyGiftController whether a gift can be claimed
 * and fires the Active or Inactive animator trigger. While inactive, it runs a child CountDownText
 * until the next gift and checks again when that countdown ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonDailyGiftController : MonoBehaviour
{

    Animator _animatorController;
    bool _active;

    public bool IsActive { get { return _active; } }

    public CountDownText _countDownText;

    // Use this for initialization
    void Awake()
    {
        _animatorController = GetComponent<Animator>();
        _active = DailyGiftController.IsDailyGiftAvaliable();
        if (_active)
        {
            _animatorController.SetTrigger("Active");
        }
        else
        {
            _animatorController.SetTrigger("Inactive");
            _countDownText = GetComponentInChildren<CountDownText>();
            // The countdown callback is wired only in the inactive branch, so OnCoundownEnd never
            // runs for a button that started active.
            _countDownText.onCountDownEnd = OnCoundownEnd;
            _countDownText.StartCountDown(DailyGiftController.TimeLeftForNext());
        }
    }

    void OnCoundownEnd()
    {
        _active = DailyGiftController.IsDailyGiftAvaliable();
        if (_active)
        {
            _animatorController.SetTrigger("Active");
        }
        else
        {
            _countDownText.StartCountDown(DailyGiftController.TimeLeftForNext());
        }
    }

    public void button_click()
    {
        SceneManager.LoadScene("DailyGift");
    }
}
