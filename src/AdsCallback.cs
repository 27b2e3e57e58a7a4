/*
 * Callback proxy passed to the native ad calls. When the native side invokes OnContinueWithFlow,
 * OnRewardedEarned or OnRewardedDeclined, the matching stored action runs, and a null action turns
 * that callback into a no-op.
 */
using UnityEngine;
using System;

public class AdsCallback : AndroidJavaProxy
{
    private Action onContinueWithFlow;
    private Action onRewardedEarned;
    private Action onRewardedDeclined;

    public AdsCallback(
        Action onContinueWithFlow,
        Action onRewardedEarned,
        Action onRewardedDeclined)
        :base("com.zombieinfection.utilities.AdCallback"){
        this.onContinueWithFlow = onContinueWithFlow;
        this.onRewardedEarned = onRewardedEarned;
        this.onRewardedDeclined = onRewardedDeclined;
        
    }

    public void OnContinueWithFlow()
    {
        if(onContinueWithFlow != null)
        {
            onContinueWithFlow();
        }
    }

    public void OnRewardedEarned()
    {
        if (onRewardedEarned != null)
        {
            onRewardedEarned();
        }
    }

    public void OnRewardedDeclined()
    {
        if (onRewardedDeclined != null)
        {
            onRewardedDeclined();
        }
    }

}
