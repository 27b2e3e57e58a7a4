using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Writes the same string to every text it holds.
/// </summary>
public class CounterMultiplexer : MonoBehaviour
{
    public Text[] counters;

    public void SetText(string text)
    {
        for (int i = 0; i < counters.Length; i++)
        {
            counters[i].text = text;
        }
    }
}
