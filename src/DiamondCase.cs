using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Diamond pickup that goes back to the pool after timeToReturn seconds.
/// </summary>
public class DiamondCase : Pickup
{
    public int Diamond = 5;
    public float timeToReturn = 60; //seconds

    public DiamondCase() : base(PickupTypes.Diamond)
    {
    }

    void Start()
    {
        // Runs once at Start; pooled reuse does not restart the timer.
        Invoke("ReturnToPool", timeToReturn);
    }

    void ReturnToPool()
    {
        PoolOfPickups.Get().Free(gameObject, Type);
    }
}
