/*
 * Helpers for UI events: switching single objects or a whole array on and off, resizing one object
 * for a while, and loading a scene by name. The inverse methods share one activated flag, so
 * mixing InverseDesactivation and InverseAllGOFromArray continues one common on/off sequence.
 * ChangeSize and ResetSize work as a pair, and ResetSize restores the scale saved by the latest
 * ChangeSize.
 */
using UnityEngine;

public class GameObjectUtilty : MonoBehaviour
{
	public GameObject[] GoArray;

	public GameObject intro;
	public static int showIntro = 1;

	/// <summary>
	/// Starts false, so the first inverse call activates its targets.
	/// </summary>
	private bool activated = false;

	public GameObject GameObjectTOResize;
	public int AmounToResize;
	private Vector3 tempVector;
	private Vector3 sizeSaved;
	
	void Start()
	{
		tempVector.x = AmounToResize;
		tempVector.y = AmounToResize;
	}

	//Usable
	public void DesactivateGo(GameObject GO)
	{
		GO.SetActive(false);
	}
	public void ActivateGo(GameObject GO)
	{
		GO.SetActive(true);
	}
	public void InverseDesactivation(GameObject GO)
	{
		activated = !activated;
		GO.SetActive(activated);
	}
	
	public void DesactivateAllGOFromArray()
	{
		if(GoArray == null)
			return;
		
		for(int i = 0;i < GoArray.Length;i++)
		{
			if(GoArray[i] == null)
				continue;
			GoArray[i].gameObject.SetActive(false);
		}
	}
	public void ActivateAllGOFromArray ()
	{		
		if(GoArray == null)
			return;
		
		for(int i = 0;i < GoArray.Length;i++)
		{
			if(GoArray[i] == null)
				continue;
			GoArray[i].gameObject.SetActive(true);
		}
	}
	public void InverseAllGOFromArray ()
	{
		activated = !activated;
		for(int i = 0;i < GoArray.Length;i++)
		{
			GoArray[i].gameObject.SetActive(activated);
		}
	}
	//-----------------
	public void ChangeSize(int amount)
	{
		// Only the scale from before the latest call is kept: calling with 2 and then 3 makes
		// ResetSize return to scale 2, not the first one. The new scale has z set to 0.
		sizeSaved = GameObjectTOResize.transform.localScale;
		tempVector = Vector3.zero;
		tempVector.x = amount;
		tempVector.y = amount;
		GameObjectTOResize.transform.localScale = tempVector;
	}
	public void ResetSize()
	{
		GameObjectTOResize.transform.localScale = sizeSaved;
	}

	//Expecific
	public void ChangeLevel(string level)
	{
		Application.LoadLevel (level);
	}
	

	public void DesactivateGOWichContainsThisScript()
	{
		this.gameObject.SetActive(false);
	}
}
