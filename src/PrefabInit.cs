/*
 * The first instance survives scene loads; each later copy's GameObject is destroyed.
 */
using UnityEngine;

public class PrefabInit : MonoBehaviour {
	
	private static PrefabInit Instance;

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
