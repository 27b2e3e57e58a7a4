/*
 * Events for damage taken and healing, each passing HealthEventArgs.
 */
using System;

public interface IHealthEvents
{
    event EventHandler<HealthEventArgs> OnDamageTaken;
    event EventHandler<HealthEventArgs> OnHealed;
}
