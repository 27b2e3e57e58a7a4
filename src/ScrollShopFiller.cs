/*
 * Fills its transform with shop buttons cloned from one prefab. load builds weapon upgrade buttons
 * from the WeaponController levels, or character buttons from CharacterController when characters
 * is true. Each button gets its stats assigned before its setter runs, is parented without keeping
 * its world position, and is scaled to sizeOfButton. Character skin names come from skinz, which
 * Start fills, so load should run after Start.
 */
using UnityEngine;

public class ScrollShopFiller : MonoBehaviour
{
    public GameObject button;
    Vector3 sizeOfButton=new Vector3(1.5f,1.5f,1);
    [Header("True if load Characters")]
    public bool characters = false;


    /// <summary>
    /// The array has twelve slots, but only indices 0 to 6 receive names. A character index from 7
    /// to 11 gets a null skin, and an index of 12 or more exceeds the array.
    /// </summary>
    private string[] skinz = new string[12];

    void initSkins(){
        skinz[0]="personaje inicial";
        skinz[1]="zombie";
        skinz[2]="momia";
        skinz[3]="Drácula";
        skinz[4]="Hombre lobo";
        skinz[5]="Esqueleto";
        skinz[6]="frankenstein";
    }
    
    
    public void Start(){
         initSkins();
       
    }

    public void load()
    {
        if (!characters)
        {
            chargeButtons();
        }
        else
        {
            loadCharacterButtons();
        }
    }

    void chargeButtons()
    {
        int i = WeaponController.Get().weaponsByLevel.Length;
        for (int j = 0; j < i; j++)
        {
            GameObject weapon = WeaponController.Get().GetWeaponByLevel(j);
            // Water weapons are skipped, so there can be fewer buttons than weapon levels.
            if(weapon.GetComponent<Weapon>().WeaponType != WeaponTypes.Water)
            {
                 
                GameObject newButton = Instantiate(button);
                WeaponStats stats = weapon.GetComponent<WeaponStats>();
                newButton.GetComponent<BuyUpgradeButton>().TheStatsOfThisWeapon = stats;
                newButton.GetComponent<BuyUpgradeButton>().buttonSetter();
                newButton.GetComponent<BuyUpgradeButton>().setImg(weapon.GetComponent<SpriteRenderer>().sprite);
                newButton.transform.SetParent(transform, false);
                // The button is named after the weapon type; for example, a Spray weapon yields a
                // button named Spray.
                newButton.name = stats.type.ToString();

                newButton.GetComponent<RectTransform>().localScale = sizeOfButton;
            }
        }
    }


    void loadCharacterButtons()
    {
        int i = CharacterController.Instance.TotalCharacters;
        for (int j = 0; j < i; j++)
        {
            CharacterStats cStats = CharacterController.Instance.GetStats(j);
            GameObject newButton = Instantiate(button);
            newButton.GetComponent<BuyCharacter>().TheStatsOfThisCharacter = cStats;
            newButton.GetComponent<BuyCharacter>().cStats = cStats;
            newButton.GetComponent<BuyCharacter>().skin = skinz[j];
            newButton.transform.SetParent(transform, false);
            newButton.GetComponent<RectTransform>().localScale = sizeOfButton;
            newButton.GetComponent<BuyCharacter>().buttonSetter();
            newButton.GetComponent<BuyCharacter>().unlocked();
            // SerialPanel is assigned last, after buttonSetter and unlocked have already run.
            newButton.GetComponent<BuyCharacter>().SerialPanel = MenuLoader.Get().SerialPanel;
        }
    }
}
