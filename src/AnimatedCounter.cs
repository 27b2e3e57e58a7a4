using UnityEngine;

/// <summary>
/// Counter that replays its animator each time the value changes.
/// </summary>
public class AnimatedCounter : Counter
{
    public Animator animator;

    public override void UpdateCounter(object source, CounterChangeEventArgs args)
    {
        base.UpdateCounter(source, args);
        animator.SetTrigger("Animate");
    }
}
