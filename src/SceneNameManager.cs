/*
 * Keeps the first instance alive across scene loads and destroys every later copy at once; the
 * static name field stays shared either way.
 */
using UnityEngine;

public class SceneNameManager : MonoBehaviour
{
    public static SceneNames name;

    static SceneNameManager instanceRef;
    public static SceneNameManager Get()
    {
        return instanceRef;
    }
    void Awake()
    {
        if (instanceRef == null)
        {
            instanceRef = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }
}
