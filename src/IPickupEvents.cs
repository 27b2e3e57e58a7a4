/*
 * One event, raised on a brain pickup, passing CounterChangeEventArgs.
 */
using System;

public interface IPickupEvents
{
    event EventHandler<CounterChangeEventArgs> OnBrainPickedUp;
}
