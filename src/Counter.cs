using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the value of a counter event in its text.
/// </summary>
public class Counter : MonoBehaviour
{
    public Text counter;

    public virtual void UpdateCounter(object source, CounterChangeEventArgs args)
    {
        counter.text = args.value.ToString();
    }
}
