/*
 * Swaps the target image to the sprite at an index, ignoring out-of-range indices.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteSwaper : MonoBehaviour
{
    public Image Target;
    public Sprite[] values;

    public void SwitchTo(int index)
    {
        if (index >= values.Length || index < 0)
            return;
        Target.sprite = values[index];
    }
}
