/*
 * Event payload carrying the new float value of a changed counter.
 */
using System;

public class CounterChangeEventArgs : EventArgs
{
    public float value;

    public CounterChangeEventArgs(float newValue)
    {
        value = newValue;
    }
}
