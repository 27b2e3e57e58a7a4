/*
 * Carries a health change and the resulting health value to health event handlers.
 */
using System;

public class HealthEventArgs : EventArgs
{
    public float healthChange;
    public float health;
    public HealthEventArgs(float healthChange, float health)
    {
        this.healthChange = healthChange;
        this.health = health;
    }
}
