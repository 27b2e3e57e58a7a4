/*
 * Works like the daily-gift button but is backed by RoulleteController. Awake fires the Active or
 * Inactive trigger from RoulleteController.IsAvaliable and, when inactive, starts a child
 * countdown of RoulleteController.TimeLeftForNext.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonRoulettetController : MonoBehaviour
{

    Animator _animatorController;
    bool _active;
    

    public bool Active { get {return _active; } }

    public CountDownText _countDownText;

    // Use this for initialization
    void Awake()
    {
        _animatorController = GetComponent<Animator>();
        _active = RoulleteController.IsAvaliable();
        if (_active)
        {
            _animatorController.SetTrigger("Active");
        }
        else
        {
            _animatorController.SetTrigger("Inactive");
            _countDownText = GetComponentInChildren<CountDownText>();
            _countDownText.onCountDownEnd = OnCoundownEnd;
            _countDownText.StartCountDown(RoulleteController.TimeLeftForNext());
        }
    }

    /// <summary>
    /// When the countdown ends, availability is checked again. If the cooldown has still not
    /// passed, a new countdown starts from the newly computed remaining time.
    /// </summary>
    void OnCoundownEnd()
    {
        _active = RoulleteController.IsAvaliable();
        if (_active)
        {
            _animatorController.SetTrigger("Active");
        }
        else
        {
            _countDownText.StartCountDown(RoulleteController.TimeLeftForNext());
        }
    }

    public void button_click()
    {
        SceneManager.LoadScene("Roulette");
    }
}
