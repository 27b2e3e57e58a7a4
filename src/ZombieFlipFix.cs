/*
 * Flips the EnemyAI of any collider entering this trigger.
 */
using UnityEngine;

public class ZombieFlipFix : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D col)
	{
		col.gameObject.GetComponent<EnemyAI> ().Flip();
	}
}
