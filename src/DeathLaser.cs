/*
 * Tests 2D trigger contacts for the Enemy tag; a match runs an empty branch.
 */
using UnityEngine;

public class DeathLaser : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.CompareTag(Tags.Enemy.ToString()))
        {
        }
    }
}
