/*
 * At Start, fills its own transform with one DotPrefab instance per entry in the saved weapon
 * levels, with SetParent false keeping each dot's local layout.
 */
using UnityEngine;


public class CheckBox : MonoBehaviour
{

    public GameObject DotPrefab;
    // Use this for initialization
    void Start()
    {
        fillPanelWithDots();
    }

    private void fillPanelWithDots()
    {
        int n = SaveData.Instance.Data.levelWeapons.Length;
        for (int i = 0; i < n; i++)
        {
            GameObject go = Instantiate(DotPrefab);
            go.transform.SetParent(transform, false);
        }
    }
}
