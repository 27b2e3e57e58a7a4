/*
 * Keeps the first instance alive across scene loads and destroys the GameObject of any later copy.
 */
using UnityEngine;

public class PrefabFirstLoading : MonoBehaviour {
	
	private static PrefabFirstLoading Instance;

	private void Awake() {
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad(this);
		}
		else {
			if (Instance != this) {
				Destroy(gameObject);
			}
		}
	}
	
}
