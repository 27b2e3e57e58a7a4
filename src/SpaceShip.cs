/*
 * Drives an object that hovers at a fixed height over the player, queues enemies entering its
 * trigger and strikes them one at a time with the Thunder object. Each Update it slides toward the
 * player's x and drops a target that died or was disabled. It then takes the next live target from
 * the queue and, at most every half second while canAttack is set, places the bolt and deals
 * damageOfRay. It switches itself off after duration seconds or when the game ends.
 */
using UnityEngine;
using System.Collections.Generic;
using GameScripts.Utilities;

public class SpaceShip : MonoBehaviour {

	public float speed;
	public float damageOfRay = 100;
	public GameObject player;
	public Sprite ThunderSprite;
	public Sprite[] thunderSprites;
	public GameObject Thunder;
	private Action act;
	private int index;
	private bool canAttack = true;


	public GameObject cloundL;
	public GameObject cloudR;
	public Color deadZombieColor;
	public float duration;
	private Action action;

	private List<GameObject> Targets = new List<GameObject>();
	public GameObject actualTarget;
	private float lastAttackTime;
	public AudioClip[] ThunderSounds;
	private float objectiveTargetTime = 1; //time between direct attack
	private float tim;
	private float lastTimeTargeted = 0;
	private float altitude = 0.5f;


	private float delayToResetTarget  = 0.5f;

	public ColorSwaper colorSwaper;

	Animator anim;


	bool isActive;

	/// <summary>
	/// Each enable puts the ship at the player's x and at altitude 0.5. The colour-change event
	/// re-arms attacks and is unsubscribed in OnDisable, so handlers don't pile up on repeated
	/// enables.
	/// </summary>
	void OnEnable()
	{
		Vector3 initialPos = Vector3.zero;
		initialPos.x = GameController.Get().Player.transform.position.x;
		initialPos.y = altitude;
		this.transform.position = initialPos;
		colorSwaper.OnColorChangeFinished += CanAttack;
	}
	void OnDisable()
	{
		colorSwaper.OnColorChangeFinished -= CanAttack;
	}
	// Use this for initialization
	void Start () {
		anim = Thunder.GetComponent<Animator> ();
		player = GameController.Get ().Player.gameObject;
		// Start runs once per object, so this timer and the game-end subscription are not renewed
		// when the ship is re-enabled.
		Invoke ("Discativate",duration);
		isActive = true;
		GameController.Get().OnGameEnd += HandleOnGameEnd;
	}

	void HandleOnGameEnd (object sender, System.EventArgs e)
	{
		isActive = false;
		gameObject.SetActive(false);
	}


	public void CanAttack(){
		canAttack = true;
	}

	// Update is called once per frame
	void Update () {
		if(!isActive)return;
		FollowPlayer ();
		if (actualTarget != null)

			if (actualTarget.GetComponentInParent<EnemyAI>().dead || !actualTarget.activeSelf) {
				actualTarget = null;
		}
		tim = Time.timeSinceLevelLoad;

		if (actualTarget == null && Targets.Count != 0) {
			actualTarget = GetTarget();
		}

		// lastTimeTargeted is stamped even when AttackEnemy declines to fire because canAttack is
		// off.
		if (actualTarget != null && tim - lastTimeTargeted > delayToResetTarget) {

			AttackEnemy ();
			lastTimeTargeted = Time.timeSinceLevelLoad;
		}
	}

	private void Discativate()
	{
		gameObject.SetActive (false);
	}

	private Vector3 tempVec3 = new Vector3();
	private void FollowPlayer(){
		if (player == null) {
			return;	
		}
		tempVec3 = player.transform.position;
		tempVec3.y = transform.position.y;
		// The ship moves at most speed * deltaTime toward the player's x and keeps its own height;
		// at speed 3 and 60 fps that is 0.05 units a frame.
		float step = speed * Time.deltaTime;
		transform.position = Vector3.MoveTowards (this.transform.position, tempVec3, step);
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		// Only objects tagged as enemies and named exactly "Enemy" are queued, each only once.
		if (col.gameObject.CompareTag (Tags.Enemy.ToString()) && col.gameObject.name == "Enemy" && !Targets.Contains (col.gameObject)) {
			Targets.Add(col.gameObject);
		}

	}

	void AttackEnemy()
	{
		if (actualTarget == null)
			return;

		if (canAttack) {
			if (actualTarget.GetComponentInParent<EnemyAI> () != null) {
				var enemy = actualTarget.GetComponentInParent<EnemyAI> ();
				if (enemy.IsDying() || !actualTarget.activeSelf) {
					actualTarget = null;
				}
				if (actualTarget != null) {
					// The tint applies when this hit's damage reaches the remaining health: health
					// 80 against a damageOfRay of 100 is tinted, while health 150 is not.
					if (enemy.health <= damageOfRay) {
						ElectrocutedColor (enemy);	
					}
					UseThunderbolt (actualTarget);
				}
			}
		}
	}

	public void SerchTheNearestFromPlayer()
	{
		if (Targets.Count == 0)
			return;
		var first = Targets [0];
		// Distance is horizontal only and is measured from the ship, not the player; on a tie the
		// earlier entry wins.
		var nearestDistance = Mathf.Abs(first.transform.position.x - this.transform.position.x);
		for (int i = 1; i < Targets.Count; i++) {
			var distance = Mathf.Abs(Targets[i].transform.position.x - this.transform.position.x);
			if (distance < nearestDistance) {
				nearestDistance = distance;
				first = Targets[i];
			}
		}
		actualTarget = first;
	}

	GameObject GetTarget()
	{
		// Candidates come from the front of Targets and are removed whether or not they qualify,
		// so a rejected candidate is not retried.
		for (int i = 0; i < Targets.Count; i++) {
			var zombie = Targets [0];
			Targets.RemoveAt (0);
			var script = zombie.GetComponent<EnemyAI> ();
			if (script.isActiveAndEnabled && !script.isDead) {
				return zombie;
			}
		}
		return null;
	}


	void UseThunderbolt(GameObject target)
	{
		var spriteRenderer = Thunder.GetComponent<SpriteRenderer>();
		spriteRenderer.sprite = thunderSprites [UnityEngine.Random.Range(0, thunderSprites.Length)];

		var a = cloundL.GetComponent<SpriteRenderer>().bounds;
		var b = cloudR.GetComponent<SpriteRenderer>().bounds;
		tempVec3 = Vector3.zero;
		tempVec3 = transform.position;
		// The bolt spawns at a random x between cloundL's minimum x plus 0.4 and cloudR's maximum
		// x, at the ship's height.
		tempVec3.x = UnityEngine.Random.Range (a.min.x + 0.4f, b.max.x);
		Thunder.transform.position = tempVec3;

		var dx = Thunder.transform.position.x - target.transform.position.x;
		var dy = Thunder.transform.position.y - target.transform.position.y;
		var angleRad = Mathf.Atan2 (dy, dx);
		// Rotates so the sprite's local down axis points at the target: Atan2 gives the angle of
		// the bolt-to-target vector, minus 90 degrees.
		var angle = angleRad * 180 / Mathf.PI - 90;
		Thunder.transform.rotation = Quaternion.Euler (0, 0, angle);

		GameController.Get().SoundController.PlayRandomClip(1,ThunderSounds);

		ColorSwapperDoMySwap ();

		// Damage goes to the EnemyAI above the target, with a zero hit position.
		target.gameObject.GetComponentInParent<EnemyAI>().TakeDamage(Vector3.zero,damageOfRay,WeaponTypes.SpaceShip);
	}
	
	void ElectrocutedColor(EnemyAI enemy)
	{
		enemy.skeleton.skeleton.b = 300;
		enemy.skeleton.skeleton.r = 0;	
		enemy.skeleton.skeleton.g = 80;
	}


	void StopAttacking(object param)
	{
		canAttack = false;
	}

	void ResumeAttacking(object param)
	{
		canAttack = true;
		if (actualTarget != null) {
			if (actualTarget.GetComponent<EnemyAI>().IsDying()) {
				Targets.Remove (actualTarget);
				actualTarget = null;
			}
		}
	}

	void ColorSwapperDoMySwap()
	{
		anim.SetTrigger ("thunder");
	}

	void FadeOutBody(SpriteRenderer rend , GameObject ai)
	{
		// The fades sit between StopAttacking and ResumeAttacking, so no bolt fires while the
		// renderer flashes, which takes about 0.3 s in all.
		System.Action<object> stopAttacking = new System.Action<object>(StopAttacking);
		System.Action<object> resumeAttacking = new System.Action<object>(ResumeAttacking);
		
		action = Actions.Sequence(Actions.Run(stopAttacking,null), Actions.FadeIn(rend,0.1f),Actions.FadeOut(rend,0.05f),
		                  Actions.FadeIn(rend,0.1f) ,Actions.FadeOut(rend,0.05f), Actions.Run(resumeAttacking,null)
		                  );
		
		Actions.AddAction(action);
	}
}
