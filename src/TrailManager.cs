using UnityEngine;

/// <summary>
/// Shows a raycast shot's trail from the player's weapon bone along the weapon's range for
/// 0.1 s; automatic weapons get half that, as their shots follow closely.
/// </summary>
public class TrailManager : MonoBehaviour
{
    static TrailManager instance;

    public GameObject Trail;

    public TrailManager()
    {
        instance = this;
    }

    public static TrailManager Get()
    {
        return instance;
    }

    public void ShootTrail(bool automatic = false)
    {
        PlayerBehaviour player = GameController.Get().Player;
        float range = player.Weapon.WeaponStats.range;

        Trail.transform.position = player.RightShootBones.Get((int)player.Weapon.WeaponType).transform.position;
        Trail.transform.localScale = new Vector3(player.lookingLeft ? -range : range, 1, 1);
        Trail.SetActive(true);
        CancelInvoke("HideTrail");
        Invoke("HideTrail", automatic ? 0.05f : 0.1f);
    }

    void HideTrail()
    {
        Trail.SetActive(false);
    }
}
