/*
 * Counter display that shows DefaultSymbol instead of the number once the ammo value reaches zero
 * or below.
 */
using UnityEngine.UI;

public class AmmoCounter : Counter
{
    public string DefaultSymbol;

    public override void UpdateCounter(object source, CounterChangeEventArgs args)
    {
        base.UpdateCounter(source, args);
        if (args.value <= 0)
        {
            counter.text = DefaultSymbol;
        }
    }
}
