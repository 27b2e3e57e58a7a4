/*
 * Plays the AudioSource on the GameObject found by name; an unknown name throws.
 */
using UnityEngine;
public class PlaySound : MonoBehaviour
{ 
	public void SerchAndPlaySound(string nameOfGameObject)
	{
		GameObject clickSoundObject = GameObject.Find(nameOfGameObject);
		clickSoundObject.GetComponent<AudioSource>().Play();
	}
}
