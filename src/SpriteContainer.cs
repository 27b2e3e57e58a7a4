/*
 * Only holds a public sprite array and has no behaviour of its own.
 */
using UnityEngine;

public class SpriteContainer : MonoBehaviour
{
    public Sprite[] Sprites;
}
