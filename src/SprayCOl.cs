/*
 * Applies spray damage through a trigger collider that follows the player's facing. Update enables
 * the collider and sets Firing only during the first three frames of the spray animation. Outside
 * that window it disables the collider and clears the hit list, so each enemy collider takes at
 * most one hit per spray. The component disables itself when the game ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class SprayCOl : MonoBehaviour
{
    UsableAnimation spray;
    public GameObject sprayBone;
    public bool Firing;
    Vector3 tempVec3 = Vector3.zero;
    List<Collider2D> touchedEnemyes = new List<Collider2D>();


    // Start is called before the first frame update
    void Start()
    {
        spray = sprayBone.GetComponent<UsableAnimation>();

        GameController.Get().OnGameEnd += OnGameEnd;
    }

    void OnGameEnd(object sender, System.EventArgs e)
    {
        gameObject.SetActive(false);
        // Unsubscribing here keeps this handler from running again on a later game end.
        GameController.Get().OnGameEnd -= OnGameEnd;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameController.Get().Player.skeleton.skeleton.FlipX == true)
        {
            tempVec3 = transform.localPosition;
            // The collider sits 1.7 units in front of the player: at negative x when the skeleton
            // is flipped, and at positive x otherwise.
            tempVec3.x = -1.7f;
            transform.localPosition = tempVec3;
        }
        else
        {
            tempVec3 = transform.localPosition;
            tempVec3.x = 1.7f;
            transform.localPosition = tempVec3;
        }
        if (GameController.Get().Player.Weapon != null &&GameController.Get().Player.Weapon.WeaponStats.type == WeaponTypes.Spray)
        {
            // currentFrame 0, 1 and 2 count as firing; from frame 3 on, the window closes.
            if (spray.playing && spray.currentFrame < 3)
            {
                GetComponent<Collider2D>().enabled = true;
                Firing = true;
            }
            else
            {
                GetComponent<Collider2D>().enabled = false;
                touchedEnemyes.Clear();
                Firing = false;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (GameController.Get().Player.Weapon == null || GameController.Get().Player.Weapon.WeaponStats.type != WeaponTypes.Spray)
            return;

        // Damage needs a living enemy, an open firing window and a collider not yet hit in this
        // window. The dead check comes after the tag check, so EnemyAI is looked up only on tagged
        // objects.
        if (col.gameObject.tag == Tags.Enemy.ToString() && !col.gameObject.GetComponentInParent<EnemyAI>().dead && Firing && !touchedEnemyes.Contains(col))
        {
            touchedEnemyes.Add(col);
            col.gameObject.GetComponentInParent<EnemyAI>().TakeDamage(transform.position, GameController.Get().Player.Weapon.WeaponStats.damage, WeaponTypes.Spray);
        }
    }
}
