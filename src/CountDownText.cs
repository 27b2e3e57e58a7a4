/*
 * Shows a countdown as hh:mm:ss in the attached Text and fires onCountDownEnd once when it reaches
 * zero. StartCountDown records the start time and duration, and FixedUpdate recomputes the
 * remainder on each tick.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CountDownText : MonoBehaviour
{
    #region General Fields
    Text _txtCountDown;
    TimeSpan _timeLeft;
    DateTime _from;
    bool _started = false;

    public Action onCountDownEnd;
    #endregion

    #region General Methods
    // Use this for initializations
    void Awake()
    {
        _txtCountDown = GetComponent<Text>();
    }

    void FixedUpdate()
    {
        if (_started)
        {
            // Remaining time is the duration minus the wall-clock time since StartCountDown; for
            // example, 2 h started 30 min ago shows 01:30:00. Days are not formatted, so a span of
            // a day or more shows only its hours, minutes and seconds.
            TimeSpan timeToReset = _timeLeft - (DateTime.Now - _from);
            if(timeToReset > TimeSpan.Zero)
                _txtCountDown.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeToReset.Hours, timeToReset.Minutes, timeToReset.Seconds);
            else
            {
                _started = false;
                if (onCountDownEnd != null)
                    onCountDownEnd();
            }

        }
    }

    /// <summary>
    /// Initialize the countDown process
    /// </summary>
    public void StartCountDown(TimeSpan timeLeft)
    {
        _started = true;
        _timeLeft = timeLeft;
        _from = DateTime.Now;
    }
    #endregion
}
