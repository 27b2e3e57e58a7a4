/*
 * Plain data component holding a sprite frame array, a frame duration array and a scale, all set
 * from outside.
 */
using UnityEngine;

public class AnimationSet : MonoBehaviour
{
    public Sprite[] frames;
    public float[] frameDuration;
    public float scale;
}
