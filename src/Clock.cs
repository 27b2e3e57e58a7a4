/*
 * A repeating timer that starts paused: after Start, Update adds dt and runs the callback each
 * time the total reaches the target, then counts again from zero.
 */
using UnityEngine;
using System;

public class Clock {
    private float time;
    private float targetTime;
    /// <summary>
    /// An empty delegate, so Update can call it when no callback was given.
    /// </summary>
    private Action callback = delegate {};
    private bool running;

    public Clock() {
    }

    public Clock(float targetValue, Action function) {
        this.targetTime = targetValue;
        this.callback = function;
    }

    public void SetTargetTime(float value) {
        targetTime = value;
    }

    public void SetCallback(Action function) {
        this.callback = function;
    }

    public void Update(float dt) {
        if (!running) {
            return;
        }

        time += dt;

        // Fires at most once per Update and drops the overshoot: target 1 with ticks of 0.6 fires
        // at 1.2 and restarts at 0, not 0.2.
        if (time >= targetTime) {
            callback();
            time = 0;
        }

    }

    public void Pause() {
        this.running = false;
    }

    public void Start() {
        this.running = true;
    }

    public void Reset() {
        time = 0;
    }
}
