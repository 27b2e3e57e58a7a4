/*
 * On start, moves this object's particle renderer onto the particle sorting layer.
 */
using UnityEngine;

public class ParticleSystemLayer : MonoBehaviour {
	// Use this for initialization
	void Start () {
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = SortingLayers.ParticleLayer;
	}
}
