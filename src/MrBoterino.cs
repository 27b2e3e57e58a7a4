using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

/// <summary>
/// Auto-play helper that steers the player by calling the same Fire and Move handlers the on-screen
/// buttons use.
/// </summary>
public class MrBoterino : MonoBehaviour
{
	GameObject ActualTarget;
	PlayerBehaviour player;
	
	List<GameObject> EnemyTargets = new List<GameObject>();
	List<GameObject> PickupTargets = new List<GameObject>();

	void Start ()
	{
		player = GameController.Get ().Player;
	}
	
	void Update ()
	{
		// GetTargets runs every frame but only appends enemies not already listed, so each enemy
		// is queued once until it is chosen.
		GetTargets();
		if (ActualTarget == null || !ActualTarget.activeSelf) {
			// A new target is picked only after the current one is gone: destroyed (it compares
			// equal to null in Unity) or back in the spawner's pool, inactive.
			ActualTarget = SerchTheNearestFromPlayer();
		}
		
		if (ActualTarget != null) {
			MoveToTheRange();
		}
	}
	
	void MoveToTheRange()
	{
		float range = player.Weapon.WeaponStats.range;
		
		if (Mathf.Abs(player.gameObject.transform.position.x - ActualTarget.transform.position.x) < range) {
			
			if (ActualTarget.transform.position.x < player.gameObject.transform.position.x && player.lookingLeft) {
				player.Fire(this, new ButtonEventArgs(true));
			}  else if (ActualTarget.transform.position.x < player.gameObject.transform.position.x && !player.lookingLeft){
				player.MoveLeft(this, new ButtonEventArgs(true));
			}  else if (ActualTarget.transform.position.x > player.gameObject.transform.position.x && !player.lookingLeft) {
				player.Fire(this, new ButtonEventArgs(true));
			}  else if (ActualTarget.transform.position.x > player.gameObject.transform.position.x && player.lookingLeft){
				player.MoveRight(this, new ButtonEventArgs(true));
			}
				
		}else {
			MoveToTheTarget();
		}
		
	}
	
	void MoveToTheTarget()
	{
		if (ActualTarget.transform.position.x < player.gameObject.transform.position.x) {
			player.MoveLeft(this, new ButtonEventArgs(true));
		}  else {
			player.MoveRight(this, new ButtonEventArgs(true));
		}
	}
	
	void GetTargets()
	{
		List<List<GameObject>> pool = EnemySpawn.Get ().EnemyPool;

		for(int i = 0; i < pool.Count; i++)
		{
			for(int j = 0; j < pool[i].Count; j++)
			{
				GameObject temp = pool[i][j];
				if (temp.GetComponent<EnemyAI>().enabled && !EnemyTargets.Contains(temp)) {
					EnemyTargets.Add(pool[i][j]);
				}
			}
		}
	}
	
	public GameObject SerchTheNearestFromPlayer ()
	{
		if (EnemyTargets.Count == 0) {
			return null;
		}

		GameObject aux = EnemyTargets[0];
		// Only horizontal distance counts, measured from this helper's position, and only enemies
		// in play (the spawner's free ones wait inactive). Example: enemies at x=3 and x=-1 seen
		// from x=0 picks the one at -1.
		float distance = Mathf.Abs(aux.transform.position.x - transform.position.x);

		for (int i = 1; i < EnemyTargets.Count; i++) {
			float tempdis = Mathf.Abs(EnemyTargets[i].transform.position.x - transform.position.x);
			if (EnemyTargets[i].activeSelf && (tempdis < distance || !aux.activeSelf)) {
				distance = tempdis;
				aux = EnemyTargets[i];
			}
		}
		if (!aux.activeSelf) {
			return null;
		}
		
		// The chosen enemy leaves the list, so GetTargets adds it back on a later frame while its
		// EnemyAI stays enabled.
		EnemyTargets.Remove(aux);
		return aux;
	}
}
