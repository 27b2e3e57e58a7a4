/*
 * Drives one indicator cell with three exclusive states. Each setter activates exactly one of the
 * Empty, Filled and Upgrade children, sets the matching flag and clears the other two. After any
 * setter, the flags mirror which child is shown.
 */
using UnityEngine;

public class Rectangles : MonoBehaviour
{
    public GameObject Empty;
    public GameObject Filled;
    public GameObject Upgrade;

    

    public bool empty;
    public bool upgrade;
    public bool filled;
    

    public void SetEmpty()
    {
        Empty.SetActive(true);
        Filled.SetActive(false);
        Upgrade.SetActive(false);
        empty = true;
        upgrade = false;
        filled = false;
    }

    public void SetFilled()
    {
        Empty.SetActive(false);
        Filled.SetActive(true);
        Upgrade.SetActive(false);
        empty = false;
        upgrade = false;
        filled = true;
    }

    public void SetUpgrade()
    {
        Empty.SetActive(false);
        Filled.SetActive(false);
        Upgrade.SetActive(true);
        empty = false;
        upgrade = true;
        filled = false;
    }
}
