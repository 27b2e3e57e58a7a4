using UnityEngine;
using System.Collections.Generic;
using GameScripts.Utilities;

/// <summary>
/// Rain zone that damages tagged enemies overlapping the collider once per AttackFrequency seconds,
/// for a duration set by Activate or UpdateRain.
/// </summary>
public class RainScript : MonoBehaviour {

	public BoxCollider2D collider;
	public ParticleSystem[] rainEmitters;

	private float damage;
	private float range;

	public float AttackFrequency;
	private float lastAttackTime;

	private Vector2 tempVec2;

	private List<GameObject> enemies =  new List<GameObject>();

	private AudioSource rainSound;


	private GameObject target;
	private Transform player;

	public bool IsActive { get; private set; }


	void Start ()
	{
		target = Camera.main.gameObject;
	}

	/// <summary>
	/// Activates the rain. This receives the duration of the effect, the effective zone and the damage of the attack
	/// </summary>
	/// <param name="duration">Duration.</param>
	/// <param name="range">Range.</param>
	/// <param name="damage">Damage.</param>
	public void Activate(float duration, float range,float damage, AudioSource audio)
	{
		// Re-read here because Activate can run before Start; player must be set before
		// setPosition, which reads it.
		target = Camera.main.gameObject;
		player = GameController.Get().Player.gameObject.transform;
		this.damage = damage;
		this.range = range;
		this.rainSound = audio;

		setPosition(target.transform);

		setColliderSize(range);

		reset ();
		startCounter (duration);
		GameController.Get().CurrenctComboAirStrike = 0;


		// Cleared only by the delayed callback in Deactivate, two seconds after the rain stops.
		SuperAttacksController.Get().raining = true;
	}

	/// <summary>
	/// Extends or changes a running rain without touching the sound, the player reference or the
	/// combo counter; target must already be set.
	/// </summary>
	public void UpdateRain(float duration, float range, float damage)
	{
		this.damage = damage;
		this.range = range;
		
		setPosition(target.transform);
		
		setColliderSize(range);
		
		reset ();
		startCounter (duration);
	}

	private void reset (){
		collider.enabled = true;
		for (int i = 0; i < rainEmitters.Length; i++) {
			if (!rainEmitters [i].isPlaying) {
				rainEmitters [i].Play ();
			}
		}
	}


	private Action endingAction;
	/// <summary>
	/// Starts a counter that determines when the rain will come to the End
	/// </summary>
	/// <param name="duration">Duration.</param>
	private void startCounter(float duration)
	{
		// A previous timer is stopped first so an older delay cannot end a rain that was just
		// extended.
		if (endingAction != null) {
			endingAction.Stop();
		}
		IsActive = true;

		if(endingAction != null)
		{
			endingAction.Stop();
			endingAction = null;
		}
		// A rain renewed while the last one fades out keeps its object and flags.
		if(disableGameObjectAction != null)
		{
			disableGameObjectAction.Stop();
			disableGameObjectAction = null;
		}
		endingAction = Actions.Sequence(
			Actions.Delay(duration),
						
			Actions.Run((param) => {
				Deactivate ();
			}, null)
			);
		Actions.AddAction(endingAction);
		// Restarting the counter also delays the next hit by a full AttackFrequency.
		lastAttackTime = Time.timeSinceLevelLoad;
	}

	/// <summary>
	/// Only the width follows range; the collider height stays as set on the component.
	/// </summary>
	private void setColliderSize(float range)
	{
		Vector2 xSize = collider.size;
		xSize.x = range;
		collider.size = xSize;
	}

	/// <summary>
	/// Sets the position under the target and moves the collider under the player.
	/// </summary>
	/// <param name="target">Target.</param>
	public void setPosition(Transform target)
	{
		// The rain body tracks the target (the camera) on X, while the collider tracks the player
		// on X; Y is kept for both.
		Vector2 position = (Vector2)this.transform.position;
		position.x = target.transform.position.x;
		this.transform.position = position;

		Vector2 colliderpos = (Vector2)collider.transform.position;
		colliderpos.x = player.position.x;
		collider.transform.position = colliderpos;
	}

	void Update () {
		follow ();
		attackEnemies ();
	}

	/// <summary>
	/// Move only on X axis, following the player
	/// </summary>
	private void follow()
	{
		setPosition (target.transform);
	}

	//============ RAIN DEACTIVATION ================

	private Action disableGameObjectAction;

	/// <summary>
	/// The object stays active for two more seconds so emitters can fade out; IsActive stays true
	/// until then, so a repeated call is ignored only after that.
	/// </summary>
	private void Deactivate()
	{
		if(!IsActive)return;
		// This timer has run out and goes back to the actions' pool, so a renewal must not stop it.
		endingAction = null;
		enemies.Clear ();
		if(rainSound != null)
		{
			rainSound.Stop ();
		}

		for (int i = 0; i < rainEmitters.Length; i++) {
			if (!rainEmitters[i].isStopped) {
				rainEmitters[i].Stop();
			}
		}
		// The rain hurts no one while it fades out; reset turns the area back on.
		collider.enabled = false;
		disableGameObjectAction = Actions.Sequence (Actions.Delay(2),Actions.Run((param) => {
			gameObject.SetActive(false);
			endingAction = null;
			disableGameObjectAction = null;
			IsActive = false;
			SuperAttacksController.Get().raining = false;
		}, null));
		Actions.AddAction(disableGameObjectAction);
	}
	
	//========== Attack behaviour =========================
	private void attackEnemies()
	{
		float now = Time.timeSinceLevelLoad;
		// Example: AttackFrequency 0.5 and the last hit at 10.0 means nothing happens until 10.5.
		if(now - lastAttackTime < AttackFrequency) return;

		for(int i = 0; i < enemies.Count; i++)
		{
			GameObject g = enemies[i];
			Vector3 pos = g.transform.position;
			tempVec2.Set(pos.x,pos.y);

			EnemyAI a = g.GetComponentInParent<EnemyAI>();
			if(a != null){
				a.TakeDamage(tempVec2,damage,WeaponTypes.AcidRain);
			}
		}
		// The list is emptied after each hit; OnTriggerStay2D refills it with enemies still
		// inside, so each one is hit at most once per interval.
		enemies.Clear ();
		lastAttackTime = now;
	}
	
	void OnTriggerEnter2D(Collider2D collider){
		// Enter and Stay share the same filter, so an enemy that was already inside when the list
		// was cleared is picked up again.
		if(collider.gameObject.CompareTag(Tags.Enemy.ToString())
		   && !enemies.Contains(collider.gameObject) 
		   && !collider.gameObject.GetComponentInParent<EnemyAI>().IsDying()
		   )
		{
			enemies.Add (collider.gameObject);
		}
	}
	
	void OnTriggerStay2D(Collider2D collider){
		if(collider.gameObject.CompareTag(Tags.Enemy.ToString()) 
		   && !enemies.Contains(collider.gameObject) 
		   && !collider.gameObject.GetComponentInParent<EnemyAI>().IsDying()
		   )
		{
			enemies.Add (collider.gameObject);
		}

	}
	
	void OnTriggerExit2D(Collider2D collider){
		if(collider.gameObject.CompareTag(Tags.Enemy.ToString()))
		{
			enemies.Remove (collider.gameObject);
		}
	}
}
