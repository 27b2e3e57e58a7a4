/*
 * Events for changes to experience, level and enemy kills, each passing CounterChangeEventArgs.
 */
using System;

public interface IUIEvents
{
    event EventHandler<CounterChangeEventArgs> OnExperienceChanged;
    event EventHandler<CounterChangeEventArgs> OnLevelChanged;
    event EventHandler<CounterChangeEventArgs> OnEnemyKillsChanged;
}
