/*
 * Keeps a trigger volume on the player and hands enemies inside it to idle bats. Each frame it
 * moves to the player's position. Enemies that enter the trigger between the PlayerLimitLeft and
 * PlayerLimitRight objects are queued in Targets. While both Targets and Bats are non-empty,
 * AssignTarget pairs the first non-attacking bat with the first live target and puts that bat into
 * its attacking state, so at most one bat is assigned per frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class BatManager : MonoBehaviour
{
    public GameObject Player;

    public List<GameObject> Targets = new List<GameObject>();
    public List<GameObject> Bats = new List<GameObject>();

    void Start()
    {
        Player = GameController.Get().Player.gameObject;
    }

    void Update()
    {
        if (Targets.Count > 0 && Bats.Count > 0)
        {
            AssignTarget();
        }

        // Following the player keeps the trigger, and the x distances in
        // SerchTheNearestFromPlayer, centred on the player.
        transform.position = Player.transform.position;
    }

    void AssignTarget()
    {
        GameObject batSelected = SearchAvailableBat();

        if (batSelected == null)
        {
            return;
        }

        if (Targets.Count == 0)
        {
            return;
        }

        // Guard for bats that are inactive while waiting to respawn
        if (!batSelected.activeSelf)
        {
            return;
        }

        DraculaSpecialProjectile dracula = batSelected.GetComponent<DraculaSpecialProjectile>();

        if (dracula == null)
        {
            return;
        }

        GameObject target = GetTarget();

        if (target == null)
        {
            return;
        }

        dracula.enemyTarget = target.GetComponent<EnemyAI>();

        dracula.targetPos = dracula.enemyTarget.transform;
        dracula.AttackingState();
    }

    GameObject SearchAvailableBat()
    {
        for (int i = 0; i < Bats.Count; i++)
        {
            DraculaSpecialProjectile d = Bats[i].GetComponent<DraculaSpecialProjectile>();

            // A bat without the component ends the scan with null, even if a later bat is idle.
            if (d == null)
            {
                return null;
            }

            if (d.attacking == false)
            {
                return Bats[i].gameObject;
            }
        }
        return null;
    }

    public GameObject SerchTheNearestFromPlayer()
    {
        if (Targets.Count == 0)
        {
            return null;
        }

        GameObject tempGO = Targets[0];

        // Distance is horizontal only: with the manager at x 0 and targets at 3, -1 and 5, the one
        // at -1 wins.
        float distance = Mathf.Abs(tempGO.transform.position.x - transform.position.x);

        for (int i = 1; i < Targets.Count; i++)
        {
            float tempDist = Mathf.Abs(Targets[i].transform.position.x - transform.position.x);
            if (tempDist < distance)
            {
                distance = tempDist;
                tempGO = Targets[i];
            }
        }

        // The chosen target leaves the queue, so it is returned again only if it is queued again.
        Targets.Remove(tempGO);

        return tempGO;
    }

    GameObject GetTarget()
    {
        while (Targets.Count > 0)
        {
            // Entries are consumed from the front whether usable or not, so dead or disabled
            // enemies drop out of the queue here.
            GameObject temporalGO = Targets[0];
            Targets.RemoveAt(0);

            EnemyAI enem = temporalGO.GetComponent<EnemyAI>();
            if (enem.isActiveAndEnabled && !enem.isDead)
                return temporalGO;
        }

        return null;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // The Enemy tag, a not-dying EnemyAI in the parent chain and an object name of exactly
        // "Enemy" must all hold.
        if (col.gameObject.tag == Tags.Enemy.ToString()
                && col.GetComponentInParent<EnemyAI>().IsDying() == false
                && col.gameObject.name == "Enemy" )
        {
            if (col.gameObject.transform.position.x
                > GameObject.Find("PlayerLimitLeft").transform.position.x)
            {
                if (col.gameObject.transform.position.x
                    < GameObject.Find("PlayerLimitRight").transform.position.x)
                {
                    // Keeps each enemy queued once, even if it re-enters.
                    if (!Targets.Contains(col.gameObject))
                    {
                        Targets.Add(col.gameObject);
                    }
                }
            }
        }
    }

}
