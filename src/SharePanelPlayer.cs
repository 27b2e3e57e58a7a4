/*
 * Shows a Spine preview of the player's character in its saved skin and equipped weapon. Show runs
 * on Start and can be called again: it resets the skeleton to its setup pose, then
 * setupAttachments fills the attachment slots from tables indexed by weapon type.
 */
using UnityEngine;
using Spine.Unity;

public class SharePanelPlayer: MonoBehaviour
{
	public SkeletonAnimation skeleton;
	private Animator animator;
	public Weapon weapon;
	// Use this for initialization
	void Start()
	{
		Show ();
	}

	public void Show()
	{
		// A failure in skin, blink or attachment setup is logged, leaving the preview partly set up.
		try{
			skeleton.skeleton.SetSkin(SkinManager.Instance.GetCharacterSkin());
			skeleton.skeleton.SetToSetupPose();
			skeleton.skeleton.SetBonesToSetupPose();
			gameObject.SetActive(true);
			skeleton.gameObject.GetComponent<EyeBlink>().Set();
			setupAttachments();
		}catch(System.Exception e){ Debug.LogError(e); }


	}
	
	
	
	//Sets the sockets for the actual equipped weapon
	public void setupAttachments()
	{
		weapon = GameController.Get().Player.Weapon;
		int weaponType = (int) weapon.WeaponType;
		// Ordinary weapons fill socaloArmaDerecha and socaloArmaIzquierda, while a special weapon
		// fills only socaloArmaDerecha, with a name chosen by the saved skin index. The last three
		// slots always follow the weapon type.
		if(weapon.WeaponType != WeaponTypes.SpecialWeapon)
		{
			skeleton.skeleton.SetAttachment("socaloArmaDerecha", WeaponAnimations.Attachments[weaponType]);
			skeleton.skeleton.SetAttachment("socaloArmaIzquierda", WeaponAnimations.AttachmentsSlot2[weaponType]);
		}
		else 
		{
			string attachmentName = WeaponAnimations.SpineSpecialWeaponNames[SaveData.Instance.Data.skin];
			skeleton.skeleton.SetAttachment("socaloArmaDerecha", attachmentName);
		}
		skeleton.skeleton.SetAttachment("dedo", WeaponAnimations.FingerAttachments[weaponType]);
		skeleton.skeleton.SetAttachment("socaloManoDerecha", WeaponAnimations.RightHandAttachments[weaponType]);
		skeleton.skeleton.SetAttachment("socaloManoIzquierda", WeaponAnimations.LeftHandAttachments[weaponType]);
	}
}
