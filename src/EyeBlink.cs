/*
 * Animates blinking by cycling three pairs of eye attachments, frames 0 to 2, on a Spine skeleton.
 * Each Update adds the frame time, applies a frame's attachments when the index changes, and
 * advances once the time exceeds that frame's duration. Frame 0 is also held for at least Delay
 * seconds. Skeletons using the first skin of SkinManager are left untouched.
 */
using UnityEngine;
using Spine.Unity;

public class EyeBlink : MonoBehaviour
{

    [SpineAttachment(true, false, false, "", "", "", true, false)]
    public string[] LeftAttachment = new string[3];

    [SpineAttachment(true, false, false, "", "", "", true, false)]
    public string[] RightAttachment = new string[3];

    public float Delay = 0.6f;
    public float[] FrameDuration = new float[3];
    public bool Blinking { get; set; }

    public SkeletonAnimation Skeleton;

    private int index;
    /// <summary>
    /// Starts at -1 so the first call applies frame 0 at once, without the delay.
    /// </summary>
    private int currentAttachment = -1;
    private float animationTime;

    void Start()
    {
        animationTime = 0f;
        Blinking = true;
        Skeleton = GetComponent<SkeletonAnimation>();
    }


    void Update()
    {
        if (Blinking)
        {
            Blink();
        }
    }

    public void Blink()
    {
        animationTime += Time.deltaTime;

        //wait for delay to start blink animation when Idle
        if (currentAttachment == 0 && animationTime < Delay)
        {
            return;
        }


        if (currentAttachment != index)
        {
            Set();
            currentAttachment = index;
        }

        // With Delay 0.6 and all durations 0.1, frame 0 stays about 0.6 seconds and frames 1 and 2
        // just over 0.1 each.
        if (animationTime > FrameDuration[index])
        {
            animationTime = 0;

            index++;

            if (index > 2)
            {
                index = 0;
            }
        }
    }

    void setEyeAttachments(string leftAttachment, string rightAttachment)
    {
        if (Skeleton == null || Skeleton.skeleton == null)
            return;

        if (SkinManager.Instance != null && Skeleton.skeleton.skin.name.Equals(SkinManager.Instance.skins[0]))
            return;

        Skeleton.skeleton.SetAttachment(PlayerAnimations.LeftEye, leftAttachment);
        Skeleton.skeleton.SetAttachment(PlayerAnimations.RightEye, rightAttachment);
    }

    public void Set()
    {
        setEyeAttachments(LeftAttachment[index], RightAttachment[index]);
    }

    public void Reset()
    {
        setEyeAttachments(LeftAttachment[0], RightAttachment[0]);
    }
}
