/*
 * Dresses a shop character's Spine skeleton with the spray finger and hand attachments whenever an
 * animation starts. SetSpineEvents must be called after OnEnable has fetched the skeleton, and the
 * eventsSet guard keeps repeated calls from subscribing the handlers twice.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class ShopCharacterAnimation : MonoBehaviour 
{
	SkeletonAnimation skeleton;

    bool eventsSet = false;

	void OnEnable()
    {
        skeleton = GetComponent<SkeletonAnimation>();
	}

    public void SetSpineEvents ()
    {
        if (eventsSet)
            return;

        eventsSet = true;

        AnimationState state = skeleton.state;
        state.Complete += CurrentAnimationCompleted;
        state.Start += CurrentAnimationStart;
    }

	void CurrentAnimationStart (TrackEntry trackEntry)
    {
        skeleton.skeleton.SetAttachment("dedo", WeaponAnimations.FingerAttachments[(int)WeaponTypes.Spray]);
        skeleton.skeleton.SetAttachment("socaloManoDerecha", "manoSpray");
	}

	void CurrentAnimationCompleted (TrackEntry trackEntry)
    {
	}
}
