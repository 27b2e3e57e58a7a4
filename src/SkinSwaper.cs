/*
 * Switches the Spine skeleton to a named skin. When a parent is set, it also scales the parent
 * uniformly in x and y by Scale.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class SkinSwaper : MonoBehaviour
{
    public SkeletonAnimation skeleton;
    public GameObject parent;
    public float Scale;
   


    public SkinSwaper()
    {
    }

    public void Swap(string skin)
    {
        skeleton.skeleton.SetSkin(skin);
        if (parent != null)
        {
            parent.transform.localScale = new Vector3(Scale, Scale, 1);
        }
    }
}
