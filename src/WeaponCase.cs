/*
 * A pickup that carries a Weapon, shows a sprite chosen by the weapon's type, and plays a landing
 * sound on floor contact.
 */
using UnityEngine;

public class WeaponCase : Pickup {
    public Weapon WeaponInside;
	private float floorHitSound = 1.0f;
	public Sprite[] pickUpImgs = new Sprite[12];	

    public WeaponCase():base(PickupTypes.Weapon)
    {
    }

    public void changeSpirte()
    {
        this.GetComponent<SpriteRenderer>().sprite=pickUpImgs[(int)WeaponInside.WeaponStats.type];
    }
	
	public override void fakeOnCollisionEnter2D (Collision2D coll)
	{
		base.fakeOnCollisionEnter2D (coll);

		if (coll.gameObject.CompareTag (Tags.Floor.ToString ())) {
			
			// The volume is taken from the current SFX setting on every floor contact, replacing
			// whatever floorHitSound held.
			floorHitSound = GameController.Get ().SoundController.SfxVolume;
			GetComponent<AudioSource>().volume = floorHitSound;
			GameController.Get ().SoundController.PlayOneShot (GetComponent<AudioSource>().clip);
		}
	}
	public override void fakeOnCollisionExit2D (Collision2D coll)
	{
		base.fakeOnCollisionExit2D (coll);

		if (coll.gameObject.CompareTag (Tags.Floor.ToString ())) {
			floorHitSound *= 0.4f;
		}
	}
	
	public override void Reset ()
	{
		base.Reset ();
		floorHitSound = 1.0f;
	}
	
	public void OnSpecialCharacterAbilityActivated(object source, System.EventArgs args){
		// While the player is transformed, the case stops colliding, cancels its actions and fades
		// out to be freed; otherwise nothing happens.
		if (GameController.Get().Player.transformed == false){
			return ;
		}
		
		PickupEnabled = false; //stop colliding
		CancelActions(); 
		FadeFree();
	}
}
