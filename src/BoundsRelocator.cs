/*
 * Each frame, places this object's collider beside its parent, shifted by the collider's
 * half-width. The shift goes left when the player's skeleton is flipped on x and right otherwise,
 * and the object deactivates itself when the game ends.
 */
using UnityEngine;
using System;

public class BoundsRelocator : MonoBehaviour {

    private bool orientation = true;
    private Vector2 tempVec2 = Vector2.zero;
    private Vector3 tempVec3 = Vector3.zero;
    private Vector3 tempVec3plus = Vector3.zero;

    void Start () 
    {
        GameController.Get ().OnGameEnd += OnGameEnd;
    }

    void OnGameEnd(object sender, EventArgs e)
    {
        gameObject.SetActive (false);
        GameController.Get ().OnGameEnd -= OnGameEnd;
    }

    void Update () 
    {
        SetExtendsOfTheColliderAtTheCenterOfAnotherTransform ();
    }

    public void SetExtendsOfTheColliderAtTheCenterOfAnotherTransform()
    {
        tempVec2 = Vector2.zero;
        tempVec3 = Vector3.zero;
        tempVec3plus = Vector3.zero;

        tempVec3plus = transform.parent.transform.position;

        tempVec3 = gameObject.GetComponent<Collider2D> ().bounds.extents;

        // With the parent at x 2 and a half-width of 0.5, a flipped skeleton gives x 1.5 and an
        // unflipped one 2.5.
        if(GameController.Get().Player.skeleton.skeleton.FlipX)
        {
            tempVec3plus.x -= tempVec3.x;
        }
        else
        {
            tempVec3plus.x += tempVec3.x;
        }

        gameObject.transform.position = tempVec3plus;
    }
}
