/*
 * Extension that reads a Spine skeleton's colour and writes back a lerp of it toward transparent
 * white.
 */
using UnityEngine;

public static class SkelrendererExtension {

    public static Color Alpha0 = new Color(1, 1, 1, 0);
    static Color savedColor = Color.white;

    static bool fadding = false;
    static float timer = 0;

	public static void SwapColorSkeleton(this GameObject skeleton, float time)
    {
        savedColor = skeleton.GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.GetColor();

        // The fraction comes from the static timer, which starts at 0 and is not changed here; at
        // 0 the colour is written back unchanged.
        savedColor = Color.Lerp(savedColor, Alpha0, timer);

        skeleton.GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.SetColor(savedColor);
        Debug.Log("hola");
    }
}
