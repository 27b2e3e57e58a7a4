using UnityEngine;

/// <summary>
/// The weapons indexed by WeaponTypes; their WeaponStats stand in for a weapon that has none.
/// </summary>
public class WeaponDock : MonoBehaviour
{
    public GameObject[] WeaponZ;
}
