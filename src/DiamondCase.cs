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

    protected override void OnEnable()
    {
        base.OnEnable();
        // The timer starts at each spawn from the pool and is dropped when the pickup goes back.
        Invoke("ReturnToPool", timeToReturn);
    }

    void OnDisable()
    {
        CancelInvoke("ReturnToPool");
    }

    void ReturnToPool()
    {
        PoolOfPickups.Get().Free(gameObject, Type);
    }
}
