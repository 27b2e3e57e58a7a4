using UnityEngine;

/// <summary>
/// Brain pickup that goes back to the pool after timeToReturn seconds.
/// </summary>
public class BrainCase : Pickup
{
    public int Brain = 1;
    public float timeToReturn = 60; //seconds

    public BrainCase() : base(PickupTypes.Brain)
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
