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

    void Start()
    {
        // The timer starts only at Start, which runs once, so reused objects do not restart it.
        Invoke("ReturnToPool", timeToReturn);
    }

    void ReturnToPool()
    {
        PoolOfPickups.Get().Free(gameObject, Type);
    }
}
