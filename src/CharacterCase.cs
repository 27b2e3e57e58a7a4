/*
 * A pickup that holds a character, picked by characterInside, and can show that character's
 * sprite. Each floor contact plays its clip at the current sound-effect volume, leaving the floor
 * scales the stored volume down, and Reset sets it back to 1. When a special ability event fires,
 * the case stops being collectable, cancels its actions and calls FadeFree.
 */
using System;
using UnityEngine;

public class CharacterCase : Pickup
{
    public int characterInside = 1;
    public float floorHitSound = 1f;
    public Sprite[] pickUpImgs = new Sprite[7];

    public CharacterCase() : base(PickupTypes.Character)
    {
    }

    public void changeSpirte()
    {
        // characterInside indexes pickUpImgs, which starts with seven slots.
        GetComponent<SpriteRenderer>().sprite = pickUpImgs[characterInside];
    }
    public override void fakeOnCollisionEnter2D(Collision2D coll)
    {
        base.fakeOnCollisionEnter2D(coll);
        if (coll.gameObject.CompareTag(Tags.Floor.ToString()))
        {
            floorHitSound= GameController.Get().SoundController.SfxVolume;
            GetComponent<AudioSource>().volume = floorHitSound;
            GameController.Get().SoundController.PlayOneShot(GetComponent<AudioSource>().clip);
        }

    }

    public override void fakeOnCollisionExit2D(Collision2D coll)
    {
        base.fakeOnCollisionExit2D(coll);
        if (coll.gameObject.CompareTag(Tags.Floor.ToString()))
        {
            floorHitSound *= .4f;
        }
    }

    public override void Reset()
    {
        base.Reset();
        floorHitSound = 1f;
    }

    public void OnSpecialCharacterAbilityActivated(object source, EventArgs args)
    {
        PickupEnabled = false;
        CancelActions();
        FadeFree();
    }
}
