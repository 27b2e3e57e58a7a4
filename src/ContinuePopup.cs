/*
 * Continue offer that starts a countdown animation, writes CountDown into its text every frame and
 * reports the player's choice through the callbacks passed to Show.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ContinuePopup : MonoBehaviour
{
    public Action onPopupClosed;
    public Action onContinueBuyed;
    public Text txtCountDown;
    public int CountDown;
    public Animator animator;

    public void Show(Action onPopupClosed, Action onContinueBuyed)
    {
        gameObject.SetActive(true);

        animator.SetTrigger("StartCountDown");

        CountDown = 10;
        
        this.onPopupClosed = onPopupClosed;
        this.onContinueBuyed = onContinueBuyed;
    }

    public void btnCancel_clicked()
    {
        gameObject.SetActive(false);
        // Cancelling also stops any Invoke calls pending on this component.
        CancelInvoke();
        // Either callback may be null; each is checked before the call.
        if (onPopupClosed != null)
        {
            onPopupClosed();
        }
    }

    public void btnWatchAd_clicked()
    {
        gameObject.SetActive(false);
        if (onContinueBuyed != null)
        {
            onContinueBuyed();
        }
    }


    void Update()
    {
        txtCountDown.text = CountDown.ToString();
    }
}
