/*
 * Event data carrying an enemy type for an experience drop.
 */
using UnityEngine;
using System;

public class DropExperienceEventArgs : EventArgs {

    public EnemyTypes enemyType;

    public DropExperienceEventArgs(EnemyTypes oEnemyType)
    {
        enemyType = oEnemyType;
    }
}
