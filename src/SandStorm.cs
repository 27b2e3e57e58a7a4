/*
 * Controls a sandstorm that rides above the player and throws enemies it touches into the air.
 * Each frame it snaps to the player's position. Every trigger enter or stay with an enemy runs the
 * same knock-up routine.
 */
using UnityEngine;

public class SandStorm : MonoBehaviour {
	public float duration, speed = 2, damage = 100, fallingDamage = 200, knockedUpForce = 10;
	
	public Vector3 Speed = new Vector3(0, 0, 0);
	
	Vector3 tempVec3 = new Vector3 (0.5f, 0.7f,0), tempVec32 = Vector3.zero;

	Vector2 position = new Vector2 (0, 0);

	void Disactivate(){
		gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update ()
	{
		tempVec32 = GameController.Get().Player.transform.position;
		// Keeps the storm 1.5 units above the player's pivot.
		tempVec32.y += 1.5f;
		transform.position = tempVec32;
	}

	void SendItToFly(Collider2D col){
		if (col.gameObject.CompareTag(Tags.Enemy.ToString())){
			EnemyAI w = col.gameObject.GetComponentInParent<EnemyAI>();
			// These checks run again on every stay call, so an enemy excluded on entry is retried
			// each physics step while it overlaps. Ultra and Big enemies are never launched.
			if (!w.KnockedUp && !w.IsDying() && w.EnemyType!=EnemyTypes.Ultra && w.EnemyType!=EnemyTypes.Big){
				w.fallingDamage = fallingDamage;
				// Freeing the angle lets the body spin while airborne, alongside rotating = true
				// below.
				col.GetComponentInParent<Rigidbody2D> ().fixedAngle = false;
				w.Knockup((Vector2)this.transform.position,damage) ;
				w.skeleton.skeleton.SetAttachment ("ojo", "ojo cerrado");
				w.skeleton.skeleton.SetAttachment ("ojo atras", "ojo cerrado");
				// Velocity and spin are cleared so the launch starts from rest.
				w.GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
				w.GetComponent<Rigidbody2D> ().angularVelocity = 0;

				if (w.lookingLeft) {
					tempVec3.x = 0;
					tempVec3.y = knockedUpForce;
				} else {
					tempVec3.x = 0;
					tempVec3.y = knockedUpForce;
				}
				// With the default knockedUpForce of 10 the force is (0, 10). position stays
				// (0,0), a world-space point, so the force also adds torque unless the body's
				// centre sits at the origin.
				col.gameObject.GetComponentInParent<Rigidbody2D> ().AddForceAtPosition (tempVec3, position);
				w.rotating = true;
		
			}
		  
		}
	}
	
	
	void OnTriggerEnter2D(Collider2D col)
	{
		SendItToFly(col);
		
	}
	
	void OnTriggerStay2D(Collider2D col)
	{
		SendItToFly(col);
	}
}
