/*
 * Drives one card in the character shop. Start dresses the Spine preview with the card's skin and
 * spray attachments and takes panel references from MenuLoader. TheStatsOfThisCharacter must be
 * assigned before buttonSetter, checkCode or unlocked run, because all of them read it.
 * buttonSetter fills the title, the lock and the stat cubes. checkCode unlocks the character in
 * SaveData when the entered serial matches.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class BuyCharacter : MonoBehaviour {


	CharacterStats theStatsOfThisCharacter;
	
	public Text title;

	public GameObject CubesPanelAttack, CubesPanelSpeed, CubesPanelResistance;

	public GameObject LockGo;

	public GameObject purchaseButton;
	public GameObject SerialPanel, BlockPanel, SpineSkeleton;
	/// <summary>
	/// Shared by every card; each of the three stat panels builds this many cubes.
	/// </summary>
	public static int maxOfCharacterCubes = 5;

	public SkeletonAnimation skeleton;
	
	public string skin;

	public CharacterStats cStats;

	public GameObject SerialP;

	// Use this for initialization
	void Start () {
		skeleton = SpineSkeleton.GetComponent<SkeletonAnimation> ();
		SerialPanel = MenuLoader.Get ().SerialPanel;
		BlockPanel = MenuLoader.Get ().darkPanel;
		// The skin is set first and the setup pose reapplied after it, so the slots show the new
		// skin's attachments before the two overrides below.
		skeleton.skeleton.SetSkin (skin);
		SpineSkeleton.GetComponent<SkeletonAnimation>().skeleton.SetToSetupPose();
		// Both slots use the Spray entry of the weapon attachment tables, the same on every card.
		SpineSkeleton.GetComponent<SkeletonAnimation> ().skeleton.SetAttachment ("dedo", WeaponAnimations.FingerAttachments[(int)WeaponTypes.Spray]);
		SpineSkeleton.GetComponent<SkeletonAnimation> ().skeleton.SetAttachment ("socaloManoDerecha", WeaponAnimations.RightHandAttachments[(int)WeaponTypes.Spray]);
	
		// Replaces the MenuLoader panel with the scene object found by this name; GameObject.Find
		// returns null when no active object has it.
		SerialPanel = GameObject.Find ("CodePanelPopUp");
	}

	public CharacterStats TheStatsOfThisCharacter {
		get {
			return theStatsOfThisCharacter;
		}
		set {
			theStatsOfThisCharacter = value;
		}
	}

	/// <summary>
	/// Opens the code entry through MenuLoader and activates its blocking panel behind it.
	/// </summary>
	public void EnableCodePanel(){
		MenuLoader.Get ().EnableCodePanel();
		MenuLoader.Get ().ActivateBlockPanel ();
		
	}

	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Both sides are lower-cased, so a serial "AbC" matches the input "abc". A match writes the
	/// unlock flag at the character type's int value, then refreshes the card.
	/// </summary>
	public bool checkCode(string code)
	{
		if (theStatsOfThisCharacter.serial.ToLower ().Equals (code.ToLowerInvariant ())) {
			SaveData.Instance.Data.unlockedCharacters[ (int) theStatsOfThisCharacter.type] = true;
			unlocked();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only ever unlocks the visuals; a false flag leaves the lock and tint as they are.
	/// </summary>
	public void unlocked()
	{
		if (SaveData.Instance.Data.unlockedCharacters[ (int) theStatsOfThisCharacter.type]) {
			purchaseButton.SetActive (false);
			LockGo.SetActive (false);
			gameObject.GetComponent<Image>().color = Color.white;
		}
	}

	public void SendGameObjectToCodePanel(){
		
		// Marks this card as the CodePanel's sender before the block panel is shown.
		CodePanel.Get ().Sender = this.gameObject;
	
		
		if (MenuLoader.Get ().BlockPanel != null) {
			MenuLoader.Get ().BlockPanel.SetActive (true);
		}
	}

	/// <summary>
	/// unlocked() applies the SaveData flag first, but the branch below runs afterwards, so the
	/// stats' own unlocked field decides the final lock icon and tint.
	/// </summary>
	public void buttonSetter() {
		title.text = theStatsOfThisCharacter.cname;
		unlocked ();
		turnOnTheCubes ();
		if (theStatsOfThisCharacter.unlocked) {
			LockGo.SetActive (false);
			gameObject.GetComponent<Image>().color = Color.white;
		} else {
			LockGo.SetActive (true);
			gameObject.GetComponent<Image>().color = Color.grey;
		}
	}

	/// <summary>
	/// Each panel builds its cubes and gathers them into its array before CalculateFilledCubes
	/// lights them, which is why the fill step comes last.
	/// </summary>
	void turnOnTheCubes()
	{
		CubesPanelAttack.GetComponent<CreateCuberino>().CreateCuberinoPrefab(maxOfCharacterCubes);
		CubesPanelAttack.GetComponent<CreateCuberino>().TransformToGameobjectAsArrayCharacter();
		CubesPanelSpeed.GetComponent<CreateCuberino>().CreateCuberinoPrefab(maxOfCharacterCubes);
		CubesPanelSpeed.GetComponent<CreateCuberino>().TransformToGameobjectAsArrayCharacter();
		CubesPanelResistance.GetComponent<CreateCuberino>().CreateCuberinoPrefab(maxOfCharacterCubes);
		CubesPanelResistance.GetComponent<CreateCuberino>().TransformToGameobjectAsArrayCharacter();

		CalculateFilledCubes ();
	}

	void CalculateFilledCubes()
	{
		// Passes the raw attack, speed and resistance values to the matching panel.
		CubesPanelAttack.GetComponent<CreateCuberino>().TurnOnTheCuberosCharacter(theStatsOfThisCharacter.attack);
		CubesPanelSpeed.GetComponent<CreateCuberino>().TurnOnTheCuberosCharacter(theStatsOfThisCharacter.speed);
		CubesPanelResistance.GetComponent<CreateCuberino>().TurnOnTheCuberosCharacter(theStatsOfThisCharacter.resistance);
	}
}
