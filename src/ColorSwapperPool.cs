using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using GameScripts.Utilities;

/// <summary>
/// Fades a dead enemy's skeleton or a UI image out to alpha 0 with the timed fades of Actions,
/// which GameController advances.
/// </summary>
public class ColorSwapperPool : MonoBehaviour
{
    static ColorSwapperPool instance;

    public ColorSwapperPool()
    {
        instance = this;
    }

    public static ColorSwapperPool Get()
    {
        return instance;
    }

    public void DoAFade(SkeletonAnimation skeleton)
    {
        Actions.AddAction(Actions.FadeOut(skeleton, 1));
    }

    public void DoAFade(Image image, float duration)
    {
        Actions.AddAction(Actions.FadeOut(image, duration));
    }
}
