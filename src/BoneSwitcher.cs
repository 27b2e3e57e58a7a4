/*
 * Holds a list of bone objects and returns one by index.
 */
using UnityEngine;

public class BoneSwitcher : MonoBehaviour {
    public GameObject[] Bones;

    public GameObject Get(int index)
    {
        return Bones[index];
    }
}
