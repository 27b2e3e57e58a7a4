/*
 * Debug panel helper that hides itself on Start. Its button handlers toggle panels and change the
 * player's weapon, ammo, health, combo and character through GameController.
 */
using UnityEngine;

public class LayoutManager : MonoBehaviour
{
    public GameObject[] GoPanel;

    bool onOff = true;
    // Start is called before the first frame update
    void Start()
    {
        gameObject.SetActive(false);
    }

   public void ActivateGameObject(GameObject GO)
    {
        GO.SetActive(true);
    }

   public void DesactivateGameObject(GameObject GO)
    {
        GO.SetActive(false);
    }

   public void DesactivateAll(GameObject GO)
    {
        GO.SetActive(onOff);
    }

    public void Desactivate()
    {
        for (int i = 0; i < GoPanel.Length; i++)
        {
            GoPanel[i].SetActive(onOff);
        }
        // Whatever onOff was, the third panel ends up hidden, so GoPanel needs at least three
        // entries. onOff flips afterwards, so calls alternate between showing and hiding the rest.
        GoPanel[2].SetActive(false);
        onOff = !onOff;
    }

    public void SetWeapon(string name)
    {
        // Enum.Parse throws if name matches no WeaponTypes member.
        GameController.Get().Player.SetWeapon(WeaponController.Get().GetWeapon((WeaponTypes)System.Enum.Parse(typeof(WeaponTypes), name)).GetComponent<Weapon>());
    }

    public void GothMode()
    {
        GameController.Get().Player.Weapon.SetAmmo(int.MaxValue);
        GameController.Get().Player.health = int.MaxValue;
        
    }

    public void AddCombo()
    {
        GameController.Get().incrementCombo(5);

    }

    public void ChangeCharacter()
    {
        GameController.Get().CharSwap();
        
    }

}
