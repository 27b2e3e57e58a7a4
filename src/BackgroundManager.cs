/*
 * Spawns a background prefab, picked by enum value or raw index, as a child of this object; each
 * call adds a further instance.
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour {

    public GameObject[] BackgroundsPrefabs;
    public BackgroundManager()
    {
    }

    public void SetBackground(BackgroundTypes type)
    {
        // The enum's integer value is the array index, so the order of BackgroundTypes must line
        // up with BackgroundsPrefabs.
        Instantiate(BackgroundsPrefabs[((int)type)], gameObject.transform);
    }

    public void SetBackground(int index)
    {
        Instantiate(BackgroundsPrefabs[index], gameObject.transform);
    }
}
