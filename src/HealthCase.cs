/*
 * A health pickup that plays its clip through SoundController at the current SFX volume when it
 * touches the floor, and restores its defaults on Reset.
 */
using UnityEngine;

public class HealthCase : Pickup
{
    public float Health = 20.0f;
    float floorHitSound = 1;

    public HealthCase() : base(PickupTypes.Health)
    {
    }

    public override void fakeOnCollisionEnter2D(Collision2D coll)
    {
        base.fakeOnCollisionEnter2D(coll);
        if (coll.gameObject.CompareTag(Tags.Floor.ToString()))
        {
            floorHitSound = GameController.Get().SoundController.SfxVolume;
            GetComponent<AudioSource>().volume = floorHitSound;
            GameController.Get().SoundController.PlayOneShot(GetComponent<AudioSource>().clip);
        }
    }

    public override void fakeOnCollisionExit2D(Collision2D coll)
    {
        base.fakeOnCollisionExit2D(coll);
        if (coll.gameObject.CompareTag(Tags.Floor.ToString()))
        {
            floorHitSound *= 0.4f;
        }
    }

    /// <summary>
    /// Sets health back to 20 and the sound level back to 1, so a reused case starts from its
    /// defaults.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        floorHitSound = 1;
        Health = 20;
    }
}
